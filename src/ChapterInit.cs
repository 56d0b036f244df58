/// <summary>
/// Sets up the current chapter before the field is entered.
/// </summary>
public class ChapterInit
{
	/// <summary>
	/// Each chapter's script (ChapterB1, ...) sets its flags and roads here when it joins with the
	/// field; the chapters in the build have none yet.
	/// </summary>
	public static void Init()
	{
	}
}
