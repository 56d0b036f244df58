/*
 * Debug menu for choosing an event table, an event within it and a map number, then either
 * launching the "Event" scene or returning to "Debug". OnGUI only records a button press in mState
 * while it is NORMAL, and Update acts on it in the next frame, so later presses are ignored. Start
 * begins a black fade whose end callback, FadeOutDelegate_Event, writes the selection into
 * Global.GetFieldParam() and loads the scene. Before either scene load mGUIFont is cleared, which
 * makes OnGUI strip the skin fonts, unload unused assets and draw nothing.
 */
using UnityEngine;

public class DebugEventLayout : MonoBehaviour 
{
	public Font		mGUIFont;

	DebugTouch DebugTouchInfo
	{
		set;
		get;
	}

	enum eState
	{
		NORMAL,
		START,
		FADE_OUT,
		BACK
	}
	eState mState;

	void Awake () 
	{
		DebugTouchInfo = new DebugTouch(320.0f, 1024.0f);
		DebugTouchInfo.GUIMatrixScale = 1.25f;
	}
	
	// Use this for initialization
	void Start () {

		Global.GetFieldParam().IsRelease = false;    // リリース判定

		// 開始イベントを初期化
		Global.GetFieldParam().EventSelCursor = 0;
		mState = eState.NORMAL;
	}
	
	// Update is called once per frame
	void Update () {
		DebugTouchInfo.TouchUpdate();

		// START lasts one frame: switching to FADE_OUT before starting the fade requests it only
		// once, and FADE_OUT has no branch, so nothing more happens here until the fade callback
		// loads the scene.
		if( mState == eState.START )
		{
			mState = eState.FADE_OUT;
			Global.CameraFade.StartFade(new Color(0,0,0,1), 1.0f, FadeOutDelegate_Event);
		}
		else if( mState == eState.BACK )
		{
			mGUIFont = null;
			Application.LoadLevel("Debug");
		}
	}

	// 遷移先イベントのフェードアウトが終わってから遷移
    private void FadeOutDelegate_Event()
    {
		Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.NORMAL;
		Global.GetFieldParam().IsSetEvent = false;
		// Indexes the chosen table and entry; the arrow buttons in OnGUI keep TestEventTbl and
		// TestEvent wrapped within those arrays.
		Global.GetFieldParam().EventNum = EventSel._eventTblData[Global.GetFieldParam().TestEventTbl].pData[Global.GetFieldParam().TestEvent]._event;
        Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate_Event);
		Global.GetFieldParam().isFromField = false;
		Global.GetFieldParam().FromDebug = true;

		// 選んだマップ直接ロード
		Global.GetFieldParam().FldMap = (int)FieldMap.NoToIdx(
			(FieldDef.eNo)Global.GetFieldParam().EventMapNo);

		mGUIFont = null;
		Application.LoadLevel("Event");

    }

	// スタートボタン
	void OnGUI()
	{
		if( mGUIFont == null )
		{
			GUI.skin.button.font = null;
			GUI.skin.label.font = null;
			GUI.skin.toggle.font = null;
			GUI.skin.textArea.font = null;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();

			return;
		}


		{
			float width = Screen.width;
			float height = Screen.height;
			// The layout below is written for a 960x640 screen and scaled to fit; on a 1920x1280
			// screen sc is (2, 2), so Rect(400,380,...) lands at (800,760).
			Vector3		sc = new Vector3(width/960.0f,height/640.0f,1);

			GUI.matrix		= Matrix4x4.TRS(Vector3.zero,Quaternion.identity,sc);
		}

		// ボタンの中が左寄せになるシステムが入ってる
		DebugTouchInfo.GUIMatrixUpdate();

		GUI.skin.button.font = mGUIFont;
		GUI.skin.label.font = mGUIFont;
		
		GUILayout.BeginArea(new Rect(400,380,200,100));
        
		GUILayout.BeginHorizontal("box");
		// ボタン描画関数
		if(GUILayout.Button("Back"))
		{
			if(mState == eState.NORMAL)
			{
				mState = eState.BACK;
			}
		}
		
		GUILayout.Space(20);

		if(GUILayout.Button("Start"))
		{
			if(mState == eState.NORMAL)
			{
				mState = eState.START;
			}
		}
        GUILayout.EndHorizontal();
		GUILayout.EndArea();

		// ラベル #1
		GUILayout.BeginArea(new Rect(10,50,300,100));
        GUILayout.BeginHorizontal("box");		
		if(GUILayout.Button("<"))
		{
			// Wraps around: at table 0, < selects the last table. TestEvent resets to 0 because
			// the new table may have fewer entries.
			Global.GetFieldParam().TestEventTbl--;
			if (Global.GetFieldParam().TestEventTbl < 0 )
			{
				Global.GetFieldParam().TestEventTbl = EventSel._eventTblData.Length - 1;
			}
			Global.GetFieldParam().TestEvent = 0;
		}
		
		GUILayout.Space(20);

		GUILayout.Label(EventSel._eventTblData[Global.GetFieldParam().TestEventTbl].name);

		GUILayout.Space(20);
	
		if(GUILayout.Button(">"))
		{
			Global.GetFieldParam().TestEventTbl++;
			if (Global.GetFieldParam().TestEventTbl >= EventSel._eventTblData.Length )
			{
				Global.GetFieldParam().TestEventTbl = 0;
			}
			Global.GetFieldParam().TestEvent = 0;
		}
        GUILayout.EndHorizontal();
		GUILayout.EndArea();

		// ラベル #2
		GUILayout.BeginArea(new Rect(10,150,300,100));
        GUILayout.BeginHorizontal("box");		
		
		if(GUILayout.Button("<"))
		{
			Global.GetFieldParam().TestEvent--;
			if (Global.GetFieldParam().TestEvent < 0 )
			{
				Global.GetFieldParam().TestEvent = EventSel._eventTblData[Global.GetFieldParam().TestEventTbl].pData.Length - 1;
			}
		}
		
		GUILayout.Space(20);
		
		GUILayout.Label(EventList.cEventListName[EventSel._eventTblData[Global.GetFieldParam().TestEventTbl].pData[Global.GetFieldParam().TestEvent]._event]);

		GUILayout.Space(20);
	
		if(GUILayout.Button(">"))
		{
			Global.GetFieldParam().TestEvent++;
			if (Global.GetFieldParam().TestEvent >= EventSel._eventTblData[Global.GetFieldParam().TestEventTbl].pData.Length )
			{
				Global.GetFieldParam().TestEvent = 0;
			}
		}
        GUILayout.EndHorizontal();
		GUILayout.EndArea();

		// ラベル #3
		GUILayout.BeginArea(new Rect(10,250,300,100));
        GUILayout.BeginHorizontal("box");		
		if(GUILayout.Button("<"))
		{
			Global.GetFieldParam().EventMapNo--;
			if (Global.GetFieldParam().EventMapNo < 0 )
			{
				// EventMapNo cycles through 0..41: < at 0 gives 41, and > at 41 gives 0.
				Global.GetFieldParam().EventMapNo = 41;
			}
		}
		
		GUILayout.Space(20);
		
		GUILayout.Label(FieldDef.GetNumber(Global.GetFieldParam().EventMapNo));

		GUILayout.Space(20);
		
		
		if(GUILayout.Button(">"))
		{
			Global.GetFieldParam().EventMapNo++;
			if (Global.GetFieldParam().EventMapNo >= 42 )
			{
				Global.GetFieldParam().EventMapNo = 0;
			}
		}
        GUILayout.EndHorizontal();
		GUILayout.EndArea();


		GUILayout.BeginArea(new Rect(400,80,300,300));
 		// GUI.Toggle takes absolute Rects rather than layout slots; its return value is written
 		// back every frame, so the flags live in the field params.
 		Global.GetFieldParam().isEnableDebugButton = GUI.Toggle (new Rect (0,0,200, 30), Global.GetFieldParam().isEnableDebugButton, "Show Debug Info");
		Global.GetFieldParam().isHideSkipButton = GUI.Toggle (new Rect (0,50,200, 30), Global.GetFieldParam().isHideSkipButton, "Hide Skip Button");
		GUILayout.EndArea();

	}

}
