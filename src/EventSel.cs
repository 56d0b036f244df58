/// <summary>
/// The event tables of the debug event launcher: one table a chapter (its events, by the name's
/// prefix) and one of the touch checks.
/// </summary>
public class EventSel
{
	public class EventData
	{
		public int _event;

		public EventData(int inEvent)
		{
			_event = inEvent;
		}
	}

	public class EventTbl
	{
		public string name;
		public EventData[] pData;

		public EventTbl(string inName, string inPrefix)
		{
			name = inName;
			System.Collections.Generic.List<EventData> list = new System.Collections.Generic.List<EventData>();
			for (int i = 0; i < (int)EventList.FLD_EVENT.MAX; i++)
			{
				if (EventList.cEventListName[i].StartsWith(inPrefix))
				{
					list.Add(new EventData(i));
				}
			}
			pData = list.ToArray();
		}
	}

	public static readonly EventTbl[] _eventTblData = new EventTbl[]
	{
		new EventTbl("B1", "FLD_EVENT_b_01"),
		new EventTbl("B2", "FLD_EVENT_b_02"),
		new EventTbl("B7", "FLD_EVENT_b_07"),
		new EventTbl("Tutorial", "FLD_EVENT_tutrial"),
		new EventTbl("Check", "FLD_EVENT_check"),
	};
}
