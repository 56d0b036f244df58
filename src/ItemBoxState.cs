/// <summary>
/// What a slot of UIShowOnly's slot row offers for the selected item (the arrow over it): nothing,
/// equip, remove, or not allowed.
/// </summary>
public enum ItemBoxState
{
	NONE,
	EQUIPABLE,
	REMOVABLE,
	NOTACCESS,
}
