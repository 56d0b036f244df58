/// <summary>
/// The chapter scripting API. Flags: the story flags of the current chapter (the ChapterBn.FLG
/// values).
/// </summary>
public static class ChapterStub
{
	//-Const------------------------------------------------------------------------------------
	public const int cFlagMax = 64;

	//-Member-----------------------------------------------------------------------------------
	private static bool[] sFlag = new bool[cFlagMax];

	//-Method-----------------------------------------------------------------------------------
	public static void SetFlag(int inFlag)
	{
		sFlag[inFlag] = true;
	}

	public static bool isFlagON(int inFlag)
	{
		return sFlag[inFlag];
	}

	public static bool isFlagOFF(int inFlag)
	{
		return !sFlag[inFlag];
	}
}
