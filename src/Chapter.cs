/// <summary>
/// Chapter ids: chapter 1 is Shiki's week, chapter 2 Joshua's, chapter 3 Beat's.
/// </summary>
public class Chapter
{
	public const PlayerParam.eChapterType CHAPTER2_ID = PlayerParam.eChapterType.Joshua_Day1;
}
