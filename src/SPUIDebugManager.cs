/*
 * Shows an OnGUI debug menu whose buttons start EventHati or EventShinigami directly in debug
 * mode. StartSPUI saves and clears the HATITOUCH_TOOL_STROKE flag, turns on both events' debug
 * modes and hides the menu. EventHati's ExitFadeOut calls ReturnDebugMode in debug mode, which
 * puts the saved flag back, turns the debug modes off and shows the menu again.
 */
using UnityEngine;


public class SPUIDebugManager : MonoBehaviour {
	public enum eSPUIType{
		See,
		Brush
	}
	
	private Font mDebugFont;

	private static SPUIDebugManager mSPUIDebugManager = null;
	public static SPUIDebugManager instance{ get { return mSPUIDebugManager; } }

	private DebugTouch DebugTouchInfo { get; set; }


	private bool mNowSPUI;

	private eSPUIType type;

	private bool isHatiTouchStroke;
	void Awake () {
		mSPUIDebugManager = this;
		// DebugTouch is created once here with its scale set; nothing else in this class reads it.
		DebugTouchInfo = new DebugTouch(320, 1024);
		DebugTouchInfo.GUIMatrixScale = 1.25f;
	}
	
	
	
	void Start () {
		mNowSPUI = false;
	}
	public void StartSPUI(){ 
		// The flag value is saved before the flag is cleared, so ReturnDebugMode can put it back
		// to what it was.
		isHatiTouchStroke = Global.GetFieldParam().GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATITOUCH_TOOL_STROKE);
		Global.GetFieldParam().ResetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATITOUCH_TOOL_STROKE);
		EventHati.instance.IsDebugMode = true;
		EventShinigami.instance.IsDebugMode = true;
		mNowSPUI = true;
	}
	public void ReturnDebugMode(){
		if(isHatiTouchStroke){ Global.GetFieldParam().SetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATITOUCH_TOOL_STROKE); }
		else { Global.GetFieldParam().ResetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATITOUCH_TOOL_STROKE);}
		EventHati.instance.IsDebugMode = false;
		EventShinigami.instance.IsDebugMode = false;
		mNowSPUI = false;
	}

	void OnGUI(){
		// The menu is drawn only while no event is running, so its buttons cannot start a second
		// event.
		if ( !mNowSPUI) {
			bool isHachiko = false;
			bool isHachiko1 = false;
			bool isBack = false;

			bool isSinigami3 = false;
			bool isSinigami4 = false;
			bool isSinigami5 = false;
			bool isSinigami6 = false;

			bool isSinigami_Makoto = false;

			GUI.Label(new Rect(50, 10, 350, 50), "SpecialUICheck");
			// GUI.Button returns true only in the OnGUI pass that handles the click, so each block
			// below fires once per click.
			isHachiko = GUI.Button(new Rect(50, 50, 350, 35), "Hachiko(see)");
			isHachiko1 = GUI.Button(new Rect(50, 90, 350, 35), "Hachiko(let's polish!)");


			isSinigami3 = GUI.Button(new Rect(50, 130, 350, 35), "Reaper1(man)");
			isSinigami4 = GUI.Button(new Rect(50, 170, 350, 35), "Reaper2(school girl 1)");
			isSinigami5 = GUI.Button(new Rect(50, 210, 350, 35), "Reaper3(school girl 2)");
			isSinigami6 = GUI.Button(new Rect(50, 250, 350, 35), "Reaper4(school girl 3)");

			isBack = GUI.Button(new Rect(50, 330, 350, 35), "Back");
			isSinigami_Makoto = GUI.Button(new Rect(50, 290, 350, 35), "Reaper5(makoto)");

			if (isHachiko) {
				StartSPUI();
				EventHati.instance.Entry(EventManager.TOUCHKIND.BRUSH_HATI);
			}
			if (isHachiko1) {
				StartSPUI();
				// StartSPUI has just cleared the stroke flag, so setting it again here makes
				// EventHati build its stroke layout with the BRUSH command and cursor.
				Global.GetFieldParam().SetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATITOUCH_TOOL_STROKE);
				EventHati.instance.Entry(EventManager.TOUCHKIND.BRUSH_HATI_SERCH);
			}
			if (isSinigami3) {
				StartSPUI();
				EventShinigami.instance.IsDebugMode = true;
				EventShinigami.instance.Entry(EventManager.TOUCHKIND.SINIGAMISAN, TOUCH_TEXT.TOUCH_TEXTL.d01_q01_question);
			}
			if (isSinigami4) {
				StartSPUI();
				EventShinigami.instance.Entry(EventManager.TOUCHKIND.SINIGAMISAN, TOUCH_TEXT.TOUCH_TEXTL.d02_q01_question);
			}
			if (isSinigami5) {
				StartSPUI();
				EventShinigami.instance.Entry(EventManager.TOUCHKIND.SINIGAMISAN, TOUCH_TEXT.TOUCH_TEXTL.d02_q02_question);
			}
			if (isSinigami6) {
				StartSPUI();
				EventShinigami.instance.Entry(EventManager.TOUCHKIND.SINIGAMISAN, TOUCH_TEXT.TOUCH_TEXTL.d02_q03_question);
			}
			if (isSinigami_Makoto) {
				StartSPUI();
				EventShinigami.instance.Entry(EventManager.TOUCHKIND.SINIGAMISAN, TOUCH_TEXT.TOUCH_TEXTL.d03_q01_question);
			}
			if (isBack) {
				// Loads the scene named "Debug" through Unity's Application.LoadLevel.
				Application.LoadLevel("Debug");
			}
		}
	}
}
