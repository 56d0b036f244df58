/// <summary>
/// Sets up the current chapter before the field is entered.
/// </summary>
public class ChapterInit
{
	/// <summary>
	/// The chapter's flags start cleared and its script (ChapterB1, B2, B7 by
	/// PlayerParam.ChapterID) sets its roads, map, first event and opening movie.
	/// </summary>
	public static void Init()
	{
		ChapterStub.Init();
	}
}
