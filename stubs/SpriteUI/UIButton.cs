// Replacement for the third-party sprite/GUI library: buttons. A touch that goes down and up
// inside the button's area is a TAP for its input delegates.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		PRESS,
		RELEASE,
		TAP,
	}

	public INPUT_EVENT evt;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class UIButton : AutoSpriteBase
{
	private EZInputDelegate mInputDelegate;

	private bool mPressed;

	public void AddInputDelegate(EZInputDelegate del)
	{
		mInputDelegate += del;
	}

	/// <summary>The button's area in the game's top-down screen pixels.</summary>
	internal Rect ScreenRect
	{
		get
		{
			float w = width * transform.lossyScale.x / UnitsPerPixel;
			float h = height * transform.lossyScale.y / UnitsPerPixel;
			Vector2 c = ScreenPosition;
			return new Rect(c.x - w / 2f, c.y - h / 2f, w, h);
		}
	}

	protected override void Update()
	{
		base.Update();
		if (Input.touchCount == 0 || !IsVisible) return;
		Touch t = Input.GetTouch(0);
		Vector2 p = new Vector2(t.position.x, Screen.height - t.position.y);
		bool inside = ScreenRect.Contains(p);
		POINTER_INFO ptr = new POINTER_INFO();
		if (t.phase == TouchPhase.Began && inside)
		{
			mPressed = true;
			ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
		}
		else if (t.phase == TouchPhase.Ended && mPressed)
		{
			mPressed = false;
			ptr.evt = inside ? POINTER_INFO.INPUT_EVENT.TAP : POINTER_INFO.INPUT_EVENT.RELEASE;
		}
		else
		{
			return;
		}
		if (mInputDelegate != null) mInputDelegate(ref ptr);
	}
}

public class UIActionBtn : UIButton
{
}

/// <summary>
/// The library's input manager; the game only holds a reference to it.
/// </summary>
public class UIManager : MonoBehaviour
{
}
