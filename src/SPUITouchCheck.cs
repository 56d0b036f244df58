using UnityEngine;

/// <summary>
/// The touch of the touch events, read once a frame (Update): IsTouch while held, IsClick on the
/// frame it is released (never both), and where it is in event units (through the scene's main
/// camera, the event camera).
/// </summary>
public class SPUITouchCheck
{
	private Vector2 mPos;

	public bool IsClick { get; private set; }
	public bool IsTouch { get; private set; }

	public SPUITouchCheck()
	{
		mPos = new Vector2(-1000, -1000);
	}

	public void Update()
	{
		IsClick = false;
		IsTouch = false;
		if (Input.touchCount == 0)
		{
			return;
		}
		Touch t = Input.GetTouch(0);
		Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 0));
		mPos = new Vector2(world.x, -world.y);
		if (t.phase == TouchPhase.Ended)
		{
			IsClick = true;
		}
		else
		{
			IsTouch = true;
		}
	}

	public Vector2 getEventTouch()
	{
		return mPos;
	}
}
