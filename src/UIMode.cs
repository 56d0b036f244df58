/// <summary>
/// UIBackScreen's mode: the list (the default), the item dialog open, and the dialog sliding in or
/// out.
/// </summary>
public enum UIMode
{
	UIMODE_NORM,
	UIMODE_ITEMSEL,
	UIMODE_ITEMSEL_SLIDEIN,
	UIMODE_ITEMSEL_SLIDEOUT,
}
