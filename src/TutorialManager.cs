/*
 * Shows a sequence of full-screen tutorial pictures and steps through them when the player taps an
 * OK/NEXT icon, then leaves for the battle or the top menu. Start builds the icon and a state
 * machine that waits in SetUpCheck until TutorialCamera reports Ready. It then picks the pictures
 * and loops through Draw, a fade-in, TouchCheck and a fade-out for each one. mGraphicNumber is the
 * first picture number and mCurrentIndex counts from zero up to mMaxIndex; getGraphAdress turns
 * their sum into a resource path. The static IsHelpTutorial flag chooses help mode, which shows
 * all scenes from the first, or battle mode, which shows one battle's scene.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	
	/// <summary>
	/// Base for a tappable screen icon: it loads a PackedSprite from a resource path, places it,
	/// and tests touches against its box.
	/// </summary>
	public abstract class TutorialCommand
    {
        protected PackedSprite mCommandSprite;
        protected string mAdress;
		protected Vector2 mScreenPosition;
        protected StateFuncs mStateFunc;

        private float mIconWidth;
        private float mIconHeight;
        private float mIdleSize;
		
		
		public TutorialCommand(string inAdress , float inXPos, float inYPos , float inWidth , float inHeight , float inIdleSize)
        {
            mAdress = inAdress;
            // Moves the origin from the top-left of a 960x640 layout to its centre; the icon at
            // (842, 570) becomes (362, 250).
            mScreenPosition = new Vector2(inXPos - 480 , inYPos - 320);
            mIconWidth = inWidth;
            mIconHeight = inHeight;
            mIdleSize = inIdleSize;
            mStateFunc = new StateFuncs();
            


            mCommandSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource(mAdress), Vector3.zero, Quaternion.identity) as PackedSprite;
            mCommandSprite.CalcCamera = CalcCamera.GetCamera;
            
			// y is negated because layout y grows downward while world y grows upward; z is fixed
			// at -170.
			mCommandSprite.transform.position = new Vector3(CalcCamera.PixelSizeToWorldSize(mScreenPosition.x), CalcCamera.PixelSizeToWorldSize(-mScreenPosition.y), -170);
        }

        public abstract bool Update();
		
		/// <summary>
		/// Converts a screen pixel position into the same centred layout and checks it against the
		/// icon box, widened by mIdleSize on every side.
		/// </summary>
		public bool isIconPosition(Vector2 worldPosition)
    	{
			float mCameraWidth = 960f;
        	float mCameraHeight = 640f;
			
			// When the global camera size is 480, the layout is taken as 1024x768 instead of
			// 960x640.
			if (Global.GetVariable.CameraSize == 480f)
        	{
            	mCameraWidth = 1024f;
            	mCameraHeight = 768f;
        	}
			
			Vector2 temp = worldPosition;
			Vector2 touchPosition = new Vector2((temp.x / Screen.width) * mCameraWidth, (temp.y / Screen.height) * mCameraHeight);
			
			// Screen y grows upward, so it is flipped before centring. Example: on a 1920x1280
			// screen, (1700, 130) scales to (850, 65), flips to (850, 575) and centres to (370,
			// 255), inside the default icon's box of 357 to 461 in x and 245 to 319 in y.
			touchPosition = new Vector2(touchPosition.x, mCameraHeight - touchPosition.y);
			touchPosition = new Vector2(touchPosition.x - mCameraWidth / 2f, touchPosition.y - mCameraHeight / 2f);
			
        	if (touchPosition.x > mScreenPosition.x - mIdleSize && (mScreenPosition.x + mIconWidth + mIdleSize) > touchPosition.x)
        	{
            	if (touchPosition.y > mScreenPosition.y - mIdleSize && (mScreenPosition.y + mIconHeight + mIdleSize) > touchPosition.y)
            	{
                	return true;
            	}
        	}
        	return false;
    	}
		
		public void Destroy()
    	{
        	// The null check makes a second call do nothing.
        	if (mCommandSprite != null)
        	{
            	mCommandSprite.Delete();
            	UnityEngine.Object.Destroy(mCommandSprite.gameObject);
            	mCommandSprite = null;
        	}
    	}


	}

    /// <summary>
    /// The OK/NEXT button at layout (842, 570), which starts hidden. Frames 0 and 1 are NEXT off
    /// and on, 2 and 3 are OK off and on, and mIsOK picks the pair.
    /// </summary>
    public class Icon : TutorialCommand
    {
        const float cIconWidth = 94;
        const float cIconHeight = 64;
        const float cIdleSize = 5;
        const string cCommandSpriteAdress = "Prefabs/UI/UI_Tutrial/UI_Tutrial";
		const float cTIme = 0.5f;

        const int cOKOff = 2;
        const int cOKOn = 3;
        const int cNEXTOff = 0;
        const int cNEXTOn = 1;

        bool mIsOK;
		
		public Icon(bool firstIsOk)
        : base(cCommandSpriteAdress, 842, 570, cIconWidth , cIconHeight, cIdleSize)
        {
            mCommandSprite.Hide(true);
            mStateFunc.Add(new StateFuncs.StateFuncBase("Show", Func_Show, Func_Show_Init));
            mStateFunc.Add(new StateFuncs.StateFuncBase("Hide", Func_Hide, Func_Hide_Init));
            mStateFunc.Add(new StateFuncs.StateFuncBase("Wait", Func_Wait, null));
			
            mStateFunc.SetState("Hide");
		}
		
		public void Show()
        {
            mStateFunc.SetState("Show");
        }
		
		void Func_Hide_Init()
        {
            mCommandSprite.Hide(true);
        }

        void Func_Hide()
        {
		}
		
		void Func_Wait()
        {
		}
		
		/// <summary>
		/// Shows the off frame of the chosen kind and goes back to Hide, so the icon stays hidden
		/// until Show is called again.
		/// </summary>
		public void SetAnimType(bool isOK)
        {
            if (isOK)
			{
            	mCommandSprite.PlayAnim(cOKOff);
			}else{
				mCommandSprite.PlayAnim(cNEXTOff);
			}
            mIsOK = isOK;
			mStateFunc.SetState("Hide");
        }

        /// <summary>
        /// Only swaps between the on and off frames of the kind set by SetAnimType.
        /// </summary>
        public void SwitchOn(bool isOnSwitch)
        {
            if (isOnSwitch)
            {
				if (mIsOK)
				{
                	mCommandSprite.PlayAnim(cOKOn);
				}else{
					mCommandSprite.PlayAnim(cNEXTOn);
				}	
            }
            else
            {
				if (mIsOK)
                {
                    mCommandSprite.PlayAnim(cOKOff);
                }
                else
                {
                    mCommandSprite.PlayAnim(cNEXTOff);
                }
            }
        }
		
		
		
		void Func_Show_Init()
        {
			
            mCommandSprite.Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            mCommandSprite.Hide(false);
        }

        void Func_Show()
        {
			
			
		}


		/// <summary>
		/// Always returns true; TutorialManager.Update calls it every frame.
		/// </summary>
		public override bool Update()
        {
            mStateFunc.Update();
            return true;
        }
		

	
	}
	
	/// <summary>
	/// Single-bit values, so several can share one int and be tested with isFlag.
	/// </summary>
	public enum TutorialFlug {
	    None                        = 0,
	    Tutorial_0                  = 1,
        Tutorial_1                  = 2,
        Tutorial_2                  = 4,
        Tutorial_3                  = 8,
        Tutorial_4                  = 16 ,
        Tutorial_5                  = 32,
        Tutorial_6                  = 64,
        Tutorial_7                  = 128,
        Tutorial_8                  = 256,
        Tutorial_9                  = 512,
        Tutorial_10                 = 1024,
        Tutorial_11                 = 2048 , 
    }
	
	
	
	private bool checkMode;
	
	
	
	
	/// <summary>
	/// Example: data 6 with Tutorial_1 (2) gives 6 &amp; 2 = 2 &gt; 0, so true; with Tutorial_0 (1)
	/// it gives 0, so false.
	/// </summary>
	public bool isFlag(int inFlagData, TutorialFlug inFlag)
    {
        return ( inFlagData & (int)inFlag ) > 0;
    }

    
    private static TutorialManager mInstance = null ;
	public static TutorialManager getInstance()
	{
		return mInstance;
	}
	
	private TutorialCamera tutoCamera;

	// Use this for initialization
	void Start ()
	{
		TestTextrue = null;
		mInstance = this;
		mTime = 0;
		
		tutoCamera = TutorialCamera.instance;
        // Help mode keeps this ID; battle mode replaces it in Func_SetUpCheck.
        mTutID = BattleParam.eBattleID.B1_SPB_01;
        mIcon = new Icon(true);

        mStateFunc = new StateFuncs();
        mStateFunc.Add(new StateFuncs.StateFuncBase("Fade" , Func_Fade, null));
        mStateFunc.Add(new StateFuncs.StateFuncBase("SetUpCheck" , Func_SetUpCheck, Func_SetUpCheck_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Draw", Func_Draw, Func_Draw_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Wait", Func_Wait, Func_Wait_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("TouchCheck", Func_TouchCheck ,Func_TouchCheck_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("End", Func_End , Func_End_Init));
		// Starts in SetUpCheck; every other state is entered from the state functions and fade
		// callbacks below.
		mStateFunc.SetState("SetUpCheck");
	}
	
	void Func_Fade()
    {
    }

    void Func_SetUpCheck_Init()
    {
        // Battle mode keeps the current fade colour but makes it opaque; help mode covers the
        // screen with opaque black. Func_Draw later fades this cover out.
        if ( !mIsHelpTutorial) 
        {
            mPreviousColor = Global.CameraFade.CurrentColor;
            mPreviousColor.a = 1.0f;
            Global.CameraFade.SetScreenOverlayColor(mPreviousColor);
        }
        else
        {
            Global.CameraFade.SetScreenOverlayColor(new Color(0.0f,0.0f,0.0f,1.0f));
        }
    }

    void Func_SetUpCheck()
    {
        // Waits until the camera is Ready; DoStart then moves it to Main, so this branch runs only
        // once.
        if ( tutoCamera.IsSetupEnd() )
        {
            tutoCamera.DoStart();
            if ( !IsHelpTutorial )
            {
                mTutID = BattleParam.GetBattleParam.ID;
                BattleParam param = BattleParam.GetBattleParam;
                // The listed battles start their music here and set NOREPLAY_BGM. Five of them
                // also choose enemy set 0 and set NOSTOP_BGM; B1_SPB_03 also chooses enemy set 0
                // but does not set NOSTOP_BGM.
                switch( mTutID )
                {
                    case BattleParam.eBattleID.E1_SPB_03:
                        SoundManager.PlayBGM(SoundManager.eBGMLabel.Bz02);
                        BattleParam.SetBattleFlag(BattleParam.eBattleFlag.NOREPLAY_BGM);
                        break;

                    case BattleParam.eBattleID.E1_SPB_05:
                        SoundManager.PlayBGM(SoundManager.eBGMLabel.Bz01);
                        BattleParam.SetBattleFlag(BattleParam.eBattleFlag.NOREPLAY_BGM);
                        break;

                    case BattleParam.eBattleID.E3_SPB_01:
                    case BattleParam.eBattleID.TUTORIAL_06:
                    case BattleParam.eBattleID.TUTORIAL_07:
                    case BattleParam.eBattleID.TUTORIAL_08:
                    case BattleParam.eBattleID.R1_SPB_03:
                        param.CurrentEnemySetID = param.EnemySet[0];

                        BattleBGM.SetBattleBGM();
                        BattleParam.SetBattleFlag(BattleParam.eBattleFlag.NOSTOP_BGM);
                        BattleParam.SetBattleFlag(BattleParam.eBattleFlag.NOREPLAY_BGM);
                        break;

                    case BattleParam.eBattleID.B1_SPB_03:
                        param.CurrentEnemySetID = param.EnemySet[0];

                        BattleBGM.SetBattleBGM();
                        BattleParam.SetBattleFlag(BattleParam.eBattleFlag.NOREPLAY_BGM);
                        break;
                }
            }

            setInitNumber();
            mStateFunc.SetState("Draw");
        }
    }
	
	
	void Func_Draw_Init(){

        // The last picture shows the OK icon and every earlier one shows NEXT. Example: with
        // mMaxIndex 2, index 0 shows NEXT and index 1 shows OK.
        if ( mCurrentIndex == mMaxIndex - 1 )
        {
            mIcon.SetAnimType(true);
        }
        else
        {
            mIcon.SetAnimType(false);
        }
		
        Draw();
	}


    void Func_Draw()
    {

        // isCompleteDraw returns true, so this runs on the first update after Draw. The empty Fade
        // state then holds until the fade callback moves to TouchCheck.
        if(isCompleteDraw())
        {
            mStateFunc.SetState("Fade");
            mIcon.Show();
            if ( mIsHelpTutorial )
            {
                Global.CameraFade.StartFade(new Color(0.0f,0.0f,0.0f,0.0f) , 0.5f , FadeEndDraw);
            }
            else
            {
                // Fades the saved colour to transparent, removing the cover set in SetUpCheck.
                mPreviousColor.a = 0.0f;
                Global.CameraFade.StartFade(mPreviousColor , 0.5f , FadeEndDraw);
                mPreviousColor = new Color(0.0f,0.0f,0.0f,0.0f);
            }
        }
    }
	void FadeEndDraw()
    {
        // The callback removes itself so it fires for this fade only.
        Global.CameraFade.RemoveFadeEndFunction(FadeEndDraw);
        mStateFunc.SetState("TouchCheck");
    }
	
	void Func_Wait_Init()
    {
        mTime = 0;
    }


    /// <summary>
    /// Moves to TouchCheck after more than one second in Wait.
    /// </summary>
    void Func_Wait()
    {
        mTime += Time.deltaTime;
        if (mTime > 1)
        {
            mStateFunc.SetState("TouchCheck");
        }
    }

    void Func_TouchCheck_Init()
    {
    }

    void Func_TouchCheck()
    {
        if (Input.touchCount > 0)
        {
            // Uses the newest touch; with no touches, a held left mouse button counts instead.
            Touch touch = Input.GetTouch(Input.touchCount - 1);
            mTouchPosition = touch.position;
        }else if(Input.GetMouseButton(0)){
			mTouchPosition = Input.mousePosition;
		}else{
            // Releasing everything clears isTouched. Until then, the early return below stops a
            // held touch from advancing more than once.
            isTouched = false;
            return;
        }

        if (isTouched)
        {
            return;
        }

        isTouched = true;
        // A tap outside the icon still sets isTouched, so the player must lift and tap again.
        if (mIcon.isIconPosition(mTouchPosition))
        {
            mIcon.SwitchOn(true);
            mCurrentIndex++;

            // Pictures remain: fade to black over 0.2 s, then FadeEndReturn redraws with the next
            // index.
            if (mCurrentIndex < mMaxIndex)
            {
                mStateFunc.SetState("Fade");
                SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                Global.CameraFade.SetScreenOverlayColor(new Color(0.0f,0.0f,0.0f,0.0f));
                Global.CameraFade.StartFade(new Color(0.0f,0.0f,0.0f,1.0f) , 0.2f , FadeEndReturn);
            }
            else
            {
                mStateFunc.SetState("Fade");
                // Last picture: help mode fades to black and battle mode fades to white, over 0.8
                // s, before End.
                if ( mIsHelpTutorial )
                    SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_windowclose );
                else
                    SoundManager.PlaySE( SoundManager.eSELabel.SE_battle_in );
                if ( IsHelpTutorial )
                {
                    Global.CameraFade.SetScreenOverlayColor( new Color(0.0f , 0.0f , 0.0f ,0.0f) );
                    Global.CameraFade.StartFade( new Color(0.0f , 0.0f , 0.0f , 1.0f) , 0.8f , FadeEndFunction );
                }
                else
                {
                    Global.CameraFade.SetScreenOverlayColor( new Color(1.0f , 1.0f , 1.0f ,0.0f) );
                    Global.CameraFade.StartFade( new Color(1.0f , 1.0f , 1.0f , 1.0f) , 0.8f , FadeEndFunction );
                }
            }
        }
        
    }

    void FadeEndReturn(){
        Global.CameraFade.RemoveFadeEndFunction(FadeEndReturn);
        mStateFunc.SetState("Draw");
    }

    void FadeEndFunction()
    {
        Global.CameraFade.RemoveFadeEndFunction(FadeEndFunction);
        mStateFunc.SetState("End");
    }

    void Func_End_Init()
    {
        // Drops the last picture and the icon before unloading assets and changing scene.
        TestTextrue.Destroy();
        mIcon.Destroy();

		Resources.UnloadUnusedAssets();
		
        if ( !IsHelpTutorial )
        {
            Application.LoadLevel("Battle");
        }
        else
        {
            // Clears the static flag so the next tutorial runs in battle mode unless it is set
            // again.
            IsHelpTutorial = false;
            Application.LoadLevel("UI_Top");
        }
    }

    void Func_End()
    {

    }


    void Update()
    {
        mStateFunc.Update();
        // The icon's own state machine updates every frame, after the manager's.
        mIcon.Update();
    }
	
	
	/// <summary>
	/// Pictures per tutorial scene, with index 0 for scene 1: scene 1 has 3, scene 10 has 2 and the
	/// rest have 1, for 15 in all.
	/// </summary>
	int[] sceneGraphicsNum = new int[] {3, 1, 1, 1, 1 ,1 ,1, 1, 1, 2, 1, 1};
	int mGraphicNumber;
	
	void Draw(){
		
        // Replaces the previous picture, so only one SPBTexture exists at a time.
        if (TestTextrue != null)
        {
            TestTextrue.Destroy();
            TestTextrue = null;
        }


        string address = getGraphAdress();
        TestTextrue = new SPBTexture("TutorialTex" , address , Vector2.zero , 50.0f , SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        TestTextrue.Hide(false);
        TestTextrue.getSprite().transform.position = new Vector3( 0.0f, 0.0f, -150.0f);

    }

    void setInitNumber()
    {
        if ( !IsHelpTutorial )
        {
            setBattleGraphicNum();
        }
        else
        {
            setHelpGraphicNum();
        }
    }

    void setHelpGraphicNum()
    {
        mGraphicNumber = 1;
        mTutorialCount = PlayerParam.GetPlayerParam.TutorialCount;

        // Counts outside 1 to 12 fall back to 1.
        if ( mTutorialCount < 1 || mTutorialCount >= 13 ) mTutorialCount = 1;

        // Counts 7 to 9 become 9 when chapter flags 53, 54 and 55 are all on, and 6 otherwise.
        if ( mTutorialCount >= 7 && mTutorialCount <= 9 )
        {
            if ( ChapterStub.isFlagON(53) && ChapterStub.isFlagON(54) && ChapterStub.isFlagON(55) )
            {
                mTutorialCount = 9;
            }
            else
            {
                mTutorialCount = 6;
            }
        }

        int graphUseNum = 0;

        // Help mode shows every picture from scene 1 through scene mTutorialCount. Example: a
        // count of 6 gives 3+1+1+1+1+1 = 8 pictures, starting at number 1.
        for( int scene = 0 ; scene < mTutorialCount ; scene ++)
        {
            graphUseNum += sceneGraphicsNum[scene];
        }

        mMaxIndex = graphUseNum;
    }

    void setBattleGraphicNum()
    {
        // A battle without pictures of its own shows the first scene.
        mGraphicNumber = Mathf.Max(getBattleGraphicNum(mTutID), 1);

        // Stored on the player, where setHelpGraphicNum later reads it as the last scene to show.
        PlayerParam.GetPlayerParam.TutorialCount = (ushort)mGraphicNumber;
        int graphUseNum = 0;

        // Sums the pictures of earlier scenes to get this scene's first picture number. Example:
        // E3_SPB_01 is scene 10; scenes 1 to 9 hold 11 pictures, so mGraphicNumber becomes 12 and
        // mMaxIndex 2.
        for( int scene = 0 ; scene < mGraphicNumber - 1 ; scene ++)
        {
            graphUseNum += sceneGraphicsNum[scene];
        }

        mMaxIndex = sceneGraphicsNum[mGraphicNumber - 1];
        mGraphicNumber = graphUseNum + 1;
        mCurrentIndex = 0;
    }

    /// <summary>
    /// The tutorial scene (1 to 12) shown before the battle inID; 0 for a battle that has none.
    /// </summary>
    public static int getBattleGraphicNum(BattleParam.eBattleID mTutID)
    {
        int mGraphicNumber = 0;
        switch (mTutID)
        {
        case BattleParam.eBattleID.E1_SPB_01:
            mGraphicNumber = 1;
            break;
        case BattleParam.eBattleID.E1_SPB_02:
            mGraphicNumber = 2;
            break;
        case BattleParam.eBattleID.TUTORIAL_02:
            mGraphicNumber = 3;
            break;
        case BattleParam.eBattleID.E1_SPB_03:
            mGraphicNumber = 4;
            break;
        case BattleParam.eBattleID.E1_SPB_04:
            mGraphicNumber = 5;
            break;
        case BattleParam.eBattleID.E1_SPB_05:
            mGraphicNumber = 6;
            break;
        case BattleParam.eBattleID.TUTORIAL_06:
            mGraphicNumber = 7;
            break;
        case BattleParam.eBattleID.TUTORIAL_07:
            mGraphicNumber = 8;
            break;
        case BattleParam.eBattleID.TUTORIAL_08:
            mGraphicNumber = 9;
            break;
        case BattleParam.eBattleID.E3_SPB_01:
            mGraphicNumber = 10;
            break;
        case BattleParam.eBattleID.R1_SPB_03:
            mGraphicNumber = 11;
            break;
        case BattleParam.eBattleID.B1_SPB_03:
            mGraphicNumber = 12;
            break;
        default:
            mGraphicNumber = 0;
            break;
        }
        return mGraphicNumber;
    }

    string getGraphAdress()
    {
		
		string subject_name;
		if(Global.LanguageType == Global.eLanguageType.JA){
			subject_name = "Textures/BG/tutBG_000";
		}else{
			subject_name = "Textures/BG/N_tutBG_000";
		}

        // The picture number is the first number plus the index. Numbers from 8 upward are shifted
        // by one, so no path uses 8.
        int nextIndex = mGraphicNumber + mCurrentIndex ;
        if ( nextIndex >= 8 ) nextIndex += 1;

        string returnString;
        // Numbers 10 and above are appended as they are, and lower ones get a leading 0. Example:
        // 12 shifts to 13 and the path ends in "13"; 4 ends in "04".
        if ( nextIndex-9 > 0 )
        {
            returnString = subject_name + nextIndex ;
        }
        else
        {
            returnString = subject_name + "0" + nextIndex ;
        }

		return returnString;
	}
	
	
	
	bool isCompleteDraw(){
        return true;
		
	}
	
	
	
	/// <summary>
	/// Static, so its value is kept across scene loads and across TutorialManager instances.
	/// </summary>
	public static bool IsHelpTutorial
	{
		get{ return mIsHelpTutorial; }
        set { mIsHelpTutorial = value; }
	}
	
	Vector2 mTouchPosition;

	SPBTexture TestTextrue;
	static bool mIsHelpTutorial;
	int mTutorialCount;
	/// <summary>
	/// Zero-based index of the picture on screen; only setBattleGraphicNum resets it.
	/// </summary>
	int mCurrentIndex;
	/// <summary>
	/// Number of pictures in this run; TouchCheck ends the tutorial once mCurrentIndex reaches it.
	/// </summary>
	int mMaxIndex;

	float mTime;

    Color mPreviousColor;
	
	bool isTouched;

    PackedSprite TestSprite;

    BattleParam.eBattleID mTutID;
    Icon mIcon;
    StateFuncs mStateFunc;
	
}
