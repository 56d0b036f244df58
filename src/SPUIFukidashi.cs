using UnityEngine;

/// <summary>
/// The speech bubble of the touch events (Prefabs/UI/SpecialUI/SPUIFukidashi and a text): it says
/// the lines of an event's code list (EventList.cEventList; code 0 is the list's name, each other
/// code one line), one a tap; after the last line it closes. The lines' texts are not in the
/// project: a line shows its code.
/// </summary>
public class SPUIFukidashi
{
	private static readonly Vector2 cPos = new Vector2(300, 120);

	private PackedSprite mSprite;
	private SpriteText mText;
	private int[] mEvent;
	private int mLine;

	public SPUIFukidashi(float zPriority)
	{
		mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/SpecialUI/SPUIFukidashi"), EventUtility.FieldToWorldPos(cPos, zPriority), Quaternion.identity);
		mSprite.CalcCamera = CalcCamera.GetCamera;
		mSprite.Hide(true);
		GameObject text = Object.Instantiate(Resources.Load(Global.LanguageType == Global.eLanguageType.EN ? "Prefabs/Event/Mess_E" : "Prefabs/Event/Mess"), Vector3.zero, Quaternion.identity) as GameObject;
		mText = text.GetComponent("SpriteText") as SpriteText;
		mText.CalcCamera = CalcCamera.GetCamera;
		mText.transform.position = EventUtility.FieldToWorldPos(cPos, zPriority - 0.01f);
		mText.Hide(true);
	}

	/// <summary>
	/// A tap moves to the next line.
	/// </summary>
	public void Update(SPUITouchCheck inTouch)
	{
		if (mEvent == null || inTouch == null || !inTouch.IsClick)
		{
			return;
		}
		mLine++;
		Show();
	}

	public void ChangeEventState(int[] inEvent)
	{
		mEvent = inEvent;
		mLine = 1;
		Show();
	}

	private void Show()
	{
		bool isOpen = mLine < mEvent.Length;
		mSprite.Hide(!isOpen);
		mText.Hide(!isOpen);
		if (isOpen)
		{
			mText.Text = "[#000000]fukidashi " + mEvent[mLine];
		}
	}

	public void Destroy()
	{
		if (mSprite != null)
		{
			mSprite.Delete();
			Object.Destroy(mSprite.gameObject);
			mSprite = null;
		}
		if (mText != null)
		{
			mText.Delete();
			Object.Destroy(mText.gameObject);
			mText = null;
		}
	}
}
