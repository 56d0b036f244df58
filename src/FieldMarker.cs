/*
 * Places arrow sprites on the field map at each exit of the current map, with a name label next to
 * each arrow. The name label is shown only when the player is close to the arrow. FieldMarker is a
 * MonoBehaviour singleton that runs a small state machine: Setup builds the markers from
 * FieldMapJump's line table, then Ready waits until DoStart switches to Main, which updates name
 * visibility every frame. MapChange destroys the markers and runs Setup again, and IsMapChangeEnd
 * reports when it has reached Ready. Each nested Marker owns two sprites and must be released with
 * Term.
 */
using System;
using UnityEngine;

public class FieldMarker : MonoBehaviour
{
	/// <summary>
	/// Owns one arrow sprite and one name sprite. Both are created in the constructor and destroyed
	/// in Term.
	/// </summary>
	private class Marker
	{
		/// <summary>
		/// The integer values double as animation indices on the UI_Field sprite, because the
		/// constructor and Play pass (int)type to PlayAnim.
		/// </summary>
		public enum eType
		{
			Normal_Left = 5,
			Normal_Right = 6,
			Normal_Up = 7,
			Normal_Down = 8,
			Shop_Left = 10,
			Shop_Right = 11,
			Shop_Up = 12,
			Shop_Down = 13
		}

		public PackedSprite mSprite;

		public PackedSprite mNameSprite;

		public int mNameAnim;

		public Vector2 pos { get; private set; }

		public eType type { get; private set; }

		public bool isShow { get; set; }

		public FieldMap.eIdx map { get; set; }

		/// <summary>
		/// The arrow is placed at the field position converted to world space at depth -87. The
		/// name sprite is created at the origin first, because GetNamePos needs its width before
		/// the final position can be set.
		/// </summary>
		public Marker(Vector2 inPos, eType inType, bool inIsShow, FieldMap.eIdx inMap)
		{
			pos = inPos;
			type = inType;
			isShow = inIsShow;
			map = inMap;
			mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Field/UI_Field"), FieldManager.FieldToWorldPos(pos, -87f), Quaternion.identity);
			mSprite.CalcCamera = CalcCamera.GetCamera;
			mSprite.Hide(!isShow);
			mSprite.PlayAnim((int)type);
			string resourcePath = "Prefabs/UI/UI_Field/fname";
			// English language selects the resource with the "_N" suffix. All other languages use
			// the base path.
			if (Global.LanguageType == Global.eLanguageType.EN)
			{
				resourcePath += "_N";
			}
			mNameSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource(resourcePath), Vector3.zero, Quaternion.identity);
			mNameSprite.CalcCamera = CalcCamera.GetCamera;
			mNameSprite.Hide(false);
			mNameAnim = GetNameAnim(map);
			mNameSprite.PlayAnim(mNameAnim);
			mNameSprite.transform.position = FieldManager.FieldToWorldPos(GetNamePos(), -87f);
		}

		/// <summary>
		/// num is half the name sprite's width in field units. Dividing the world width by the
		/// world size of one pixel gives the width in pixels. For example, a label 100 pixels wide
		/// gives num 50: a Left arrow moves the label right by 110, and a Right arrow, which takes
		/// the else branch, moves it left by 100. Up and Down arrows only move the label by 30 on
		/// y.
		/// </summary>
		private Vector2 GetNamePos()
		{
			Vector2 result = pos;
			float num = mNameSprite.width / CalcCamera.PixelSizeToWorldSize(1f);
			num /= 2f;
			if (type == eType.Normal_Up || type == eType.Shop_Up)
			{
				result.y -= 30f;
			}
			else if (type == eType.Normal_Down || type == eType.Shop_Down)
			{
				result.y += 30f;
			}
			else if (type == eType.Normal_Left || type == eType.Shop_Left)
			{
				result.x += num + 60f;
			}
			else
			{
				result.x -= num + 50f;
			}
			return result;
		}

		private void Draw()
		{
			if (!isShow)
			{
				return;
			}
		}

		/// <summary>
		/// After Term both sprite references are null, so Play, Update and GetNamePos must not be
		/// called on this marker again.
		/// </summary>
		public void Term()
		{
			UnityEngine.Object.Destroy(mSprite.gameObject);
			mSprite = null;
			UnityEngine.Object.Destroy(mNameSprite.gameObject);
			mNameSprite = null;
		}

		public void Play()
		{
			mSprite.PlayAnim((int)type);
		}

		/// <summary>
		/// Uses the Manhattan distance to the player's field position. For example, a marker at
		/// (100,100) with the player at (250,200) gives 150+100=250, which is under 288, so the
		/// name is shown unless FieldScan is in use.
		/// </summary>
		public void Update()
		{
			float num = Mathf.Abs(pos.x - Global.GetFieldParam().PlayerPos.x) + Mathf.Abs(pos.y - Global.GetFieldParam().PlayerPos.y);
			if (num < 288f && !FieldScan.instance.IsUse())
			{
				mNameSprite.Hide(false);
			}
			else
			{
				mNameSprite.Hide(true);
			}
		}
	}

	public enum eName
	{
		Question = 0,
		Ce001 = 1,
		Ce002 = 2,
		Ce003 = 3,
		Ce004 = 4,
		No001 = 5,
		No002 = 6,
		No003 = 7,
		No004 = 8,
		No005 = 9,
		No006 = 10,
		No008 = 11,
		No009 = 12,
		No010 = 13,
		Ea001 = 14,
		Ea002 = 15,
		Ea003 = 16,
		So001 = 17,
		So002 = 18,
		We001 = 19,
		We002 = 20,
		We003 = 21,
		We004 = 22,
		We005 = 23,
		Mk001 = 24,
		Mk002 = 25,
		Mk003 = 26,
		Mk004 = 27,
		Mk005 = 28,
		Mk006 = 29,
		Mk007 = 30,
		Mk008 = 31,
		Mk009 = 32,
		Mk010 = 33,
		Mk011 = 34,
		Mk012 = 35,
		Mk013 = 36,
		Ex001 = 37,
		Ex002 = 38,
		Ex003 = 39,
		Ex004 = 40,
		Ex005 = 41,
		Ex006 = 42,
		Mk = 62,
		Mk014 = 63
	}

	/// <summary>
	/// Indexed by map index. GetNameAnim looks up cName[(int)inMap] and GetNameAnimEx uses the
	/// current FldMap, so the entry order must follow the map index order.
	/// </summary>
	public static readonly eName[] cName = new eName[]
	{
		eName.Ce001,
		eName.Ce002,
		eName.Ce003,
		eName.Ce004,
		eName.No001,
		eName.No002,
		eName.No003,
		eName.No004,
		eName.No005,
		eName.No006,
		eName.No001,
		eName.No008,
		eName.No009,
		eName.No010,
		eName.Ea001,
		eName.Ea002,
		eName.Ea003,
		eName.So001,
		eName.So002,
		eName.We001,
		eName.We002,
		eName.We003,
		eName.We004,
		eName.We005,
		eName.Mk001,
		eName.Mk002,
		eName.Mk003,
		eName.Mk004,
		eName.Mk005,
		eName.Mk006,
		eName.Mk007,
		eName.Mk008,
		eName.Mk009,
		eName.Mk010,
		eName.Mk011,
		eName.Mk012,
		eName.Mk013,
		eName.Mk014,
		eName.Ex001,
		eName.Ex002,
		eName.Ex003,
		eName.Ex004,
		eName.Ex005,
		eName.Ex006
	};

	/// <summary>
	/// One slot per entry of the current map's cLineDstTbl row. Slots for skipped lines stay null,
	/// so every loop checks for null.
	/// </summary>
	private Marker[] mMarker;

	private StateFuncs mStateFunc;

	private static FieldMarker mFieldMarker = null;

	public static FieldMarker instance
	{
		get
		{
			return mFieldMarker;
		}
	}

	/// <summary>
	/// Slot count used by every loop in place of mMarker.Length. When the map has no line table,
	/// Setup leaves it at 0, so the loops do nothing while mMarker is still null.
	/// </summary>
	private int num { get; set; }

	/// <summary>
	/// Registers the states. Setup moves to Ready after one update, and Ready stays there until
	/// DoStart moves to Main.
	/// </summary>
	private void Awake()
	{
		base.useGUILayout = false;
		mFieldMarker = this;
		mStateFunc = new StateFuncs();
		mStateFunc.Add(new StateFuncs.StateFuncBase("Setup", State_Setup, State_Setup_Init));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Ready", State_Ready, null));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Main", State_Main, State_Main_Init));
	}

	private void Start()
	{
		num = 0;
		mStateFunc.SetState("Setup");
	}

	private void Update()
	{
		mStateFunc.Update();
	}

	public bool IsSetupEnd()
	{
		return mStateFunc.GetStateName() == "Ready";
	}

	public void DoStart()
	{
		mStateFunc.SetState("Main");
	}

	/// <summary>
	/// Builds markers only for usable exits. It skips lines whose road is STOPNO or
	/// STOPNONAMENOWALL, unless the map was entered from debug with map change enabled. It also
	/// skips ShopWe001L when DARKRAMEN_CLOSE is set, and on map 24 replaces mk014 with the map from
	/// Seq_Fld_GetMaxMk.
	/// </summary>
	private void State_Setup_Init()
	{
		int fldMap = Global.GetFieldParam().FldMap;
		if (FieldMapJump.cLineDstTbl[fldMap] == null)
		{
			return;
		}
		num = FieldMapJump.cLineDstTbl[fldMap].Length;
		mMarker = new Marker[num];
		for (int i = 0; i < num; i++)
		{
			mMarker[i] = null;
		}
		for (int j = 0; j < num; j++)
		{
			if (!Global.GetFieldParam().FromDebug || !Global.GetFieldParam().isEnableMapChange)
			{
				FieldMapJump.FLD_PASSAGE fLD_PASSAGE = Global.GetFieldParam().RoadStatus[(int)FieldMapJump.cLineDstTbl[fldMap][j].mRoad];
				if (fLD_PASSAGE == FieldMapJump.FLD_PASSAGE.STOPNO || fLD_PASSAGE == FieldMapJump.FLD_PASSAGE.STOPNONAMENOWALL)
				{
					continue;
				}
			}
			FieldMapJump.eLine eLine = FieldMapJump.cLineDstTbl[fldMap][j].mSrcLine;
			FieldMap.eIdx mDstMap = FieldMapJump.cLineDstTbl[fldMap][j].mDstMap;
			if (mDstMap == FieldMap.eIdx.ShopWe001L && Global.GetFieldParam().GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.DARKRAMEN_CLOSE))
			{
				continue;
			}
			if (mDstMap == FieldMap.eIdx.mk014 && fldMap == 24)
			{
				mDstMap = (FieldMap.eIdx)FieldManager.Seq_Fld_GetMaxMk();
			}
			// These checks use break, not continue, so the first source line below 12, or the
			// first MapCenter or MapDstPos line, ends the scan for all the entries after it.
			if ((int)eLine < 12)
			{
				break;
			}
			if (eLine == FieldMapJump.eLine.MapCenter || eLine == FieldMapJump.eLine.MapDstPos)
			{
				break;
			}
			// Shifts the line value down by 12 to index FieldMapLineDst. For example, a source
			// line of 15 reads arrow position and direction entry 3.
			eLine = (FieldMapJump.eLine)((int)eLine - 12);
			Vector2 arrowPos = FieldMapLineDst.GetArrowPos((int)eLine);
			Marker.eType inType = Marker.eType.Normal_Down;
			// Diagonal directions fold into one side each: DR counts as Down, UL as Up, UR as
			// Right and DL as Left. Destinations with an index of 70 or more get the Shop arrow
			// variant. A direction that matches no case keeps Normal_Down.
			switch (FieldMapLineDst.GetDir((int)eLine))
			{
			case FieldMapJump.eDir.D:
			case FieldMapJump.eDir.DR:
				inType = (((int)mDstMap < 70) ? Marker.eType.Normal_Down : Marker.eType.Shop_Down);
				break;
			case FieldMapJump.eDir.U:
			case FieldMapJump.eDir.UL:
				inType = (((int)mDstMap < 70) ? Marker.eType.Normal_Up : Marker.eType.Shop_Up);
				break;
			case FieldMapJump.eDir.R:
			case FieldMapJump.eDir.UR:
				inType = (((int)mDstMap < 70) ? Marker.eType.Normal_Right : Marker.eType.Shop_Right);
				break;
			case FieldMapJump.eDir.L:
			case FieldMapJump.eDir.DL:
				inType = (((int)mDstMap < 70) ? Marker.eType.Normal_Left : Marker.eType.Shop_Left);
				break;
			}
			mMarker[j] = new Marker(arrowPos, inType, true, mDstMap);
		}
	}

	private void State_Setup()
	{
		mStateFunc.SetState("Ready");
	}

	private void State_Ready()
	{
	}

	private void State_Main_Init()
	{
	}

	private void State_Main()
	{
		for (int i = 0; i < num; i++)
		{
			if (mMarker[i] != null)
			{
				mMarker[i].Update();
			}
		}
	}

	public void Term()
	{
		for (int i = 0; i < num; i++)
		{
			if (mMarker[i] != null)
			{
				mMarker[i].Term();
			}
		}
		mMarker = null;
	}

	/// <summary>
	/// Resets num after Term so that no loop runs over the null array before Setup rebuilds it.
	/// </summary>
	public void MapChange()
	{
		Term();
		num = 0;
		mStateFunc.SetState("Setup");
	}

	public bool IsMapChangeEnd()
	{
		return IsSetupEnd();
	}

	/// <summary>
	/// Un-hiding also shows every name label regardless of distance and restarts the arrow
	/// animation. In the Main state, the next per-frame update hides far labels again.
	/// </summary>
	public void Hide(bool inIsHide)
	{
		for (int i = 0; i < num; i++)
		{
			if (mMarker[i] != null)
			{
				mMarker[i].mSprite.Hide(inIsHide);
				mMarker[i].mNameSprite.Hide(inIsHide);
				if (!inIsHide)
				{
					mMarker[i].Play();
				}
			}
		}
	}

	public static int GetNameAnimEx()
	{
		return (int)cName[Global.GetFieldParam().FldMap];
	}

	/// <summary>
	/// Map indices of 70 or more map straight to animation 43 + (index - 70), so 72 gives 45. Other
	/// maps show their name only when the HelpEnable map flag is set. Otherwise they return
	/// Question (0).
	/// </summary>
	public static int GetNameAnim(FieldMap.eIdx inMap)
	{
		eName eName = eName.Question;
		if ((int)inMap >= 70)
		{
			return 43 + ((int)inMap - 70);
		}
		if (FieldManager.Seq_Fld_isMapFlg(inMap, PlayerParam.eMenuMapFlag.HelpEnable))
		{
			eName = cName[(int)inMap];
		}
		return (int)eName;
	}
}
