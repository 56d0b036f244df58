using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The talk-event player of the scene Event. It plays the event FieldParam.EventNum from its
/// script (Data/event: one command a row, "EVENT,command,arguments"; an event without rows says
/// one line, its name): bust shots (EventBustShot) enter, move, flip, shake, cross-fade and
/// leave, lines wait for a tap, the touch events (EventHati, EventShinigami) run and report back.
/// At the script's end the chapter (ChapterStub.EventEnd) chains the next event, asks a choice
/// (Choice2) or lets the event end: the portraits leave, the screen fades out and the game goes
/// where the chapter said (a battle, a movie, a shop) or back to the field (to the debug event
/// launcher when it came from there).
/// </summary>
public class EventManager : MonoBehaviour
{
	public enum TOUCHKIND
	{
		BRUSH_HATI,
		BRUSH_HATI_SERCH,
		SINIGAMISAN,
	}

	public enum TOUCHSTATUS
	{
		WAIT,
		CANCEL,
		CHANGE,
		CHECK,
		SUCCESS,
	}

	/// <summary>
	/// What a Reaper's search answers: the event played next (the same numbers as EventList).
	/// </summary>
	public enum TOUCHCHECK
	{
		CHECK			= EventList.FLD_EVENT.FLD_EVENT_check,
		CHECK_WHITE		= EventList.FLD_EVENT.FLD_EVENT_check_white,
		CHECK_BLACK		= EventList.FLD_EVENT.FLD_EVENT_check_black,
		CHECK_SHRINE	= EventList.FLD_EVENT.FLD_EVENT_check_shrine,
		CHECK_10YEN		= EventList.FLD_EVENT.FLD_EVENT_check_10yen,
	}

	/// <summary>
	/// The speech bubbles of the Hachi touch event (EventList.cEventList).
	/// </summary>
	public enum EVENTNO
	{
		EV_035,
		EV_036,
	}

	//-Const------------------------------------------------------------------------------------
	/// <summary>
	/// Where the lines and the choice window stand (event units).
	/// </summary>
	static readonly Vector2 cMessPos = new Vector2(60, 540);
	static readonly Rect cSkipRect = new Rect(840, 0, 120, 60);
	static readonly Rect[] cChoiceRect = new Rect[] { new Rect(240, 250, 480, 60), new Rect(240, 330, 480, 60) };
	const float cFadeTime = 0.3f;

	//-Member-----------------------------------------------------------------------------------
	private static EventManager mEventManager = null;

	public bool mIsTalkCanSkip;
	public KEYWORD_.KEYWORD_L[] choiceTbl = new KEYWORD_.KEYWORD_L[2];
	public int choice;

	private StateFuncs mStateFunc;
	private SPUITouchCheck mTouch;
	private List<string[]> mScript;
	private int mPc;
	private int mWait;
	private bool mIsSkip;
	private TOUCHSTATUS mTouchStatus;
	private int mTouchNext;
	private bool mIsTouchEntered;
	private SpriteText mMess;
	private PackedSprite mWindow;
	private PackedSprite mSkip;
	private SpriteText[] mChoiceText;
	private bool mIsChoiceOpen;

	private static Dictionary<string, List<string[]>> sScripts;

	public static EventManager instance
	{
		get { return mEventManager; }
	}

	void Awake()
	{
		mEventManager = this;
		mIsTalkCanSkip = true;
		mTouch = new SPUITouchCheck();
		mStateFunc = new StateFuncs();
		mStateFunc.Add(new StateFuncs.StateFuncBase("Setup", State_Setup));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Play", State_Play));
		mStateFunc.Add(new StateFuncs.StateFuncBase("End", State_End));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Leave", State_Leave));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Idle", State_Idle));
	}

	void Start()
	{
		mMess = NewText();
		mWindow = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/Event/MessWindow"), EventUtility.FieldToWorldPos(new Vector2(480, 560), -30f), Quaternion.identity);
		mWindow.CalcCamera = CalcCamera.GetCamera;
		mWindow.Hide(true);
		mSkip = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/Event/Skip"), EventUtility.FieldToWorldPos(cSkipRect.center, -30f), Quaternion.identity);
		mSkip.CalcCamera = CalcCamera.GetCamera;
		mSkip.Hide(Global.GetFieldParam().isHideSkipButton);
		mChoiceText = new SpriteText[] { NewText(), NewText() };
		mStateFunc.SetState("Setup");
	}

	void Update()
	{
		mTouch.Update();
		// The skip button ends the talk at once (not during a touch event).
		if (mTouch.IsClick && mIsTalkCanSkip && !Global.GetFieldParam().isHideSkipButton && cSkipRect.Contains(mTouch.getEventTouch()))
		{
			mIsSkip = true;
		}
		mStateFunc.Update();
	}

	private SpriteText NewText()
	{
		GameObject obj = Object.Instantiate(Resources.Load(Global.LanguageType == Global.eLanguageType.EN ? "Prefabs/Event/Mess_E" : "Prefabs/Event/Mess"), Vector3.zero, Quaternion.identity) as GameObject;
		SpriteText text = obj.GetComponent("SpriteText") as SpriteText;
		text.CalcCamera = CalcCamera.GetCamera;
		text.Hide(true);
		return text;
	}

	//-State------------------------------------------------------------------------------------
	private void State_Setup()
	{
		if (!EventCamera.instance.IsSetupEnd() || !EventBustShot.instance.IsSetupEnd())
		{
			return;
		}
		EventCamera.instance.DoStart();
		Global.CameraFade.StartFade(new Color(0f, 0f, 0f, 0f), cFadeTime);
		Jump((EventList.FLD_EVENT)Global.GetFieldParam().EventNum);
	}

	/// <summary>
	/// Runs the script's commands until one waits.
	/// </summary>
	private void State_Play()
	{
		while (mPc < mScript.Count)
		{
			if (!Step(mScript[mPc]))
			{
				return;
			}
			mPc++;
			mWait = 0;
		}
		mStateFunc.SetState("End");
	}

	/// <summary>
	/// The chapter decides after each frame of the end: true while it waits or chains.
	/// </summary>
	private void State_End()
	{
		if (ChapterStub.EventEnd())
		{
			return;
		}
		mStateFunc.SetState("Leave");
	}

	private void State_Leave()
	{
		if (S_EventObjectsLeaveWait())
		{
			return;
		}
		mMess.Hide(true);
		mWindow.Hide(true);
		mStateFunc.SetState("Idle");
		Global.CameraFade.StartFade(new Color(0f, 0f, 0f, 1f), cFadeTime, FadeOutDelegate);
	}

	private void State_Idle()
	{
	}

	private void FadeOutDelegate()
	{
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
		EventBustShot.instance.Term();
		EventCamera.instance.Term();
		if (Global.GetFieldParam().FromDebug)
		{
			Application.LoadLevel("DebugEventLayout");
		}
		else
		{
			ChapterStub.LeaveEvent();
		}
	}

	//-Script-----------------------------------------------------------------------------------
	/// <summary>
	/// Plays event inEvent from its start (the chapter's EventJump, or the first event).
	/// </summary>
	public void Jump(EventList.FLD_EVENT inEvent)
	{
		Global.GetFieldParam().EventNum = (int)inEvent;
		Debug.Log("event " + EventList.cEventListName[(int)inEvent]);
		mScript = GetScript(EventList.cEventListName[(int)inEvent]);
		mPc = 0;
		mWait = 0;
		mIsSkip = false;
		mStateFunc.SetState("Play");
	}

	private static List<string[]> GetScript(string inName)
	{
		if (sScripts == null)
		{
			sScripts = new Dictionary<string, List<string[]>>();
			TextAsset data = Resources.Load("Data/event") as TextAsset;
			foreach (string line in data.text.Split('\n'))
			{
				string[] cols = line.Trim().Split(',');
				if (cols.Length < 2 || cols[0] == "Event")
				{
					continue;
				}
				if (!sScripts.ContainsKey(cols[0]))
				{
					sScripts[cols[0]] = new List<string[]>();
				}
				sScripts[cols[0]].Add(cols);
			}
		}
		List<string[]> script;
		if (sScripts.TryGetValue(inName, out script))
		{
			return script;
		}
		return new List<string[]> { new string[] { inName, "say", inName } };
	}

	private static int Arg(string[] inCmd, int inIdx)
	{
		return int.Parse(inCmd[inIdx + 2]);
	}

	private EventBustShot.Hdl Hdl(string[] inCmd)
	{
		return EventBustShot.instance.GetHdl((EventDef.BUSTSHOT)Arg(inCmd, 0));
	}

	/// <summary>
	/// One command; false while it waits (mWait counts its frames).
	/// </summary>
	private bool Step(string[] inCmd)
	{
		bool isFirst = (mWait++ == 0);
		switch (inCmd[1])
		{
		case "face":		// face speed srcX srcY dstX dstY
			Hdl(inCmd).Create(Arg(inCmd, 0), Arg(inCmd, 1), Arg(inCmd, 2), Arg(inCmd, 3), Arg(inCmd, 4), Arg(inCmd, 5));
			return true;
		case "change":		// face
			Hdl(inCmd).Change((EventDef.BUSTSHOT)Arg(inCmd, 0), 0);
			return true;
		case "move":		// face dstX dstY speed: waits for the stop
			if (isFirst)
			{
				Hdl(inCmd).SetDst(Arg(inCmd, 1), Arg(inCmd, 2), Arg(inCmd, 3));
			}
			return Hdl(inCmd).isStop();
		case "flip":		// face
			Hdl(inCmd).Flip();
			return true;
		case "opposite":	// face frames
			Hdl(inCmd).DispOpposite(Arg(inCmd, 1));
			return true;
		case "vib":			// face
			Hdl(inCmd).SetVib();
			return true;
		case "xfade":		// face newFace: waits for its end
			if (isFirst)
			{
				Hdl(inCmd).StartXFade((EventDef.BUSTSHOT)Arg(inCmd, 1), 0, 0);
			}
			return Hdl(inCmd).isXFadeEnd();
		case "out":			// face: waits until it has left
			if (isFirst)
			{
				Hdl(inCmd).SetOut(true, false);
			}
			return Hdl(inCmd).IsOut();
		case "bg":			// background
			EventBG.instance.Entry(Arg(inCmd, 0), -1);
			return true;
		case "wait":		// frames
			return mIsSkip || mWait > Arg(inCmd, 0);
		case "say":			// line: waits for a tap
			if (isFirst)
			{
				mMess.Text = inCmd[2];
				mMess.transform.position = EventUtility.FieldToWorldPos(cMessPos, -31f);
				mMess.Hide(false);
				mWindow.Hide(false);
				return mIsSkip;
			}
			if (mIsSkip || mTouch.IsClick)
			{
				mMess.Hide(true);
				mWindow.Hide(true);
				return true;
			}
			return false;
		case "touch":		// hati | hati_search | shinigami [TOUCH_TEXT entry]: waits for its result
			return StepTouch(inCmd, isFirst);
		}
		return true;
	}

	private bool StepTouch(string[] inCmd, bool inIsFirst)
	{
		if (inIsFirst)
		{
			mTouchStatus = TOUCHSTATUS.WAIT;
			mTouchNext = -1;
			mIsTouchEntered = false;
		}
		// Entry is asked until the touch event stands (it starts one at its first call).
		if (!mIsTouchEntered)
		{
			switch (inCmd[2])
			{
			case "hati":
				mIsTouchEntered = EventHati.instance.Entry(TOUCHKIND.BRUSH_HATI);
				break;
			case "hati_search":
				mIsTouchEntered = EventHati.instance.Entry(TOUCHKIND.BRUSH_HATI_SERCH);
				break;
			default:
				mIsTouchEntered = EventShinigami.instance.Entry(TOUCHKIND.SINIGAMISAN, (TOUCH_TEXT.TOUCH_TEXTL)Arg(inCmd, 1));
				break;
			}
		}
		if (mTouchStatus == TOUCHSTATUS.WAIT || mTouchStatus == TOUCHSTATUS.CHANGE)
		{
			return false;
		}
		Debug.Log("touch " + mTouchStatus);
		if (mTouchStatus == TOUCHSTATUS.CHECK && mTouchNext >= 0)
		{
			// A search answers with its own event.
			Jump((EventList.FLD_EVENT)mTouchNext);
			return false;
		}
		return true;
	}

	//-Touch events' reports--------------------------------------------------------------------
	public void Seq_Fld_SetTouchStatus(TOUCHSTATUS inStatus)
	{
		mTouchStatus = inStatus;
	}

	public void Seq_Fld_SetTouchNextEVent(EventList.FLD_EVENT inEvent)
	{
		mTouchNext = (int)inEvent;
	}

	/// <summary>
	/// Sends every portrait out; true while one is still leaving.
	/// </summary>
	public bool S_EventObjectsLeaveWait()
	{
		EventBustShot.instance.OutAll();
		return !EventBustShot.instance.IsOutAllEnd();
	}

	public bool isEventSkip()
	{
		return mIsSkip;
	}

	//-Choice-----------------------------------------------------------------------------------
	/// <summary>
	/// A two-way choice (ChapterStub.EventChoice2): the first call opens the window with the
	/// question and the two answers; true while it waits; a tap on an answer sets choice (0 or 1)
	/// and returns inFunc's answer.
	/// </summary>
	public bool Choice2(System.Func<bool> inFunc, KEYWORD_.KEYWORD_L inTitle, KEYWORD_.KEYWORD_L inChoice1, KEYWORD_.KEYWORD_L inChoice2)
	{
		if (!mIsChoiceOpen)
		{
			mIsChoiceOpen = true;
			choiceTbl[0] = inChoice1;
			choiceTbl[1] = inChoice2;
			choice = -1;
			mMess.Text = KEYWORD_.GetMessage((int)inTitle);
			mMess.transform.position = EventUtility.FieldToWorldPos(cMessPos, -31f);
			mMess.Hide(false);
			mWindow.Hide(false);
			for (int i = 0; i < 2; i++)
			{
				mChoiceText[i].Text = KEYWORD_.GetMessage((int)choiceTbl[i]);
				mChoiceText[i].transform.position = EventUtility.FieldToWorldPos(cChoiceRect[i].center, -31f);
				mChoiceText[i].Hide(false);
			}
			return true;
		}
		for (int i = 0; i < 2; i++)
		{
			if (mTouch.IsClick && cChoiceRect[i].Contains(mTouch.getEventTouch()))
			{
				choice = i;
			}
		}
		if (choice < 0)
		{
			return true;
		}
		SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
		Debug.Log("choice " + choiceTbl[choice]);
		mIsChoiceOpen = false;
		mMess.Hide(true);
		mWindow.Hide(true);
		mChoiceText[0].Hide(true);
		mChoiceText[1].Hide(true);
		return inFunc();
	}
}
