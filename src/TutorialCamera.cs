/*
 * Sets up the orthographic camera for the tutorial scene and runs a small state machine that other
 * code steps through. Awake stores the instance for the static accessor and registers five states.
 * Start enters Setup, which moves to Ready on its first update. A caller waits for IsSetupEnd,
 * calls DoStart to enter Main, and later calls Term, which moves on to Idle so IsTermEnd turns
 * true.
 */
using UnityEngine;


public class TutorialCamera : MonoBehaviour
{
    private StateFuncs mStateFunc;
    private static TutorialCamera mTutorialCamera = null;
    public Camera cameraObject { get; set; }

    // Use this for initialization
    void Awake()
    {
        mTutorialCamera = this;

        cameraObject = this.gameObject.GetComponent("Camera") as Camera;

        // Swaps the sizes: a global size of 480 gives 512, and any other gives 480.
        cameraObject.orthographicSize = Global.GetVariable.CameraSize != 480.0f ? 480.0f : 512.0f;

        cameraObject.transform.position = new Vector3(0.0f, 0.0f, -1000.0f);

        mStateFunc = new StateFuncs();
        mStateFunc.Add(new StateFuncs.StateFuncBase("Setup", State_Setup, State_Setup_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Ready", State_Ready, null));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Main", State_Main, State_Main_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Term", State_Term, State_Term_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Idle", State_Idle, null));
    }

    void Start()
    {
        mStateFunc.SetState("Setup");
    }

    // Update is called once per frame
    void Update()
    {
        mStateFunc.Update();
    }



    public static TutorialCamera instance
    {
        get
        {
            return mTutorialCamera;
        }
    }

    public Rect CameraDrawRect { get; private set; }


    public bool IsSetupEnd()
    {
        // True only while in Ready; once DoStart moves to Main it is false again.
        return (mStateFunc.GetStateName() == "Ready");
    }

    public void DoStart()
    {
        mStateFunc.SetState("Main");
    }

    public void Term()
    {
        mStateFunc.SetState("Term");
    }

    public bool IsTermEnd()
    {
        // Term passes through Term to Idle on the next update, so this turns true one update after
        // Term is called.
        return (mStateFunc.GetStateName() == "Idle");
    }


    // ************************************************************
    // カメラの初期化中
    void State_Setup_Init()
    {
    }
    void State_Setup()
    {
        mStateFunc.SetState("Ready");
    }

    // カメラの準備完了
    void State_Ready()
    {
    }

    // カメラメイン処理中
    void State_Main_Init()
    {
    }
    void State_Main()
    {
    }


    // カメラ削除処理中
    void State_Term_Init()
    {
    }
    void State_Term()
    {
        mStateFunc.SetState("Idle");
    }

    // なんもしてないよ。
    void State_Idle()
    {
    }

    public Vector2 GetCameraWidthHeight()
    {
        Vector2 camera = Vector2.zero;
        Rect pixelRect = cameraObject.pixelRect;
        // x is always the orthographic size; y scales it by the shorter pixel side over the longer
        // one. Example: a 1136x640 rect with size 480 gives y = 640 * 480 / 1136 ≈ 270.4.
        if (pixelRect.width >= pixelRect.height)
        {
            camera.x = cameraObject.orthographicSize;
            camera.y = (pixelRect.height) * cameraObject.orthographicSize / pixelRect.width;
        }else{
            camera.x = cameraObject.orthographicSize ;
            camera.y = (pixelRect.width) * cameraObject.orthographicSize / pixelRect.height ;
        }

        return camera;
    }



}
