/// <summary>
/// The talk events: their numbers (FieldParam.EventNum), names, and the lines of the touch events'
/// speech bubbles.
/// </summary>
public class EventList
{
	/// <summary>
	/// The events. The first five are what a Reaper's search answers (EventManager.TOUCHCHECK has
	/// the same values); then the chapters' events.
	/// </summary>
	public enum FLD_EVENT
	{
		FLD_EVENT_check,
		FLD_EVENT_check_white,
		FLD_EVENT_check_black,
		FLD_EVENT_check_shrine,
		FLD_EVENT_check_10yen,
		FLD_EVENT_b_01_001,
		FLD_EVENT_b_01_002,
		FLD_EVENT_b_01_003,
		FLD_EVENT_b_01_004,
		FLD_EVENT_b_01_004_i01,
		FLD_EVENT_b_01_005,
		FLD_EVENT_b_01_006,
		FLD_EVENT_b_01_006_i01,
		FLD_EVENT_b_01_006_i02,
		FLD_EVENT_b_01_006_i03,
		FLD_EVENT_b_01_007,
		FLD_EVENT_b_01_008,
		FLD_EVENT_b_01_010,
		FLD_EVENT_b_01_010_i01,
		FLD_EVENT_b_01_010_i02,
		FLD_EVENT_b_01_010_i03,
		FLD_EVENT_b_01_010_i04,
		FLD_EVENT_b_01_010_i05,
		FLD_EVENT_b_01_010_i06,
		FLD_EVENT_b_01_011,
		FLD_EVENT_b_01_012,
		FLD_EVENT_b_01_box,
		FLD_EVENT_b_01_itm01,
		FLD_EVENT_b_01_mail01,
		FLD_EVENT_b_01_mail02,
		FLD_EVENT_b_01_tutrial1,
		FLD_EVENT_b_01_w01a,
		FLD_EVENT_b_01_w01b,
		FLD_EVENT_b_01_w01c,
		FLD_EVENT_b_02_001,
		FLD_EVENT_b_02_001_a,
		FLD_EVENT_b_02_003,
		FLD_EVENT_b_02_004,
		FLD_EVENT_b_02_005,
		FLD_EVENT_b_02_006,
		FLD_EVENT_b_02_007,
		FLD_EVENT_b_02_008,
		FLD_EVENT_b_02_008_i01,
		FLD_EVENT_b_02_008_i02,
		FLD_EVENT_b_02_009,
		FLD_EVENT_b_02_010,
		FLD_EVENT_b_02_011,
		FLD_EVENT_b_02_011_i01,
		FLD_EVENT_b_02_012,
		FLD_EVENT_b_02_box,
		FLD_EVENT_b_02_itm01,
		FLD_EVENT_b_02_itm02,
		FLD_EVENT_b_02_itm03,
		FLD_EVENT_b_07,
		FLD_EVENT_b_07_001,
		FLD_EVENT_b_07_002,
		FLD_EVENT_b_07_002_i01,
		FLD_EVENT_b_07_003,
		FLD_EVENT_b_07_003_i01,
		FLD_EVENT_b_07_003_w01,
		FLD_EVENT_b_07_004,
		FLD_EVENT_b_07_004_i01,
		FLD_EVENT_b_07_005,
		FLD_EVENT_b_07_005_i01,
		FLD_EVENT_b_07_005_i02,
		FLD_EVENT_b_07_005_i03,
		FLD_EVENT_b_07_005_i04,
		FLD_EVENT_b_07_005_i05,
		FLD_EVENT_b_07_006,
		FLD_EVENT_b_07_006_i01,
		FLD_EVENT_b_07_006_i02,
		FLD_EVENT_b_07_007,
		FLD_EVENT_b_07_008,
		FLD_EVENT_b_07_009,
		FLD_EVENT_b_07_010,
		FLD_EVENT_b_07_011,
		FLD_EVENT_b_07_012,
		FLD_EVENT_b_07_013,
		FLD_EVENT_b_07_013_i01,
		FLD_EVENT_b_07_013_i02,
		FLD_EVENT_b_07_013_i03,
		FLD_EVENT_b_07_013_i04,
		FLD_EVENT_b_07_013_i05,
		FLD_EVENT_b_07_014,
		FLD_EVENT_b_07_015,
		FLD_EVENT_b_07_016,
		FLD_EVENT_b_07_017,
		FLD_EVENT_b_07_018,
		FLD_EVENT_b_07_018_i01,
		FLD_EVENT_b_07_019,
		FLD_EVENT_b_07_020,
		FLD_EVENT_b_07_box,
		FLD_EVENT_b_07_box02,
		FLD_EVENT_b_07_itm01,
		FLD_EVENT_b_07_itm02,
		FLD_EVENT_b_07_mail01,
		FLD_EVENT_b_07_mail02,
		FLD_EVENT_b_07_w01,
		FLD_EVENT_b_07_w02,
		FLD_EVENT_tutrial_B_spec,
		MAX,
	}

	/// <summary>
	/// The event names, by event number (the debug event launcher shows them; an event's script
	/// is found by its name, EventManager).
	/// </summary>
	public static readonly string[] cEventListName = System.Enum.GetNames(typeof(FLD_EVENT));

	/// <summary>
	/// The speech bubble lines of the Hachi touch event, by EventManager.EVENTNO (EV_035: just
	/// looking, EV_036: brushing), as codes of the Event_w_* scheme: 0 the name, then one line a code
	/// (80-89: said once).
	/// </summary>
	public static readonly int[][] cEventList = new int[][]
	{
		new int[] { 0, 80, 81 },	// EV_035
		new int[] { 0, 82 },		// EV_036
	};
}
