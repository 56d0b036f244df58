/// <summary>
/// Event definitions: the bust-shot faces and the sort weights of the event's sprites.
/// </summary>
public class EventDef
{
	/// <summary>
	/// Face ids: each character's faces, then the bound of its group (XXX_MAX), in the order of
	/// EventBustShot.TASK; a face minus the bound before it is the animation of the character's
	/// sprite. Each character has 8 faces (the scripts give faces by number, EventManager).
	/// shop_031_02 follows the last group.
	/// </summary>
	public enum BUSTSHOT
	{
		g_001a = 0,
		HERO_MAX = 8,
		PARTNER_MAX = 16,
		r_MAX = 24,
		b_MAX = 32,
		m01_MAX = 40,
		ra_MAX = 48,
		h01_MAX = 56,
		h02_MAX = 64,
		h03_MAX = 72,
		h04_MAX = 80,
		s_MAX = 88,
		m02_MAX = 96,
		h03a_MAX = 104,
		nr_MAX = 112,
		npc_001_MAX = 120,
		npc_002_MAX = 128,
		npc_003_MAX = 136,
		npc_004_MAX = 144,
		npc_005_MAX = 152,
		npc_006_MAX = 160,
		npc_007_MAX = 168,
		npc_008_MAX = 176,
		npc_009_MAX = 184,
		npc_010_MAX = 192,
		npc_011_MAX = 200,
		npc_012_MAX = 208,
		npc_013_MAX = 216,
		npc_014_MAX = 224,
		npc_015_MAX = 232,
		mini_001_MAX = 240,
		mini_002_MAX = 248,
		mini_003_MAX = 256,
		mini_004_MAX = 264,
		mini_005_MAX = 272,
		mini_006_MAX = 280,
		shop_031_02 = 288,
	}

	/// <summary>
	/// Sort weights (EventUtility.WgtToPri): the bust shots behind, the touch events in front.
	/// </summary>
	public enum SORT
	{
		FLD_BUSTSHOT_NORMAL = 20,
		TOUCH_EVENT_MIN = 40,
	}
}
