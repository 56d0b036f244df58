/// <summary>
/// The kind of a dummy item of the equipment prototypes (UIBackScreen, UIShowOnly), one per sort
/// tab after "all": head, top, bottom, set (over), shoes, accessory, food. Two items of one
/// kind are never equipped together; only food goes in the pouch.
/// </summary>
public enum ItemKind
{
	IK_head,
	IK_upper,
	IK_down,
	IK_set,
	IK_leg,
	IK_acce,
	IK_food,
}
