namespace elledex
{
	/// <summary>
	/// Boss 15, the underground half of the pair 15/16 (its own moves are not joined yet; it is
	/// fought as a Monster of its parameter row).
	/// </summary>
	public class BOSS15 : Monster
	{
		//-Const------------------------------------------------------------------------------------
		private const string cPrefab = "Prefabs/Boss/Boss15";
		/// <summary>It turns red (enraged) at this HP percent or below.</summary>
		private const int cRedPercent = 50;

		public BOSS15(int paramId, float x, float y) : base(paramId, x, y)
		{
		}

		//-Method-----------------------------------------------------------------------------------
		public override void OnStart()
		{
			base.OnStart(cPrefab);
		}

		/// <summary>It is red: its HP at half or below.</summary>
		public bool BtlBoss1516_IsRed()
		{
			return BtlEnm_IsRestHpPercent(cRedPercent);
		}
	}
}
