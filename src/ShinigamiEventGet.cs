/// <summary>
/// The bubble lines of a Reaper's question: the list (in the Event_w_* scheme) whose one line is
/// the question inText (code 80 + its TOUCH_TEXT entry).
/// </summary>
public class ShinigamiEventGet
{
	private TOUCH_TEXT.TOUCH_TEXTL mText;

	public ShinigamiEventGet(TOUCH_TEXT.TOUCH_TEXTL inText)
	{
		mText = inText;
	}

	public int[] getEventInit()
	{
		return new int[] { 0, 80 + (int)mText };
	}
}
