/// <summary>
/// Equipment abilities. An equip item's AbilityID (item table) is one of these; the value is the
/// ability's line in the ability name and help tables (MENU_ABILITYNAME_, MENU_ABILITYHELP_).
/// 54xx raise attack, 55xx defence, 56xx HP and 57xx all three; the item screen gives the bonus
/// once the item's ability is open (UIButtonLayout.MEWORK.ME_GetAblAdd*).
/// </summary>
public class AbilityParam
{
	public enum eAbilityID
	{
		ABILITY_5400,
		ABILITY_5401,
		ABILITY_5402,
		ABILITY_5403,
		ABILITY_5404,
		ABILITY_5405,
		ABILITY_5406,
		ABILITY_5407,
		ABILITY_5408,
		ABILITY_5409,
		ABILITY_5410,
		ABILITY_5411,
		ABILITY_5412,
		ABILITY_5413,
		ABILITY_5500,
		ABILITY_5501,
		ABILITY_5502,
		ABILITY_5503,
		ABILITY_5504,
		ABILITY_5505,
		ABILITY_5506,
		ABILITY_5507,
		ABILITY_5508,
		ABILITY_5509,
		ABILITY_5510,
		ABILITY_5511,
		ABILITY_5512,
		ABILITY_5600,
		ABILITY_5601,
		ABILITY_5602,
		ABILITY_5603,
		ABILITY_5604,
		ABILITY_5605,
		ABILITY_5606,
		ABILITY_5607,
		ABILITY_5608,
		ABILITY_5609,
		ABILITY_5610,
		ABILITY_5611,
		ABILITY_5612,
		ABILITY_5700,
		ABILITY_5701,
	}
}
