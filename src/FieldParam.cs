using System.IO;
using UnityEngine;

/// <summary>
/// The field's state kept in the save: the current map, how the field is entered, and the
/// field-noise and boss defeat flags.
/// </summary>
public class FieldParam
{
	/// <summary>
	/// How the next FieldManager.Enter starts the field.
	/// </summary>
	public enum FLD_ENTERMODE
	{
		NORMAL,
		CONTINUE,
		MENU,
		BATTLE,
		MARBLESLASH_WIN,
		MARBLESLASH_LOSE,
	}

	/// <summary>
	/// Story flags of the field that outlast a chapter's events (GetGlobalFlg).
	/// </summary>
	public enum FLD_GLOBAL_FLG
	{
		PARTNER_ON,
		DARKRAMEN_CLOSE,
		HATITOUCH_TOOL_SEARCH,
		HATITOUCH_TOOL_STROKE,
		HATI_NOISE,
	}

	/// <summary>
	/// Where a movie (the Movie scene) returns to: the field, or the debug movie launcher.
	/// </summary>
	public enum FLASH_RETURNMODE
	{
		FLD,
		FLASHSEL,
	}

	public int				FldMap;
	public FLD_ENTERMODE	EnterMode;
	public bool				FromDebug;
	public bool				isFromField;
	public bool				isEnableMapChange;
	/// <summary>
	/// Field-noise ("pig") and boss defeat bits, two words each.
	/// </summary>
	public uint[]			PigFlg		= new uint[2];
	public uint[]			BossFlg		= new uint[2];
	/// <summary>
	/// The player on the field (field units, y up): position, the step of the last frame
	/// (PlayerVec, as moved; CharaVec, as aimed) and facing.
	/// </summary>
	public Vector2				PlayerPos;
	public Vector2				PlayerVec;
	public Vector2				CharaVec;
	public FieldMapJump.eDir	PlayerDir	= FieldMapJump.eDir.D;
	public bool					isSpeedUp;
	/// <summary>
	/// When false the player walks off the ground too (FieldPlayerCol skips its ground ray).
	/// </summary>
	public bool					isEnableCollision	= true;
	public FieldMapJump.FLD_PASSAGE[]	RoadStatus	= new FieldMapJump.FLD_PASSAGE[System.Enum.GetValues(typeof(FieldMapJump.eRoad)).Length];
	/// <summary>
	/// The field BGM last chosen (a SoundManager.eBGMLabel value), -1 for none.
	/// </summary>
	public int					BgmOld		= -1;
	/// <summary>
	/// The event the partner talks about when the player idles, -1 for none.
	/// </summary>
	public int					PartnerTalk	= -1;
	/// <summary>
	/// The road by which the player entered the current map (a FieldMapJump.eRoad), -1 for none.
	/// </summary>
	public int					EnterRoad	= -1;
	/// <summary>
	/// The talk event to play (EventList.FLD_EVENT); IsSetEvent: the field plays it when entered.
	/// </summary>
	public int					EventNum;
	public bool					IsSetEvent;
	/// <summary>
	/// The debug event launcher: release build, cursor, table, event and map (FieldDef.eNo) chosen,
	/// and its two switches.
	/// </summary>
	public bool					IsRelease;
	public int					EventSelCursor;
	public int					TestEventTbl;
	public int					TestEvent;
	public int					EventMapNo;
	public bool					isEnableDebugButton;
	public bool					isHideSkipButton;
	/// <summary>
	/// The movie to play (FlashDef.FlashTable), -1 for none; where it returns; touch skips it.
	/// </summary>
	public int					FlashMovie	= -1;
	public FLASH_RETURNMODE		FlashReturnMode;
	public bool					isEnableTouchSkip;
	private uint				mGlobalFlg;

	/// <summary>
	/// Replaces the field's state with a new one (as Global.SetFieldParam).
	/// </summary>
	public static FieldParam SetFieldParam
	{
		set { Global.SetFieldParam(value); }
	}

	public bool GetGlobalFlg(FLD_GLOBAL_FLG inFlg)
	{
		return (mGlobalFlg & (1u << (int)inFlg)) != 0;
	}

	public void SetGlobalFlg(FLD_GLOBAL_FLG inFlg)
	{
		mGlobalFlg |= 1u << (int)inFlg;
	}

	public void ResetGlobalFlg(FLD_GLOBAL_FLG inFlg)
	{
		mGlobalFlg &= ~(1u << (int)inFlg);
	}

	public void Serialize(BinaryWriter w)
	{
		w.Write(FldMap);
		foreach (uint flag in PigFlg)
		{
			w.Write(flag);
		}
		foreach (uint flag in BossFlg)
		{
			w.Write(flag);
		}
	}

	public void Deserialize(BinaryReader r)
	{
		FldMap = r.ReadInt32();
		for (int i = 0; i < PigFlg.Length; i++)
		{
			PigFlg[i] = r.ReadUInt32();
		}
		for (int i = 0; i < BossFlg.Length; i++)
		{
			BossFlg[i] = r.ReadUInt32();
		}
	}
}
