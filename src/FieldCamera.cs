/*
 * Keeps an orthographic camera following the player's field position, clamped to a per-map
 * rectangle, and runs it through a named state machine. Awake sets the singleton and registers the
 * states. Start derives the half extents and enters Setup, whose init builds the frame and seeds
 * the position before the state moves straight on to Ready. Callers poll IsSetupEnd and then call
 * DoStart to enter Main, which re-targets and clamps the camera each frame. Term and IsTermEnd run
 * Term on to Idle, and MapChange rebuilds the frame without changing state.
 */
using UnityEngine;

public class FieldCamera : MonoBehaviour
{
    public Camera cameraObject
    {
        get; set;
    }
    /// <summary>
    /// Assigned in Awake, so the instance whose Awake ran last wins.
    /// </summary>
    private static FieldCamera mFieldCamera = null;
    /// <summary>
    /// Holds the allowed range for the camera centre in field coordinates, as SetupFrame leaves it.
    /// State_Main clamps against it and CalcPosInFrameRatio measures against it.
    /// </summary>
    private Rect frame
    {
        get; set;
    }
    public float halfWidth
    {
        get; set;
    }
    public float halfHeight
    {
        get; set;
    }
    private Vector2 mPos = new Vector2(0.0f, 0.0f);
    private StateFuncs mStateFunc;

    public Vector2 GetPos()
    {
        return mPos;
    }

    public static FieldCamera instance
    {
        get
        {
            return mFieldCamera;
        }
    }
    // Unity標準 MonoBehaviourの起動時メソッド
    private void Awake()
    {
        mFieldCamera = this;
        cameraObject = base.gameObject.GetComponent("Camera") as Camera;
        // A value of -1 marks the half sizes as not yet derived; Start overwrites both.
        halfWidth = -1.0f;
        halfHeight = -1.0f;
        cameraObject.orthographicSize = 420.0f;
        cameraObject.transform.position = new Vector3(-200, -630, -1000);
        mStateFunc = new StateFuncs();
        mStateFunc.Add(new StateFuncs.StateFuncBase("Setup", State_Setup, State_Setup_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Ready", State_Ready, null ));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Main", State_Main, State_Main_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Term", State_Term, State_Term_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Idle", State_Idle, null));
    }
    private void Start()
    {
        // Height follows the pixel aspect: with orthographicSize 420 and a 1280x720 pixelRect,
        // halfHeight = 720*420/1280 = 236.25.
        halfWidth = cameraObject.orthographicSize;
        Rect lRect = instance.cameraObject.pixelRect;
        halfHeight = lRect.height * halfWidth / lRect.width;
        // Setup's init calls SetupFrame, which reads Global.GetFieldParam, so the field parameters
        // must exist by the first Start.
        mStateFunc.SetState("Setup");
    }
    private void Update()
    {
        mStateFunc.Update();
    }
    public bool IsSetupEnd()
    {
        // This is true only while in Ready; after DoStart it reads false again.
        return mStateFunc.GetStateName() == "Ready";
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
        return mStateFunc.GetStateName() == "Idle";
    }


    //-----------------------------------------

    private void State_Setup_Init()
    {
        SetupFrame();
        mPos = Global.GetFieldParam().PlayerPos;
    }
    private void State_Setup()
    {
        // Setup lasts a single update, because its init has already done the work.
        mStateFunc.SetState( "Ready" );
    }
    private void State_Ready()
    {
    }
    
    private void State_Main_Init()
    {
    }
    private void State_Main()
    {
        // The target is the player position with +130 added to y, recomputed every frame.
        mPos.x = Global.GetFieldParam().PlayerPos.x;
        mPos.y = Global.GetFieldParam().PlayerPos.y + 130;

        // Each axis is clamped to the frame edges independently. For example, frame x 100 with
        // width 300 and mPos.x 450 gives 400.
        if( frame.Contains( mPos ) == false )
        {
            if (mPos.x < frame.x)
            {
                mPos.x = frame.x;
            }
            else if (mPos.x > frame.x + frame.width)
            {
                mPos.x = frame.x + frame.width;
            }
            if (mPos.y < frame.y)
            {
                mPos.y = frame.y;
            }
            else if (mPos.y > frame.y + frame.height)
            {
                mPos.y = frame.y + frame.height;
            }
        }
        cameraObject.transform.position = FieldManager.FieldToWorldPos(mPos, -100.0f );
    }

    private void State_Term_Init()
    {
    }
    private void State_Term()
    {
        mStateFunc.SetState( "Idle" );
    }
    private void State_Idle()
    {
    }

    /// <summary>
    /// Gives the camera position as a per-axis fraction of the frame, where 0 is the frame's x/y
    /// edge and 1 the far edge.
    /// </summary>
    public Vector2 CalcPosInFrameRatio()
    {
        return new Vector2( ( mPos.x - frame.x ) / frame.width, ( mPos.y - frame.y ) / frame.height );
    }

    public void MapChange()
    {
        // This repeats Setup's init so the camera adapts to the new map while staying in its
        // current state.
        SetupFrame();
        mPos = Global.GetFieldParam().PlayerPos;
    }

    private void SetupFrame()
    {
        Rect lRect = FieldDef.GetCamFrame( (int)FieldMap.IdxToNo( (FieldMap.eIdx) Global.GetFieldParam().FldMap ) );
        float wHalfWidth = instance.cameraObject.orthographicSize;
        Rect wPixelRect = cameraObject.pixelRect;
        float wHalfHeight = wPixelRect.height * wHalfWidth / wPixelRect.width;
        // Each side shrinks by the half extent minus 420 (or 280 for height). With halfWidth 420
        // the margin is 0 and the frame keeps the map rect's x and width.
        float wMarginWidth = wHalfWidth - 420;      // 画面端以下には移動できないため
        float wMarginHeight = wHalfHeight - 280;
        float wWidth = lRect.width - wMarginWidth * 2;
        // A negative result is clamped to 0, pinning that axis to one value. For example, width
        // 200 with margin 150 gives 200-300 = -100, which becomes 0.
        if( wWidth < 0 )
        {
            wWidth = 0;
        }
        float wHeight = lRect.height - wMarginHeight * 2;
        if( wHeight < 0 )
        {
            wHeight = 0;
        }
        frame = new Rect( lRect.x + wMarginWidth, lRect.y + wMarginHeight, wWidth, wHeight );
    }
}
