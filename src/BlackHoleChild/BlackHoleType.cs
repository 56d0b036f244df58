namespace BlackHoleChild
{
	/// <summary>
	/// What a hole (BlackHoleChildTask) does: BlackHole pulls and kills what reaches its centre,
	/// Sweeeper only pulls.
	/// </summary>
	public enum eBlackHoleType
	{
		BlackHole,
		Sweeeper,
	}
}
