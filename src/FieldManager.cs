using SaveLoad;
using UnityEngine;

/// <summary>
/// Manager of the field scene. Its static part starts the field from the other screens; the
/// instance, in the scene `Field` with the field's components, places the player as
/// FieldParam.EnterMode says, waits for each component's setup, starts them, changes the map on a
/// map jump and ends them when the field is left for the top menu.
/// </summary>
public class FieldManager : MonoBehaviour
{
	/// <summary>
	/// Name of the field scene.
	/// </summary>
	public const string cSceneName = "Field";

	/// <summary>
	/// Depth scale of a character at the near (bottom) and far (top) edge of the map's priority
	/// frame.
	/// </summary>
	private const float cBottomScale = 1.0f;
	private const float cTopScale = 0.8f;

	private static FieldManager mFieldManager = null;

	private StateFuncs mStateFunc;

	/// <summary>
	/// The sprites of the current map's parts (FieldMapParts).
	/// </summary>
	private PackedSprite[] mParts;

	/// <summary>
	/// The scene the field is left for: the shop whose entrance the player crossed (UI_Depart or
	/// UI_Shop), or the chapter's movie, event or battle.
	/// </summary>
	private string mLeaveScene;

	public static FieldManager instance
	{
		get { return mFieldManager; }
	}

	/// <summary>
	/// Resets the field's static state (the city ambience of an earlier stage) for a new stage on
	/// map inIdx. The map itself stays in FieldParam.FldMap, which ChapterInit or a loaded save may
	/// set after this call.
	/// </summary>
	public static void StaticInit(FieldMap.eIdx inIdx)
	{
		FieldSound.FLDSOUND_ResetEnvrironmentSound();
	}

	/// <summary>
	/// Loads the field scene on FieldParam.FldMap, as FieldParam.EnterMode says.
	/// </summary>
	public static void Enter()
	{
		Application.LoadLevel(cSceneName);
	}

	/// <summary>
	/// Field units are world units on the XY plane (y up); inZ is the depth.
	/// </summary>
	public static Vector3 FieldToWorldPos(Vector2 inPos, float inZ)
	{
		return new Vector3(inPos.x, inPos.y, inZ);
	}

	public static Vector2 WorldToFieldPos(Vector3 inPos)
	{
		return new Vector2(inPos.x, inPos.y);
	}

	/// <summary>
	/// The highest of mk001..mk013 whose name the player knows (reached), mk001 if none.
	/// </summary>
	public static int Seq_Fld_GetMaxMk()
	{
		for (int map = (int)FieldMap.eIdx.mk013; map > (int)FieldMap.eIdx.mk001; map--)
		{
			if (Seq_Fld_isMapFlg((FieldMap.eIdx)map, PlayerParam.eMenuMapFlag.HelpEnable))
			{
				return map;
			}
		}
		return (int)FieldMap.eIdx.mk001;
	}

	public static int Seq_Fld_GetPartnerTalk()
	{
		return Global.GetFieldParam().PartnerTalk;
	}

	/// <summary>
	/// The menu map flag of the map's area (PlayerParam.eFieldType of the same name); a map that
	/// is no menu area has none.
	/// </summary>
	public static bool Seq_Fld_isMapFlg(FieldMap.eIdx inMap, PlayerParam.eMenuMapFlag inFlag)
	{
		PlayerParam.eFieldType area;
		if (!System.Enum.TryParse(inMap.ToString(), out area))
		{
			return false;
		}
		return (PlayerParam.GetPlayerParam.MenuMapFlags.MenuMapFlagArray[(int)area] & inFlag) != 0;
	}

	/// <summary>
	/// Depth scale at field height inY: from cBottomScale at the bottom of the priority frame to
	/// cTopScale at its top.
	/// </summary>
	public float GetScale(float inY)
	{
		Rect frame = FieldDef.GetPriFrame((int)FieldMap.IdxToNo((FieldMap.eIdx)Global.GetFieldParam().FldMap));
		return Mathf.Lerp(cBottomScale, cTopScale, (inY - frame.y) / frame.height);
	}

	void Awake()
	{
		mFieldManager = this;
		mStateFunc = new StateFuncs();
		mStateFunc.Add(new StateFuncs.StateFuncBase("Setup", State_Setup, null));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Main", State_Main, null));
		mStateFunc.Add(new StateFuncs.StateFuncBase("MapChange", State_MapChange, null));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Leave", State_Leave, null));

		// The ambience of an earlier visit ended with its scene.
		FieldSound.FLDSOUND_ResetEnvrironmentSound();
		// The components read the player's place in their Start.
		FieldParam param = Global.GetFieldParam();
		switch (param.EnterMode)
		{
		case FieldParam.FLD_ENTERMODE.NORMAL:
		case FieldParam.FLD_ENTERMODE.CONTINUE:
			// A new game or a loaded save (which keeps the map, not the place) starts at the
			// map's centre, facing down.
			param.PlayerPos = FieldMap.GetCenterPos(param.FldMap);
			param.PlayerDir = FieldMapJump.eDir.D;
			break;
		default:
			// Back from the menu, a battle or the mini-game: where the player left the field.
			break;
		}
		EnterMap();
	}

	void Start()
	{
		mStateFunc.SetState("Setup");
	}

	void Update()
	{
		mStateFunc.Update();
	}

	private void State_Setup()
	{
		if (!FieldCamera.instance.IsSetupEnd() || !FieldCursor.instance.IsSetupEnd() || !FieldMarker.instance.IsSetupEnd()
		 || !FieldPlayer.instance.IsSetupEnd() || !FieldPlayerCol.instance.IsSetupEnd() || !FieldWall.instance.IsSetupEnd())
		{
			return;
		}
		FieldCamera.instance.DoStart();
		FieldCursor.instance.DoStart();
		FieldMarker.instance.DoStart();
		FieldPlayer.instance.DoStart();
		FieldPlayerCol.instance.DoStart();
		FieldWall.instance.DoStart();
		FieldCockpit.instance.Entry();
		FieldPhone.instance.Lock(false);
		ChapterStub.FldEventNpcInit();

		FieldParam param = Global.GetFieldParam();
		switch (param.EnterMode)
		{
		case FieldParam.FLD_ENTERMODE.NORMAL:
		case FieldParam.FLD_ENTERMODE.CONTINUE:
			FieldSound.FLDSOUND_StartBGM();
			break;
		default:
			// The track from before goes on if it has not played long (FieldSound.S_isRetuen).
			FieldSound.FLDSOUND_RestartBGM();
			break;
		}
		// A chain battle fought its enemy sets one after another (the last one fought is the
		// current enemy set): the count shows over the player.
		int round = System.Array.IndexOf(BattleParam.GetBattleParam.EnemySet, BattleParam.GetBattleParam.CurrentEnemySetID);
		if (param.EnterMode == FieldParam.FLD_ENTERMODE.BATTLE && round > 0)
		{
			FieldChain.instance.Entry(round + 1);
		}
		FieldSound.FLDSOUND_PlayEnvironmentSound(FieldDef.GetNpcNum((int)FieldMap.IdxToNo((FieldMap.eIdx)param.FldMap)));
		Global.CameraFade.StartFade(new Color(1f, 1f, 1f, 0f), 0.2f);
		mStateFunc.SetState("Main");
	}

	private void State_Main()
	{
		// The chapter's movie, events and battles lead away from the field.
		string scene = ChapterStub.FieldEvent();
		if (scene != null)
		{
			Leave(scene, new Color(0f, 0f, 0f, 1f));
			return;
		}
		// The phone opens the top menu.
		if (FieldPhone.instance.IsTouch())
		{
			SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
			FieldCursor.instance.Lock(true);
			FieldPhone.instance.Lock(true);
			FieldPlayerCol.instance.isLock = true;
			Global.CameraFade.StartFade(new Color(1f, 1f, 1f, 1f), 0.2f, FadeOutDelegateTop);
			mStateFunc.SetState("Leave");
		}
	}

	private void State_MapChange()
	{
		if (!FieldMarker.instance.IsMapChangeEnd())
		{
			return;
		}
		FieldMarker.instance.DoStart();
		mStateFunc.SetState("Main");
	}

	private void State_Leave()
	{
	}

	/// <summary>
	/// The field is left for inScene after a fade to inColor; the player's input stops.
	/// </summary>
	private void Leave(string inScene, Color inColor)
	{
		mLeaveScene = inScene;
		FieldCursor.instance.Lock(true);
		FieldPhone.instance.Lock(true);
		FieldPlayerCol.instance.isLock = true;
		Global.CameraFade.StartFade(inColor, 0.2f, FadeOutDelegateLeave);
		mStateFunc.SetState("Leave");
	}

	private void FadeOutDelegateTop()
	{
		Term();
		Application.LoadLevel("UI_Top");
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegateTop);
	}

	private void FadeOutDelegateLeave()
	{
		Term();
		Application.LoadLevel(mLeaveScene);
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegateLeave);
	}

	/// <summary>
	/// The player crossed an open exit line: the map changes to the line's destination, the player
	/// stands at the same road's line there, the components follow, and the game is saved. A
	/// shop's line (a destination of 70 and up) leads to the shop instead. A battle that the
	/// chapter's encounter ratio brings on (ChapterStub.MapJumpEncount) comes first; the field is
	/// entered again at the new map after it.
	/// </summary>
	public void MapJump(FieldMapJump.LineDst inLineDst)
	{
		FieldParam param = Global.GetFieldParam();
		if ((int)inLineDst.mDstMap >= (int)FieldMap.eIdx.ShopCe002)
		{
			// A shop's entrance: the field is left for the shop's floor select or the shop itself
			// (PlayerParam.ShopID); back from it the player stands at this entrance of the map.
			param.PlayerPos = FieldMap.GetEnterPos(param.FldMap, inLineDst.mRoad);
			param.EnterRoad = (int)inLineDst.mRoad;
			param.EnterMode = FieldParam.FLD_ENTERMODE.MENU;
			PlayerParam.GetPlayerParam.ShopID = FieldShop.Seq_Fld_GetShopNum((int)inLineDst.mDstMap);
			Leave(FieldShop.Seq_Fld_isDepartment((int)inLineDst.mDstMap) ? "UI_Depart" : "UI_Shop", new Color(1f, 1f, 1f, 1f));
			return;
		}
		param.FldMap = (int)inLineDst.mDstMap;
		param.EnterRoad = (int)inLineDst.mRoad;
		param.PlayerPos = FieldMap.GetEnterPos(param.FldMap, inLineDst.mRoad);
		if (ChapterStub.MapJumpEncount(inLineDst.mDstMap))
		{
			Leave("Battle", new Color(1f, 1f, 1f, 1f));
			return;
		}
		EnterMap();

		FieldCamera.instance.MapChange();
		FieldMarker.instance.MapChange();
		FieldWall.instance.MapChange();
		FieldTalkIcon.instance.LeaveAll();
		ChapterStub.FldEventNpcInit();
		FieldPlayerCol.instance.DoStart();
		FieldPlayer.instance.DoStart();

		FieldSound.FLDSOUND_RestartBGM();
		FieldSound.FLDSOUND_PlayEnvironmentSound(FieldDef.GetNpcNum((int)FieldMap.IdxToNo((FieldMap.eIdx)param.FldMap)));
		// A game in progress from now on: the title offers Continue (as the top menu's autosave).
		PlayerParam.GetPlayerParam.GameFlag |= PlayerParam.eGameFlag.BackupSave;
		if (BackUpProcess.AutoSaveProcess() == eSaveResult.Success)
		{
			FieldSave.instance.Save();
		}
		mStateFunc.SetState("MapChange");
	}

	/// <summary>
	/// The current map becomes known (its name shows on the arrows that lead to it) and, as an
	/// area, the top menu's current one; its depth frame is taken, the ground fitted to it and its
	/// parts are placed.
	/// </summary>
	private void EnterMap()
	{
		FieldParam param = Global.GetFieldParam();
		PlayerParam.eFieldType area;
		if (System.Enum.TryParse(((FieldMap.eIdx)param.FldMap).ToString(), out area))
		{
			PlayerParam.GetPlayerParam.MenuMapFlags.MenuMapFlagArray[(int)area] |= PlayerParam.eMenuMapFlag.HelpEnable;
			PlayerParam.GetPlayerParam.MenuMap = area;
		}
		FieldPri.Setup_Pri();
		// The scene's ground covers the map's frame: the player walks up to its edges and no further.
		Rect frame = FieldDef.GetPriFrame((int)FieldMap.IdxToNo((FieldMap.eIdx)param.FldMap));
		BoxCollider ground = GameObject.Find("FieldGround").GetComponent<BoxCollider>();
		ground.center = new Vector3(frame.center.x, 0f, frame.center.y);
		ground.size = new Vector3(frame.width, 1f, frame.height);

		if (mParts != null)
		{
			foreach (PackedSprite part in mParts)
			{
				Destroy(part.gameObject);
			}
		}
		mParts = new PackedSprite[FieldMapParts.GetPartsNum(param.FldMap)];
		for (int i = 0; i < mParts.Length; i++)
		{
			Vector3 pos = FieldToWorldPos(FieldMapParts.GetPos(param.FldMap, i), FieldMapParts.GetPri(param.FldMap, i));
			mParts[i] = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/Field/" + FieldMapParts.GetName(param.FldMap, i)), pos, Quaternion.identity);
			mParts[i].CalcCamera = CalcCamera.GetCamera;
		}
	}

	/// <summary>
	/// Ends the field's components and its city ambience.
	/// </summary>
	public void Term()
	{
		FieldSound.FLDSOUND_StopEnvironmentSound();
		FieldCamera.instance.Term();
		FieldCursor.instance.Term();
		FieldMarker.instance.Term();
		FieldPlayer.instance.Term();
		FieldWall.instance.Term();
		FieldChain.instance.Term();
		FieldCockpit.instance.Term();
		FieldPhone.instance.Term();
		FieldSave.instance.Term();
		FieldTalkIcon.instance.Term();
	}
}
