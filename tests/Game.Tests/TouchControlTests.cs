/*
 * Drives a UITouchControl by hand. Touch boots with no scene, queues the events, then creates and
 * starts the control. Step moves the engine one frame and then calls Update, so each Step sees the
 * events of that frame. The tests follow the click and rect queries through a press, a move and a
 * release, and check flick direction, magnitude and decay against set limits.
 */
using UnityEngine;
using Xunit;

public class TouchControlTests
{
	// Screen pixels have y up; the layout (and these rects) y down: layout y = 640 - screen y.
	private static UITouchControl Touch(params (int frame, string kind, float x, float y)[] events)
	{
		Run.Boot(null);
		foreach (var e in events) Input.AddEvent(e.frame, e.kind, e.x, e.y);
		UITouchControl touch = new UITouchControl();
		// Start is called here and Update only in Step, so the control reads input just when a
		// test steps it.
		touch.Start();
		return touch;
	}

	private static void Step(UITouchControl touch)
	{
		Run.Frames(1);
		touch.Update();
	}

	[Fact]
	public void ClickLastsFromThePressThroughTheReleaseFrameAndActiveOnlyWhileTheFingerIsDownInside()
	{
		Rect button = new Rect(50, 50, 100, 100);
		// Screen (100, 540) is layout (100, 100), inside the button. The move to x 300 leaves the
		// button but lands in the rect at x 250.
		UITouchControl touch = Touch((2, "down", 100, 540), (3, "move", 300, 540), (4, "up", 300, 540));
		Step(touch);
		// Frame 1 has no event yet.
		Assert.False(touch.isClickRect(button));
		Step(touch);
		Assert.True(touch.isClickRect(button) && touch.isActiveRect(button) && touch.isTouchOnRect(button));
		Assert.Equal(new Vector2(100, 100), touch.StartPosition);
		Step(touch);
		Assert.True(touch.isClickRect(button));
		Assert.False(touch.isActiveRect(button) || touch.isTouchOnRect(button));
		Assert.True(touch.isActiveRect(new Rect(250, 50, 100, 100)));
		Step(touch);
		// On the release frame, click still holds and the state is back to NONE.
		Assert.True(touch.isClickRect(button));
		Assert.Equal(UITouchControl.eTouchState.NONE, touch.State);
		// ResetState clears the click before the next frame would.
		touch.ResetState();
		Assert.False(touch.isClickRect(button));
		Step(touch);
		Assert.False(touch.isClickRect(button) || touch.isActiveRect(new Rect(250, 50, 100, 100)));
		// OPosition keeps the layout point of the last event.
		Assert.Equal(new Vector2(300, 100), touch.OPosition);
	}

	[Theory]
	[InlineData(0, 100, UITouchControl.eTouchState.FLIC_UP)]
	[InlineData(0, -100, UITouchControl.eTouchState.FLIC_DOWN)]
	[InlineData(-100, 0, UITouchControl.eTouchState.FLIC_LEFT)]
	[InlineData(100, 0, UITouchControl.eTouchState.FLIC_RIGHT)]
	[InlineData(40, 10, UITouchControl.eTouchState.TOUCH)]
	public void AFlickPastTheLimitIsSeenOnReleaseAndSlowsUntilItEnds(float dx, float dy, UITouchControl.eTouchState dir)
	{
		// With both limits at 48 px, the 100 px moves count as flicks, and a positive dy (screen y
		// up) is FLIC_UP. The (40, 10) move passes neither limit, so it stays TOUCH with zero
		// magnitude.
		UITouchControl touch = Touch((2, "down", 480, 320), (3, "move", 480 + dx / 2, 320 + dy / 2), (4, "up", 480 + dx, 320 + dy));
		touch.SetFlicLimitX(48);
		touch.SetFlicLimitY(48);
		Step(touch);
		Step(touch);
		Step(touch);
		Assert.Equal(dir, touch.State);
		Step(touch);
		Assert.Equal(UITouchControl.eTouchState.NONE, touch.State);
		bool[] flicks = { touch.isFlickUp(), touch.isFlickDown(), touch.isFlickLeft(), touch.isFlickRight() };
		// FLIC_UP + i relies on UP, DOWN, LEFT and RIGHT being consecutive enum values.
		for (int i = 0; i < 4; i++) Assert.Equal(dir == UITouchControl.eTouchState.FLIC_UP + i, flicks[i]);
		float mag = touch.GetFlickMagX() + touch.GetFlickMagY();
		Assert.Equal(dir == UITouchControl.eTouchState.TOUCH ? 0f : 50f, mag);
		Step(touch);
		// The magnitude drops after the next step; after 120 more steps no flick query holds.
		Assert.True(touch.GetFlickMagX() + touch.GetFlickMagY() < mag || mag == 0f);
		for (int i = 0; i < 120; i++) Step(touch);
		Assert.False(touch.isFlickUp() || touch.isFlickDown() || touch.isFlickLeft() || touch.isFlickRight());
	}
}
