/*
 * Drives the event camera. Each frame, Update places it so that the world origin sits at the
 * top-left corner of the view, using the world size of one pixel. A state machine moves from Setup
 * to Ready on its own; DoStart enters Main, and Term passes through Term to Idle on the next
 * update, which IsSetupEnd and IsTermEnd poll.
 */
using UnityEngine;

public class EventCamera : MonoBehaviour {
	StateFuncs mStateFunc;

	public Camera cameraObject { get; set; }
	static EventCamera mEventCamera = null;
	public static EventCamera instance {
		get { return mEventCamera; }
	}
	void Awake() {
		mEventCamera = this;
		cameraObject = gameObject.GetComponent("Camera") as Camera;			// ゲームオブジェクト生成時に登録されている
		cameraObject.orthographicSize = 480;	// <---- 固定値
		cameraObject.transform.position = new Vector3(-200, -630, -1000);	// <---- 固定値
		mStateFunc = new StateFuncs();
		mStateFunc.Add(new StateFuncs.StateFuncBase("Setup", State_Setup, State_Setup_Init));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Ready", State_Ready, null));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Main", State_Main, State_Main_Init));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Term", State_Term, State_Term_Init));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Idle", State_Idle, null));
	}
	void Start() {
		mStateFunc.SetState("Setup");
	}
	void Update() {
		mStateFunc.Update();
		Vector3 lPos;
		// The world distance between screen rows 0 and 1 is the world size of one pixel.
		float lDist = Vector3.Distance(cameraObject.ScreenToWorldPoint(new Vector3(0, 1, 0)), cameraObject.ScreenToWorldPoint(new Vector3(0, 0, 0)));
		Rect r = cameraObject.pixelRect;
		lPos.x = lDist * (r.width / 2);
		lPos.y = -lDist * (r.height / 2);
		lPos.z = -100;
		// This replaces the position set in Awake on every frame.
		cameraObject.transform.position = lPos;

	}
	public bool IsSetupEnd() {
		return (mStateFunc.GetStateName() == "Ready");
	}
	public void DoStart() {
		mStateFunc.SetState("Main");
	}
	public void Term() {
		mStateFunc.SetState("Term");
	}
	public bool IsTermEnd() {
		return (mStateFunc.GetStateName() == "Idle");
	}
	void State_Setup_Init() {
	}
	void State_Setup() {
		mStateFunc.SetState("Ready");
	}
	void State_Ready() {
	}
	void State_Main_Init() {
	}
	void State_Main() {
	}	
	void State_Term_Init() {
	}
	void State_Term() {
		mStateFunc.SetState("Idle");
	}
	void State_Idle() {
	}
}
