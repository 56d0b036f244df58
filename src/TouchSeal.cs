using UnityEngine;

/// <summary>
/// A sticker of the touch events that a tap hits: its centre and size in event units (the 960-wide
/// event screen, origin top left, y down; SPUITouchCheck gives touches in the same units).
/// </summary>
public class TouchSeal
{
	public Vector2 ScreenPosition;
	public float TouchWidth;
	public float TouchHeight;
}
