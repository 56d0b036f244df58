/// <summary>
/// The state of UIBackScreen's player button: hidden (the default), shown, or running its swap
/// animation (SetVisible is ignored then).
/// </summary>
public enum ButtonState
{
	BTN_STATE_HIDE,
	BTN_STATE_SHOW,
	BTN_STATE_ANIM,
}
