/// <summary>
/// What a button of UIBackScreen stands for: the player portrait, a list item or a sort tab.
/// </summary>
public enum ButtonKind
{
	BTN_KIND_PLAYER,
	BTN_KIND_ITEM,
	BTN_KIND_SELECT,
}
