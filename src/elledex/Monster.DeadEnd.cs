namespace elledex
{
	/// <summary>
	/// The piece of the enemy code (elledex.Monster) that the black hole calls: only its
	/// BtlEnm_DeadEnd(BattleMonster). The rest of Monster is the enemy code's (issue 22).
	/// </summary>
	public abstract partial class Monster
	{
		/// <summary>
		/// The monster's battle object dies at once.
		/// </summary>
		public void BtlEnm_DeadEnd(BattleMonster inObject)
		{
			inObject.SetDead();
		}
	}
}
