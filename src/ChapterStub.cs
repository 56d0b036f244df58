using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chapter scripting API. Flags: the story flags of the current chapter (the ChapterBn.FLG
/// values), kept in the save (PlayerParam.ChapterFlag). The chapter scripts (ChapterB1, B2, B7, by PlayerParam.ChapterID) set up the field
/// (Init), start events as the player walks (PreMove, Move; the field asks FieldEvent each frame)
/// and go on when an event ends (EventEnd): to the next event, a choice, a battle, a movie or a
/// shop.
/// </summary>
public static class ChapterStub
{
	//-Const------------------------------------------------------------------------------------
	public const int cFlagMax = 64;

	//-Member-----------------------------------------------------------------------------------
	private static bool[] sFlag
	{
		get { return PlayerParam.GetPlayerParam.ChapterFlag; }
	}

	/// <summary>
	/// The scene an ending event leads to (null: the field), the mail the phone holds, the chance
	/// in percent of a battle on a map jump.
	/// </summary>
	private static string sNextScene;
	private static int sMailEvent = -1;
	private static int sEncountRatio;

	/// <summary>
	/// An event character placed on the field (FldEventNpcInit): its feet, its event, the height
	/// of its talk icon over the feet.
	/// </summary>
	private class EventNpc
	{
		public PackedSprite	mSprite;
		public int			mTalkIcon;
		public Vector2		mPos;
		public int			mEvent;
		public float		mHeight;
	}

	/// <summary>
	/// Height of an event character, as the player's (FieldPlayer).
	/// </summary>
	private const float cEventNpcHeight = 96f;
	private static List<int[]> sEventNpcTbl;
	private static List<EventNpc> sEventNpc = new List<EventNpc>();

	//-Method-----------------------------------------------------------------------------------
	public static void SetFlag(int inFlag)
	{
		sFlag[inFlag] = true;
	}

	public static void ResetFlag(int inFlag)
	{
		sFlag[inFlag] = false;
	}

	public static bool isFlagON(int inFlag)
	{
		return sFlag[inFlag];
	}

	public static bool isFlagOFF(int inFlag)
	{
		return !sFlag[inFlag];
	}

	//-Items------------------------------------------------------------------------------------
	public static bool CheickItemTreasureHave(int inID, int inNum)
	{
		return ParameterUtility.GetItemNum(inID) >= inNum;
	}

	public static bool CheickItemEquipHave(int inID, int inNum)
	{
		return ParameterUtility.GetItemNum(inID) >= inNum;
	}

	/// <summary>
	/// The item is given with its notice (a trace line; the notice's art is not in the project).
	/// </summary>
	public static void SetItemTreasure(int inID)
	{
		SetItemTreasureNoEffect(inID);
		Debug.Log("item get " + inID);
	}

	public static void SetItemTreasureNoEffect(int inID)
	{
		ParameterUtility.ItemGet(inID, ParameterUtility.eItemGetFlag.Default);
	}

	public static void SetItemEquip(int inID)
	{
		SetItemTreasure(inID);
	}

	public static void SetMasterBadge(int inID)
	{
		ParameterUtility.ItemGet(inID, ParameterUtility.eItemGetFlag.MasterBadge);
	}

	public static void SetStockBadge(int inID)
	{
		ParameterUtility.ItemGet(inID, ParameterUtility.eItemGetFlag.StockBadge);
	}

	//-Field set-up-----------------------------------------------------------------------------
	public static void FldInitSetRoadStatus(FieldMapJump.eRoad inRoad, FieldMapJump.FLD_PASSAGE inPassage)
	{
		Global.GetFieldParam().RoadStatus[(int)inRoad] = inPassage;
	}

	public static void FldInitSetRoadAllSet(FieldMapJump.FLD_PASSAGE inPassage)
	{
		FieldMapJump.FLD_PASSAGE[] status = Global.GetFieldParam().RoadStatus;
		for (int i = 0; i < status.Length; i++)
		{
			status[i] = inPassage;
		}
	}

	/// <summary>
	/// The dark ramen shop (We001's left shop) is closed: no arrow (FieldMarker), no entrance
	/// (FieldMap.PlayerIsOut), whatever its road's state.
	/// </summary>
	public static void FldCloseDarkRamen()
	{
		Global.GetFieldParam().SetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.DARKRAMEN_CLOSE);
	}

	/// <summary>
	/// The broken cafe is a look of a map's parts; the maps here are one still picture each
	/// (FieldMapParts), so no part changes.
	/// </summary>
	public static void FldBrakeSaruwataCafe()
	{
	}

	/// <summary>
	/// The bridge of ex002 is made: the road across it, Ex002toEx003, opens.
	/// </summary>
	public static void FldEx002BridgeMake()
	{
		FldInitSetRoadStatus(FieldMapJump.eRoad.Ex002toEx003, FieldMapJump.FLD_PASSAGE.ALLPASS);
	}

	public static void FldInitSetMap(FieldMap.eIdx inMap)
	{
		Global.GetFieldParam().FldMap = (int)inMap;
		Global.GetFieldParam().EnterRoad = -1;
	}

	/// <summary>
	/// The event the field plays when it is next entered.
	/// </summary>
	public static void FldInitSetEvent(EventList.FLD_EVENT inEvent)
	{
		Global.GetFieldParam().EventNum = (int)inEvent;
		Global.GetFieldParam().IsSetEvent = true;
	}

	/// <summary>
	/// The chapter's opening movie, played when the field is next entered (before its event).
	/// </summary>
	public static void FldInitSetComicEvent(FlashDef.IDX inIdx)
	{
		Global.GetFieldParam().FlashMovie = (int)inIdx;
		Global.GetFieldParam().FlashReturnMode = FieldParam.FLASH_RETURNMODE.FLD;
	}

	public static void FldSetMailEvent(EventList.FLD_EVENT inEvent)
	{
		sMailEvent = (int)inEvent;
		Debug.Log("mail " + EventList.cEventListName[sMailEvent]);
	}

	public static void FldSetMapJumpEncountRatio(int inRatio)
	{
		sEncountRatio = inRatio;
	}

	/// <summary>
	/// A map jump between field maps rolls the encounter ratio (a percent; 0 never fights). On a
	/// hit the battle is one enemy set of Data/enemy_set: the row of the map jumped to
	/// (FieldMap.eIdx), counted round the table's rows. The field is entered again after it.
	/// </summary>
	public static bool MapJumpEncount(FieldMap.eIdx inMap)
	{
		if (Random.Range(0, 100) >= sEncountRatio)
		{
			return false;
		}
		BattleParam param = BattleParam.GetBattleParam;
		param.EnemySet = new int[] { (int)inMap % Item.ItemParam.ReadTable("Data/enemy_set").Count, -1, -1, -1 };
		param.CurrentEnemySetID = param.EnemySet[0];
		Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.BATTLE;
		return true;
	}

	/// <summary>
	/// The field's event characters are placed again: those of Data/field_event_npc (the chapter as
	/// PlayerParam.eChapterType, the map as FieldMap.eIdx, x, y, the event as EventList.FLD_EVENT,
	/// the flag after which the character stands and the flag that sends it away, -1 for none) of
	/// the current chapter and map, each a placeholder sprite with the TALK icon over it. Called in
	/// another scene (a chapter script's event end), it only takes them away: the field places
	/// them when it is entered.
	/// </summary>
	public static void FldEventNpcInit()
	{
		foreach (EventNpc npc in sEventNpc)
		{
			if (npc.mSprite)
			{
				Object.Destroy(npc.mSprite.gameObject);
				FieldTalkIcon.instance.Leave(npc.mTalkIcon);
			}
		}
		sEventNpc.Clear();
		if (!FieldManager.instance)
		{
			return;
		}
		if (sEventNpcTbl == null)
		{
			sEventNpcTbl = Item.ItemParam.ReadTable("Data/field_event_npc");
		}
		foreach (int[] row in sEventNpcTbl)
		{
			if (row[0] != (int)PlayerParam.GetPlayerParam.ChapterID || row[1] != Global.GetFieldParam().FldMap
			 || (row[5] >= 0 && isFlagOFF(row[5])) || (row[6] >= 0 && isFlagON(row[6])))
			{
				continue;
			}
			EventNpc npc = new EventNpc();
			npc.mPos = new Vector2(row[2], row[3]);
			npc.mEvent = row[4];
			float scale = FieldManager.instance.GetScale(npc.mPos.y);
			npc.mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/Field/EventNpc"), FieldManager.FieldToWorldPos(npc.mPos, FieldPri.GetPriority(npc.mPos.y)), Quaternion.identity);
			npc.mSprite.CalcCamera = CalcCamera.GetCamera;
			npc.mSprite.transform.localScale = new Vector3(scale, scale, 1);
			npc.mHeight = cEventNpcHeight * scale + 20f;
			npc.mTalkIcon = FieldTalkIcon.instance.Entry(npc.mPos, npc.mHeight, FieldTalkIcon.TALKICON_ANM.TALK);
			sEventNpc.Add(npc);
		}
	}

	/// <summary>
	/// The event of the event character at screen point inScrPos, -1 for none. A character is
	/// touched as the player is (FieldPlayer): 48 units to each side of its feet, from the feet to
	/// 72 above its talk icon.
	/// </summary>
	public static int FldEventNpcAt(Vector3 inScrPos)
	{
		Vector2 pos = FieldManager.WorldToFieldPos(Camera.main.ScreenToWorldPoint(inScrPos));
		foreach (EventNpc npc in sEventNpc)
		{
			if (Mathf.Abs(pos.x - npc.mPos.x) < 48f && pos.y > npc.mPos.y && pos.y < npc.mPos.y + npc.mHeight + 72f)
			{
				return npc.mEvent;
			}
		}
		return -1;
	}

	/// <summary>
	/// The noise symbols of the field start again: they are the pigs, whose defeat bits
	/// (FieldParam.PigFlg) stay.
	/// </summary>
	public static void FldNoiseSymbolInit()
	{
	}

	/// <summary>
	/// The chapter goes one step on: the furthest chapter reached is recorded.
	/// </summary>
	public static void FldCapterProgressInc()
	{
		PlayerParam.GetPlayerParam.SavePastReportDataMake(PlayerParam.eChapterType.None);
	}

	public static void PARTNER_RESET()
	{
		PlayerParam.GetPlayerParam.Neku.Partner = PlayerParam.ePartnerType.None;
		Global.GetFieldParam().ResetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.PARTNER_ON);
	}

	public static void PARTNER_SET(PlayerParam.ePartnerType inPartner)
	{
		PlayerParam.GetPlayerParam.Neku.Partner = inPartner;
		Global.GetFieldParam().SetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.PARTNER_ON);
	}

	//-Flow-------------------------------------------------------------------------------------
	/// <summary>
	/// From the field: the event plays in the scene Event; the field is entered again where it was
	/// left.
	/// </summary>
	public static void MoveToEvent(EventList.FLD_EVENT inEvent)
	{
		FieldParam param = Global.GetFieldParam();
		param.EventNum = (int)inEvent;
		param.EnterMode = FieldParam.FLD_ENTERMODE.MENU;
		sNextScene = "Event";
	}

	/// <summary>
	/// In an event: the next event plays at once.
	/// </summary>
	public static void EventJump(EventList.FLD_EVENT inEvent)
	{
		EventManager.instance.Jump(inEvent);
	}

	/// <summary>
	/// The ending event leads to the battle inID (its enemy sets from BattleParam), through the
	/// tutorial's pictures (TutorialScene goes on to Battle) where TutorialManager has some for it;
	/// the field is entered again after it.
	/// </summary>
	public static void EventToBattle(BattleParam.eBattleID inID)
	{
		BattleParam param = BattleParam.GetBattleParam;
		param.ID = inID;
		param.CurrentEnemySetID = param.EnemySet[0];
		Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.BATTLE;
		sNextScene = TutorialManager.getBattleGraphicNum(inID) > 0 ? "TutorialScene" : "Battle";
	}

	public static void EventToComicEvent(FlashDef.IDX inIdx)
	{
		Global.GetFieldParam().FlashMovie = (int)inIdx;
		Global.GetFieldParam().FlashReturnMode = FieldParam.FLASH_RETURNMODE.FLD;
		sNextScene = "Movie";
	}

	/// <summary>
	/// The chapter's last movie: the chapter counts as reached in the records.
	/// </summary>
	public static void EventToComicEventChapterEnd(FlashDef.IDX inIdx)
	{
		PlayerParam.GetPlayerParam.SavePastReportDataMake(PlayerParam.eChapterType.None);
		EventToComicEvent(inIdx);
	}

	public static void EventToShop(PlayerParam.eShopType inShop)
	{
		PlayerParam.GetPlayerParam.ShopID = inShop;
		sNextScene = FieldShop.IsDepartment(inShop) ? "UI_Depart" : "UI_Shop";
	}

	/// <summary>
	/// True while the portraits are still leaving (the caller is asked again).
	/// </summary>
	public static bool EventObjectsLeave()
	{
		return EventManager.instance.S_EventObjectsLeaveWait();
	}

	public static bool EventChoice2(System.Func<bool> inFunc, KEYWORD_.KEYWORD_L inTitle, KEYWORD_.KEYWORD_L inChoice1, KEYWORD_.KEYWORD_L inChoice2)
	{
		return EventManager.instance.Choice2(inFunc, inTitle, inChoice1, inChoice2);
	}

	/// <summary>
	/// After the event the field is entered on inMap at (inX, inY) (kept inside the map's frame).
	/// inIsDown: the player faces down there.
	/// </summary>
	public static void SET_MAPJUMP(FieldMap.eIdx inMap, int inX, int inY, bool inIsDown)
	{
		FieldParam param = Global.GetFieldParam();
		Rect frame = FieldDef.GetPriFrame((int)FieldMap.IdxToNo(inMap));
		param.FldMap = (int)inMap;
		param.EnterRoad = -1;
		param.PlayerPos = new Vector2(Mathf.Clamp(inX, frame.xMin, frame.xMax - 1), Mathf.Clamp(inY, frame.yMin, frame.yMax - 1));
		if (inIsDown)
		{
			param.PlayerDir = FieldMapJump.eDir.D;
		}
	}

	//-Position tests---------------------------------------------------------------------------
	public static bool isMapJumpEnter(FieldMapJump.eRoad inRoad)
	{
		return Global.GetFieldParam().EnterRoad == (int)inRoad;
	}

	public static bool isSquare(int inX0, int inY0, int inX1, int inY1)
	{
		Vector2 pos = Global.GetFieldParam().PlayerPos;
		return pos.x >= inX0 && pos.x <= inX1 && pos.y >= inY0 && pos.y <= inY1;
	}

	//-Chapters---------------------------------------------------------------------------------
	/// <summary>
	/// A chapter starts: its flags are cleared, every road is open, and its script sets it up.
	/// </summary>
	public static void Init()
	{
		System.Array.Clear(sFlag, 0, cFlagMax);
		sNextScene = null;
		sMailEvent = -1;
		sEncountRatio = 0;
		Global.GetFieldParam().IsSetEvent = false;
		FldInitSetRoadAllSet(FieldMapJump.FLD_PASSAGE.ALLPASS);
		switch (PlayerParam.GetPlayerParam.ChapterID)
		{
		case PlayerParam.eChapterType.Beat_Day1:	ChapterB1.Init();	break;
		case PlayerParam.eChapterType.Beat_Day2:	ChapterB2.Init();	break;
		case PlayerParam.eChapterType.Beat_Day7:	ChapterB7.Init();	break;
		}
	}

	/// <summary>
	/// The field asks each frame of its main state: the chapter's opening movie, the event set for
	/// the field's entry, then PreMove and Move, then (none of these pending) the event of the
	/// event character tapped, else the mail the chapter set, once. Returns the scene to go to
	/// (null: stay).
	/// </summary>
	public static string FieldEvent()
	{
		sNextScene = null;
		FieldParam param = Global.GetFieldParam();
		if (param.FlashMovie >= 0 && param.FlashReturnMode == FieldParam.FLASH_RETURNMODE.FLD)
		{
			param.EnterMode = FieldParam.FLD_ENTERMODE.MENU;
			sNextScene = "Movie";
		}
		else if (param.IsSetEvent)
		{
			param.IsSetEvent = false;
			MoveToEvent((EventList.FLD_EVENT)param.EventNum);
		}
		else
		{
			switch (PlayerParam.GetPlayerParam.ChapterID)
			{
			case PlayerParam.eChapterType.Beat_Day1:	if (!ChapterB1.PreMove()) ChapterB1.Move();	break;
			case PlayerParam.eChapterType.Beat_Day2:	if (!ChapterB2.PreMove()) ChapterB2.Move();	break;
			case PlayerParam.eChapterType.Beat_Day7:	if (!ChapterB7.PreMove()) ChapterB7.Move();	break;
			}
			// A tap on an event character starts its event (FieldCursor does not walk to it).
			int npcEvent = Input.GetButtonDown("Fire1") ? FldEventNpcAt(Input.mousePosition) : -1;
			if (sNextScene == null && npcEvent >= 0)
			{
				MoveToEvent((EventList.FLD_EVENT)npcEvent);
			}
			else if (sNextScene == null && sMailEvent >= 0)
			{
				MoveToEvent((EventList.FLD_EVENT)sMailEvent);
				sMailEvent = -1;
			}
		}
		return sNextScene;
	}

	/// <summary>
	/// An event has ended: true while the chapter waits (a choice, portraits leaving) or has
	/// chained the next event.
	/// </summary>
	public static bool EventEnd()
	{
		switch (PlayerParam.GetPlayerParam.ChapterID)
		{
		case PlayerParam.eChapterType.Beat_Day1:	return ChapterB1.EventEnd();
		case PlayerParam.eChapterType.Beat_Day2:	return ChapterB2.EventEnd();
		case PlayerParam.eChapterType.Beat_Day7:	return ChapterB7.EventEnd();
		}
		return false;
	}

	/// <summary>
	/// The event scene is left for where the ending event leads, else the field.
	/// </summary>
	public static void LeaveEvent()
	{
		string scene = sNextScene;
		sNextScene = null;
		if (scene == null || scene == "Event")
		{
			FieldManager.Enter();
		}
		else
		{
			Application.LoadLevel(scene);
		}
	}
}
