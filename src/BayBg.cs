/*
 * Loads the background sprites and a 50×50 panel grid for one of ten numbered maps, and runs the
 * match loop of the badge game in single or networked play. Awake fixes the screen scale factors
 * and panel size, and Start picks the map, builds the game buffer and starts a fade-in. Update
 * then drives a small state machine: it waits for the fade, syncs touch keys every third frame
 * when networked, runs the scene's GameMain, moves the floor to follow the scene's floor position,
 * and tears everything down and fades out once the scene reports a change. The static getters read
 * the current map's stage header, obstacle and warp tables by the shared static mapnumber, which
 * setfloor sets.
 */
using UnityEngine;
using System;
using CommRaw;

public class BayBg : MonoBehaviour
{
	/// <summary>
	/// Each member's value is the index of that field in a map's STAGEDATA array. pad1 and pad2
	/// fill indices 6 and 7, so entry point k has its x at 8 + 2k and its y at 9 + 2k.
	/// </summary>
	private enum StageHeader {
		type = 0,
		palette,
		width,
		height,
		obstacle_num,
		warp_num,
		pad1,
		pad2,
		entry_pos_0_x,
		entry_pos_0_y,
		entry_pos_1_x,
		entry_pos_1_y,
		entry_pos_2_x,
		entry_pos_2_y,
		entry_pos_3_x,
		entry_pos_3_y,
		
	};
	
	/// <summary>
	/// Set to the live component in Awake and handed out by instance; it stays null until some
	/// BayBg has woken.
	/// </summary>
	private static BayBg mBayBg = null;
    /// <summary>
    /// Static, so every static getter below reads whichever map setfloor chose last; Awake resets
    /// it to 0.
    /// </summary>
    public static int mapnumber { get; set; }
    public float posx { get; set; }
    public float posy { get; set; }

    public static BayBg instance
    {
		get
        {
            return mBayBg;
        }
    }

    /// <summary>
    /// Assigned in Awake from the object named "DebugCamera". Awake must run before
    /// GetCameraWidthHeightHalf is called.
    /// </summary>
    private static Camera CameraObject { get; set; }

    /// <summary>
    /// Works out half the view size from the screen pixel height and the orthographic size only.
    /// The width term cancels, so x is always 1.5 times y. For example, with a height of 640 and an
    /// orthographicSize of 390, y = 320 × 320 / 390 ≈ 262.6 and x ≈ 393.8.
    /// </summary>
    public static Vector2 GetCameraWidthHeightHalf()
    {
        Vector2 hw = Vector2.zero;

        Rect rect = CameraObject.pixelRect;
        hw.x = ((rect.width / 2) * ((rect.height / 2) / CameraObject.orthographicSize)) * ((1.5f) / (rect.width / rect.height)); // orthographicSizeは1.5が640画素。
        hw.y = ((rect.height / 2) * ((rect.height / 2) / CameraObject.orthographicSize));

        return hw;
    }

    /// <summary>
    /// mState is never given a start value, so it begins at FADEIN, the first member.
    /// </summary>
    private enum GameState
    {
        FADEIN,
        STAGESELECT,
        INGAME,
        EXIT,
        DELAY,
        STATE_MAX,
    }

    private bool debugflag;

    public static bool isDeugMode()
    {
        return false;
    }

	/// <summary>
	/// Sets mapnumber, then instantiates up to four background layers and copies the map's panel
	/// attributes and scroll values into the static grids. The four path tables are parallel and
	/// indexed by map number; an empty entry means that layer is absent for that map. Only numbers
	/// 0 to 8 pass the range check, and any other number changes mapnumber but leaves the sprites
	/// and grids untouched. Each call makes new sprite instances. The sprites are destroyed in
	/// Update when the scene ends.
	/// </summary>
	public void setfloor(int number)
    {
        mapnumber = number;

		string[] bgtable = {
			"Prefabs/Bay/BG_01",
			"Prefabs/Bay/BG_02",
			"Prefabs/Bay/BG_03",
			"Prefabs/Bay/BG_11",
			"Prefabs/Bay/BG_12",
			"Prefabs/Bay/BG_13",
			"Prefabs/Bay/BG_21",
			"Prefabs/Bay/BG_22",
			"Prefabs/Bay/BG_23",
			"Prefabs/Bay/BG_01",
		};
		
		string[] bgBtable = {
			"Prefabs/Bay/BG_01B",
			"Prefabs/Bay/BG_01B",
			"Prefabs/Bay/BG_01B",
			"Prefabs/Bay/BG_11B",
			"Prefabs/Bay/BG_11B",
			"Prefabs/Bay/BG_11B",
			"Prefabs/Bay/BG_21B",
			"Prefabs/Bay/BG_21B",
			"Prefabs/Bay/BG_21B",
			"Prefabs/Bay/BG_01B",
		};
		
		// Secondary overlay per map, read only for maps 6 and up (see the check further down).
		string[] bganimBtable = {
			string.Empty,
			string.Empty,
			string.Empty,
			"Prefabs/Bay/BG_11B2",
			"Prefabs/Bay/BG_11B2",
			"Prefabs/Bay/BG_11B2",
			"Prefabs/Bay/BG_21B2",
			"Prefabs/Bay/BG_21B2",
			"Prefabs/Bay/BG_21B2",
			string.Empty,
		};
		
		// Animated layer per map; maps 2, 4, 5, 6 and 7 have one.
		string[] bganimtable = {
			string.Empty,
			string.Empty,
			"Prefabs/Bay/BG_03anm",
			string.Empty,
			"Prefabs/Bay/BG_12anm",
			"Prefabs/Bay/BG_13anm",
			"Prefabs/Bay/BG_21anm",
			"Prefabs/Bay/BG_22anm",
			string.Empty,
			string.Empty,
		};
		
		// Both branches give 1.7, so the base layer is drawn at 1.7× and the other layers at 3.4×.
		float _scalefactor=(mYtouchscale==1.0f)?1.7f:1.7f;
        if ((number>=0)&&(number<9)) {
			BG1_spr  = PackedSprite.Instantiate(PackedSprite.LoadFromResource(bgtable[number]));
            BG1_spr.CalcCamera = CalcCamera.GetCamera;
            BG1_spr.PlayAnim(0);
            BG1_spr.transform.localScale = new Vector3(_scalefactor, _scalefactor, 1); // 20111126 標準設定に100ピクセル加えたので少し大きくなってしまった修正
        	
			// The far layer is drawn at twice the scale. floorposupdate moves it by half the floor
			// offset, which gives a parallax effect.
			BG1B_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(bgBtable[number]));
            BG1B_spr.CalcCamera = CalcCamera.GetCamera;
            BG1B_spr.PlayAnim(0);
            BG1B_spr.transform.localScale = new Vector3(_scalefactor*2, _scalefactor*2, 1);
            
            // Maps 3 to 5 have an entry in this table, but the mapnumber >= 6 condition means only
            // maps 6 to 8 load this overlay.
            if ((bganimBtable[number]!=string.Empty)&&(mapnumber>=6))
            {
                OvBG_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(bganimBtable[number]));
                OvBG_spr.CalcCamera = CalcCamera.GetCamera;
                OvBG_spr.PlayAnim(0);
                OvBG_spr.transform.localScale = new Vector3(_scalefactor * 2, _scalefactor * 2, 1);
            }
        	
			if(bganimtable[number]!=string.Empty)
			{
				Anim_Spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(bganimtable[number]));
				Anim_Spr.CalcCamera = CalcCamera.GetCamera;
                Anim_Spr.PlayAnim(0);
                Anim_Spr.transform.localScale = new Vector3(_scalefactor*2, _scalefactor*2, 1);
			}
			
			// Fills the grid row by row, with 50 rows of 50 columns. Grids are indexed [column,
			// row] to match GetFloorType(x, y).
			int maptemp;
			for(maptemp=0;maptemp<50;maptemp++)
            {
                int x;
					for(x=0;x<50;x++)
                {
						// Each cell takes two consecutive entries: the attribute, then the scroll
						// value. For example, column 3 of row 1 gives (50 + 3) × 2 = 106, so the
						// attribute is at 106 and the scroll value is at 107.
						int anio = ((maptemp * 50) + x) * 2;
                        switch (number) {
                        case 0:
					 	    mapatr [x, maptemp] = mMapdata.GAMEBAN_0_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.GAMEBAN_0_PANELDATA [anio + 1];
							break;
							
                        case 1:
					 	    mapatr [x, maptemp] = mMapdata.GAMEBAN_1_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.GAMEBAN_1_PANELDATA [anio + 1];
							break;
						
                        case 2:
					 	    mapatr [x, maptemp] = mMapdata.GAMEBAN_2_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.GAMEBAN_2_PANELDATA [anio + 1];
							break;
						case 3:
					 	    mapatr [x, maptemp] = mMapdata.SIMA_0_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.SIMA_0_PANELDATA [anio + 1];
							break;
						case 4:
					 	    mapatr [x, maptemp] = mMapdata.SIMA_1_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.SIMA_1_PANELDATA [anio + 1];
							break;
						case 5:
					 	    mapatr [x, maptemp] = mMapdata.SIMA_2_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.SIMA_2_PANELDATA [anio + 1];
							break;
						case 6:
					 	    mapatr [x, maptemp] = mMapdata.UCHU_0_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.UCHU_0_PANELDATA [anio + 1];
							break;
						case 7:
					 	    mapatr [x, maptemp] = mMapdata.UCHU_1_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.UCHU_1_PANELDATA [anio + 1];
							break;
						case 8:
					 	    mapatr [x, maptemp] = mMapdata.UCHU_2_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.UCHU_2_PANELDATA [anio + 1];
							break;
						case 9:
					 	    mapatr [x, maptemp] = mMapdata.SAMPLE_PANELDATA [anio + 0];
					 	    mapscr [x, maptemp] = mMapdata.SAMPLE_PANELDATA [anio + 1];
							break;
						default:
							break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Set to 1.0 or 1.125 in Awake. calctouchoffset compares it exactly against 1.0 to choose
	/// whether to remap touch rects.
	/// </summary>
	public static float mYtouchscale;
    private GameState mState;
    public static float mBaseWidth;
    public static float mBaseHeight;
    public static float mBaseScaleW;
    public static float mBaseScaleH;
    public static float mBaseOffsetY;
	private Material BGMaterial;
	private Material BGBMaterial;
	private Texture BGTexture;
	private Texture BGBTexture;
	/// <summary>
	/// Set in Awake to one of two fixed pairs. They feed basewidth, basescaleh and the vertical
	/// margin in calcoffsetbtn.
	/// </summary>
	public static float screenpixelsizex { get; set; }
	public static float screenpixelsizey { get; set; }
	public static float basewidth;
	public static float basescalew;
	public static float basescaleh;
	/// <summary>
	/// Increased by one every Update frame, whatever the state. Added to the overlay positions, so
	/// those layers drift diagonally over time.
	/// </summary>
	private float scrollposx;
	private float scrollposy;
	private const float scrollspeedx=1.0f;
	private const float scrollspeedy=1.0f;
	private const float maxspeed=320.0f;
	private float offsetx;
	private float offsety;
	
	/// <summary>
	/// Scratch value shared by movefloor calls. Only posx and posy are read elsewhere.
	/// </summary>
	Vector2 targetpos=new Vector2();
	
	/// <summary>
	/// Turns a floor position from the scene into the background offset. x is mirrored and shifted
	/// by offsetx, and y is shifted down by offsety. With the values from Awake (offsetx 2600,
	/// offsety 2500), pos (1000, 1000) gives posx 1600 and posy −1500. floorposupdate applies the
	/// result.
	/// </summary>
	public void movefloor(Vector2 pos)
    {
		targetpos=pos;
		
		targetpos.x=-targetpos.x+offsetx;
		targetpos.y-=offsety;

        posx = targetpos.x;
        posy = targetpos.y;
	}
	
	/// <summary>
	/// Places each layer at the current offset, scaled by basescalew and basescaleh, and shows it.
	/// z sets the draw order: the far layer at 21 sits behind the base at 20, the animated layer at
	/// 19.95 is in front, and overlay 2 at 19.9 is in front of that. BG1_spr and BG1B_spr must
	/// exist, so setfloor must have loaded a map in the 0 to 8 range before this runs.
	/// </summary>
	private void floorposupdate()
    {
        BG1_spr.transform.position = calcoffsetinv(new Vector3(posx, posy, 20));
        BG1_spr.Hide(false);
        BG1B_spr.transform.position = calcoffsetinv(new Vector3(posx/2, posy/2, 21));
        BG1B_spr.Hide(false);
		if(OvBG_spr)
            {
            // For maps above 5 the overlay sits just behind the base layer at 20.05; otherwise it
            // is at 10, in front of all the other layers.
            OvBG_spr.transform.position = calcoffsetinv(new Vector3(posx+scrollposx, posy+scrollposy, mapnumber > 5 ? 20.05f : 10));
			OvBG_spr.Hide(false);
		}
		if(Anim_Spr)
            {
            Anim_Spr.transform.position = calcoffsetinv(new Vector3(posx, posy, 19.95f));
			Anim_Spr.Hide(false);
		}
		if(OvBG2_spr)
            {
            OvBG2_spr.transform.position = calcoffsetinv(new Vector3(posx+scrollposx, posy+scrollposy, 19.9f));
			OvBG2_spr.Hide(false);
		}
	}

	private void floorclear()
    {
	}
	
	/// <summary>
	/// Layout of the stage-select badge buttons: the row's y position and the horizontal spacing
	/// between buttons.
	/// </summary>
	private const int badgelocy = 400;
    private const int badgedis = 120;

    /// <summary>
    /// Number of failed key-sync attempts allowed in networked play before Update ends the match
    /// with a timeout error.
    /// </summary>
    private const int TIMEOUTMAXFRAME = 450;
    private int timeoutframe;
	private bool fadeend;
	/// <summary>
	/// Fade-in callback. It unregisters itself so it runs once and raises fadeend, which the FADEIN
	/// state polls.
	/// </summary>
	private void FadeinDelegate()
    {
		Global.CameraFade.RemoveFadeEndFunction(new CameraFade.FadeEndDelegate(FadeinDelegate));
		fadeend=true;
	}
	
	// x = Horizontal, y= Vertical
	public static int GetFloorType(int x, int y)
	{
		// Cells outside the 50×50 grid read as attribute 0.
		if(x<0 || x>=50 || y<0 || y>=50){
			return 0;
		}
		return mapatr[x,y];
	}
	
	public static int GetFloorScr(int x, int y)
	{
		if(x<0 || x>=50 || y<0 || y>=50){
			// Cells outside the grid read as scroll value 16, not 0.
			return 16;
		}
		return mapscr[x,y];
	}
	
	/// <summary>
	/// Reads the obstacle count from the current map's stage header. Any mapnumber outside 0 to 9
	/// gives 0.
	/// </summary>
	public static int GetObstacleNum()
	{
		switch(mapnumber){
		case 0:
			return mMapdata.GAMEBAN_0_STAGEDATA[(int)StageHeader.obstacle_num];
		case 1:
			return mMapdata.GAMEBAN_1_STAGEDATA[(int)StageHeader.obstacle_num];
		case 2:
			return mMapdata.GAMEBAN_2_STAGEDATA[(int)StageHeader.obstacle_num];
		case 3:
			return mMapdata.SIMA_0_STAGEDATA[(int)StageHeader.obstacle_num];
		case 4:
			return mMapdata.SIMA_1_STAGEDATA[(int)StageHeader.obstacle_num];
		case 5:
			return mMapdata.SIMA_2_STAGEDATA[(int)StageHeader.obstacle_num];
		case 6:
			return mMapdata.UCHU_0_STAGEDATA[(int)StageHeader.obstacle_num];
		case 7:
			return mMapdata.UCHU_1_STAGEDATA[(int)StageHeader.obstacle_num];
		case 8:
			return mMapdata.UCHU_2_STAGEDATA[(int)StageHeader.obstacle_num];
		case 9:
			return mMapdata.SAMPLE_STAGEDATA[(int)StageHeader.obstacle_num];
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Static data tables shared by every getter; none of them check it for null.
	/// </summary>
	private static bebadge_mapdata mMapdata=new bebadge_mapdata();
	
	/// <summary>
	/// Only maps 3 to 5 have obstacle positions. Every other map, and any index outside 0 to count
	/// − 1, returns (−1, −1). Each obstacle record is four entries long: x, y and type, with the
	/// fourth entry not read here.
	/// </summary>
	public static Vector2 GetObstaclePos(int index)
	{
		Vector2 pos = new Vector2(-1,-1);
		switch(mapnumber){
		default:
			break;
		case 3:
			if(index>=0 && index<mMapdata.SIMA_0_STAGEDATA[(int)StageHeader.obstacle_num]){
				// The raw value is scaled by PANEL_W / 32 and moved right by six panels (five
				// panels down for y). With PANEL_W set to 100 in Awake, a raw x of 64 gives 64 ×
				// 100 / 32 + 600 = 800.
				pos.x = (mMapdata.SIMA_0_OBSTACLEDATA[index*4+0] * TSK_Badge.PANEL_W / 32) + (TSK_Badge.PANEL_W * 6);
				pos.y = (mMapdata.SIMA_0_OBSTACLEDATA[index*4+1] * TSK_Badge.PANEL_H / 32) + (TSK_Badge.PANEL_H * 5);
			}
			break;
		case 4:
			if(index>=0 && index<mMapdata.SIMA_1_STAGEDATA[(int)StageHeader.obstacle_num]){
				pos.x = (mMapdata.SIMA_1_OBSTACLEDATA[index*4+0] * TSK_Badge.PANEL_W / 32) + (TSK_Badge.PANEL_W * 6);
				pos.y = (mMapdata.SIMA_1_OBSTACLEDATA[index*4+1] * TSK_Badge.PANEL_H / 32) + (TSK_Badge.PANEL_H * 5);
			}
			break;
		case 5:
			if(index>=0 && index<mMapdata.SIMA_2_STAGEDATA[(int)StageHeader.obstacle_num]){
				pos.x = (mMapdata.SIMA_2_OBSTACLEDATA[index*4+0] * TSK_Badge.PANEL_W / 32) + (TSK_Badge.PANEL_W * 6);
				pos.y = (mMapdata.SIMA_2_OBSTACLEDATA[index*4+1] * TSK_Badge.PANEL_H / 32) + (TSK_Badge.PANEL_H * 5);
			}
			break;
		}
		return pos;
	}
	
	/// <summary>
	/// Returns the third entry of the obstacle's record for maps 3 to 5, and 0 for other maps or an
	/// out-of-range index.
	/// </summary>
	public static int GetObstacleType(int index)
	{
		int type = 0;
		switch(mapnumber){
		case 3:
			if(index>=0 && index<mMapdata.SIMA_0_STAGEDATA[(int)StageHeader.obstacle_num]){
				type = mMapdata.SIMA_0_OBSTACLEDATA[index*4+2];
			}
			break;
		case 4:
			if(index>=0 && index<mMapdata.SIMA_1_STAGEDATA[(int)StageHeader.obstacle_num]){
				type = mMapdata.SIMA_1_OBSTACLEDATA[index*4+2];
			}
			break;
		case 5:
			if(index>=0 && index<mMapdata.SIMA_2_STAGEDATA[(int)StageHeader.obstacle_num]){
				type = mMapdata.SIMA_2_OBSTACLEDATA[index*4+2];
			}
			break;
		default:
			break;
		}
		return type;
	}
	
	/// <summary>
	/// Obstacle radius indexed by obstacle type: type 0 is 96, type 1 is 72 and type 2 is 48.
	/// </summary>
	private static float[] stg2_radius_tbl = {
		96.0f,
		72.0f,
		48.0f,
	};
	
	/// <summary>
	/// Maps the obstacle's type through stg2_radius_tbl, so a type above 2 in the data would go
	/// past the table. Other maps and out-of-range indices give 0.
	/// </summary>
	public static float GetObstacleRadius(int index)
	{
		float radius = 0.0f;
		switch(mapnumber){
		default:
			break;
		case 3:
			if(index>=0 && index<mMapdata.SIMA_0_STAGEDATA[(int)StageHeader.obstacle_num]){
				radius = stg2_radius_tbl[mMapdata.SIMA_0_OBSTACLEDATA[index*4+2]];
			}
			break;
		case 4:
			if(index>=0 && index<mMapdata.SIMA_1_STAGEDATA[(int)StageHeader.obstacle_num]){
				radius = stg2_radius_tbl[mMapdata.SIMA_1_OBSTACLEDATA[index*4+2]];
			}
			break;
		case 5:
			if(index>=0 && index<mMapdata.SIMA_2_STAGEDATA[(int)StageHeader.obstacle_num]){
				radius = stg2_radius_tbl[mMapdata.SIMA_2_OBSTACLEDATA[index*4+2]];
			}
			break;
		}
		return radius;
	}
	
	/// <summary>
	/// Reads entry point index (0 to 3) from the stage header and then moves x one to the right.
	/// </summary>
	public static Vector2 GetEntryPos(int index)
	{
		// An index outside 0 to 3 returns (−1, −1) at once. A mapnumber outside 0 to 9 skips the
		// switch but still gets the x increment, so it returns (0, −1).
		Vector2 pos = new Vector2(-1,-1);
		if(index<0 || index>3){
			return pos;
		}
		switch(mapnumber){
		default:
			break;
		case 0:
			// index << 1 steps over x/y pairs. For index 2, x is read at 8 + 4 = 12 and y at 9 + 4
			// = 13.
			pos.x = mMapdata.GAMEBAN_0_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.GAMEBAN_0_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		case 1:
			pos.x = mMapdata.GAMEBAN_1_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.GAMEBAN_1_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		case 2:
			pos.x = mMapdata.GAMEBAN_2_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.GAMEBAN_2_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		case 3:
			pos.x = mMapdata.SIMA_0_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.SIMA_0_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		case 4:
			pos.x = mMapdata.SIMA_1_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.SIMA_1_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		case 5:
			pos.x = mMapdata.SIMA_2_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.SIMA_2_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		case 6:
			pos.x = mMapdata.UCHU_0_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.UCHU_0_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		case 7:
			pos.x = mMapdata.UCHU_1_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.UCHU_1_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		case 8:
			pos.x = mMapdata.UCHU_2_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.UCHU_2_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		case 9:
			pos.x = mMapdata.SAMPLE_STAGEDATA[(int)StageHeader.entry_pos_0_x + (index<<1)];
			pos.y = mMapdata.SAMPLE_STAGEDATA[(int)StageHeader.entry_pos_0_y + (index<<1)];
			break;
		}
		pos.x++;// 位置はx_indexとy_indexの左上
		return pos;
	}
	
	/// <summary>
	/// Header width of the current map; a mapnumber outside 0 to 9 gives 0.
	/// </summary>
	public static int GetMapWidth()
	{
		switch(mapnumber){
		case 0:
			return mMapdata.GAMEBAN_0_STAGEDATA[(int)StageHeader.width];
		case 1:
			return mMapdata.GAMEBAN_1_STAGEDATA[(int)StageHeader.width];
		case 2:
			return mMapdata.GAMEBAN_2_STAGEDATA[(int)StageHeader.width];
		case 3:
			return mMapdata.SIMA_0_STAGEDATA[(int)StageHeader.width];
		case 4:
			return mMapdata.SIMA_1_STAGEDATA[(int)StageHeader.width];
		case 5:
			return mMapdata.SIMA_2_STAGEDATA[(int)StageHeader.width];
		case 6:
			return mMapdata.UCHU_0_STAGEDATA[(int)StageHeader.width];
		case 7:
			return mMapdata.UCHU_1_STAGEDATA[(int)StageHeader.width];
		case 8:
			return mMapdata.UCHU_2_STAGEDATA[(int)StageHeader.width];
		case 9:
			return mMapdata.SAMPLE_STAGEDATA[(int)StageHeader.width];
		default:
			return 0;
		}
	}
	/// <summary>
	/// Header height of the current map; a mapnumber outside 0 to 9 gives 0.
	/// </summary>
	public static int GetMapHeight()
	{
		switch(mapnumber){
		case 0:
			return mMapdata.GAMEBAN_0_STAGEDATA[(int)StageHeader.height];
		case 1:
			return mMapdata.GAMEBAN_1_STAGEDATA[(int)StageHeader.height];
		case 2:
			return mMapdata.GAMEBAN_2_STAGEDATA[(int)StageHeader.height];
		case 3:
			return mMapdata.SIMA_0_STAGEDATA[(int)StageHeader.height];
		case 4:
			return mMapdata.SIMA_1_STAGEDATA[(int)StageHeader.height];
		case 5:
			return mMapdata.SIMA_2_STAGEDATA[(int)StageHeader.height];
		case 6:
			return mMapdata.UCHU_0_STAGEDATA[(int)StageHeader.height];
		case 7:
			return mMapdata.UCHU_1_STAGEDATA[(int)StageHeader.height];
		case 8:
			return mMapdata.UCHU_2_STAGEDATA[(int)StageHeader.height];
		case 9:
			return mMapdata.SAMPLE_STAGEDATA[(int)StageHeader.height];
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Header warp count of the current map. GetWarpTargetPos uses it as its loop bound.
	/// </summary>
	public static int GetWarpNum()
	{
		switch(mapnumber){
		case 0:
			return mMapdata.GAMEBAN_0_STAGEDATA[(int)StageHeader.warp_num];
		case 1:
			return mMapdata.GAMEBAN_1_STAGEDATA[(int)StageHeader.warp_num];
		case 2:
			return mMapdata.GAMEBAN_2_STAGEDATA[(int)StageHeader.warp_num];
		case 3:
			return mMapdata.SIMA_0_STAGEDATA[(int)StageHeader.warp_num];
		case 4:
			return mMapdata.SIMA_1_STAGEDATA[(int)StageHeader.warp_num];
		case 5:
			return mMapdata.SIMA_2_STAGEDATA[(int)StageHeader.warp_num];
		case 6:
			return mMapdata.UCHU_0_STAGEDATA[(int)StageHeader.warp_num];
		case 7:
			return mMapdata.UCHU_1_STAGEDATA[(int)StageHeader.warp_num];
		case 8:
			return mMapdata.UCHU_2_STAGEDATA[(int)StageHeader.warp_num];
		case 9:
			return mMapdata.SAMPLE_STAGEDATA[(int)StageHeader.warp_num];
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Only map 4 has warp data. Each four-entry record is a source x, source y, target x and
	/// target y. Other maps, or a position matching no source, give (−1, −1).
	/// </summary>
	public static Vector2 GetWarpTargetPos(Vector2 inpos)
	{
		Vector2 NG_POS = new Vector2(-1,-1);
		switch(mapnumber){
		default:
			return NG_POS;
		case 4:
			for(int i=0; i<GetWarpNum(); i++){
				// Matching is exact equality between the stored values and the input coordinates,
				// and the first matching record wins.
				if(mMapdata.SIMA_1_WARPDATA[i*4+0] == inpos.x && mMapdata.SIMA_1_WARPDATA[i*4+1] == inpos.y){
					// The target's x gets the same +1 shift that GetEntryPos applies.
					NG_POS.x = mMapdata.SIMA_1_WARPDATA[i*4+2] + 1;
					NG_POS.y = mMapdata.SIMA_1_WARPDATA[i*4+3];
					return NG_POS;
				}
			}
			break;
		}
		return NG_POS;
	}

	/// <summary>
	/// Fade-out callback. It chooses the menu the rank scene will open, then loads that scene. In
	/// single play, round 31 leads to SELROLE and any other round to RESULT1P. In networked play,
	/// isErrEnd chooses ERROR2 over RESULTMLT.
	/// </summary>
	private void FadeOutDelegate()
    {
		MiscParam mp = MiscParam.GetMiscParam;

        if (!mp.IS_TUSIN)
        {
            if (mp.OtosuGame_Single_RoundNum != 31)
            {
                mp.mbsMenuKind = MiscParam.MBSMENU_.RESULT1P;
            }
            else
            {
                mp.mbsMenuKind = MiscParam.MBSMENU_.SELROLE;
            }
        }
        else
        {
            if (isErrEnd)
            {
                mp.mbsMenuKind = MiscParam.MBSMENU_.ERROR2;
            }
            else
            {
                mp.mbsMenuKind = MiscParam.MBSMENU_.RESULTMLT;
            }
        }

		// The scene load is requested before the callback removes itself from the fade.
		Application.LoadLevel("UI_MbsRank");
		Global.CameraFade.RemoveFadeEndFunction(new CameraFade.FadeEndDelegate(FadeOutDelegate));
	}
	
	private BeBadge_Scene_Game mSceneGame=new BeBadge_Scene_Game();
	
	/// <summary>
	/// One text per badge slot. Start creates and hides them, and the stage-select state updates
	/// them.
	/// </summary>
	private SpriteText[] txbadgenum = new SpriteText[6];
	/// <summary>
	/// Seven entries, one more than the six equipped slots, so the padding loop in Start fills up
	/// to index 6.
	/// </summary>
	private int[] mybadge = new int[7];
	
	/// <summary>
	/// Scales a logical position to world units and flips y, so that a larger input y moves the
	/// object down the screen. Start uses it to place the badge texts.
	/// </summary>
	static public Vector3 calcoffset(Vector3 inpos)
	{
		Vector3 NG_POS = new Vector3(
			inpos.x * basescalew,
			-(inpos.y * basescaleh),
			inpos.z
		);
		return NG_POS;
	}

	/// <summary>
	/// Maps a screen-style position to a centred world position with y pointing down. x is offset
	/// by half of basewidth. y starts from the top edge (mBaseHeight / 2), less a margin uy.
	/// </summary>
	public Vector3 calcoffsetbtn(Vector3 inpos)
	{
		Vector3 NG_POS=new Vector3();
		// uy equals (960 − 640 × screenpixelsizey) / 2. With 1.21875 that gives (960 − 780) / 2 =
		// 90.
		float uy=(960-960/(1.5f/screenpixelsizey))/2;
		NG_POS.x=inpos.x*basescalew-basewidth/2;
		NG_POS.y=mBaseHeight/2-uy-inpos.y*basescaleh;
		NG_POS.z=inpos.z;
		return NG_POS;
	}

	/// <summary>
	/// Like calcoffset but keeps the sign of y. floorposupdate uses it for the background layers.
	/// </summary>
	static private Vector3 calcoffsetinv(Vector3 inpos)
	{
		Vector3 NG_POS = new Vector3(
			inpos.x * basescalew,
			inpos.y * basescaleh,
			inpos.z
		);
		return NG_POS;
	}

	/// <summary>
	/// When mYtouchscale is exactly 1.0 the rect passes through unchanged. Otherwise it is shrunk
	/// about the point (480, 320) by 480/512 horizontally and 320/384 vertically.
	/// </summary>
	static public Rect calctouchoffset(Rect inRect)
	{
		Rect NG_RECT=new Rect();
		if(mYtouchscale==1.0f){
			NG_RECT.x=inRect.x;
			NG_RECT.y=inRect.y;
			NG_RECT.width=inRect.width;
			NG_RECT.height=inRect.height;
		}else{
			// For example, x = 240 becomes (240 − 480) × 0.9375 + 480 = 255, and a width of 480
			// becomes 450.
			NG_RECT.x=(inRect.x-480.0f)*(480.0f/512.0f)+480.0f;
			NG_RECT.y=(inRect.y-320.0f)*(320.0f/384.0f)+320.0f;
			NG_RECT.width=inRect.width*(480.0f/512.0f);
			NG_RECT.height=inRect.height*(320.0f/384.0f);
		}
		return NG_RECT;
	}
	
	private UITouchControl mUITouchControl = new UITouchControl();
    private MGTouchControl mMGTouch = new MGTouchControl();

	private BeBadge_SingleData SingleData = new BeBadge_SingleData();
	
	/// <summary>
	/// Index into the SingleData tables. Start loads it from the round number, and the stage-select
	/// state cycles it through 0 to 43.
	/// </summary>
	public static int stagenumber;
	public SpriteText txtitle;
	public SpriteText txnumber;
	public SpriteText txok;
	private SpriteText txsub;
	
	public static PackedSprite badgePrefab;
    public static PackedSprite uiPrefab;
    public static PackedSprite obstaclePrefab;
    
	/// <summary>
	/// Per-cell attribute and scroll value of the current map, filled by setfloor and read through
	/// GetFloorType and GetFloorScr.
	/// </summary>
	private static int[,] mapatr = new int[50, 50];
	private static int[,] mapscr = new int[50, 50];
	
    /// <summary>
    /// Set only on the networked path of Start. is_parent chooses ParentSendKey over ChildSendKey,
    /// and a child also waits out the DELAY state first.
    /// </summary>
    private bool is_parent;
    private bool is_comm;
    
    /// <summary>
    /// Background layers created by setfloor, positioned by floorposupdate and destroyed when the
    /// scene ends. The optional layers are null-checked before use.
    /// </summary>
    private PackedSprite BG1_spr;
    private PackedSprite BG1B_spr;
    private PackedSprite OvBG_spr;
    private PackedSprite Anim_Spr;
    private PackedSprite OvBG2_spr;

	/// <summary>
	/// Resets the position and map, registers the singleton and sets the screen-scale statics.
	/// Start and the static helpers rely on these values, so Awake must run first.
	/// </summary>
	void Awake()
    {
        posx = 0;
        posy = 0;
        mapnumber = 0;

	    Global.GUIMoveH = true;
	    
		mBayBg = this;
		stagenumber = 0;
		
		GameObject obj = GameObject.Find("DebugCamera");
		CameraObject = obj.GetComponent("Camera") as Camera;
		
		Camera _cref = CalcCamera.GetCamera;
		// Screens at least 1024 pixels wide use touch scale 1.125. That gives mBaseWidth 1280,
		// both base scales about 1.333 and mBaseOffsetY (960 − 853.3) / 2 ≈ 53.3. Narrower screens
		// get 1440, 1.5 and 0.
		if (_cref.pixelWidth >= 1024.0f) {
			mYtouchscale=1.125f;
			mBaseWidth = 1440.0f/mYtouchscale;
		    mBaseHeight = 960.0f;
		    mBaseScaleW = mBaseWidth / 960.0f;
		    mBaseScaleH = mBaseHeight / 640.0f/mYtouchscale;
		    mBaseOffsetY = (960 - 960/mYtouchscale) / 2;

            CameraObject.orthographicSize = 438; // 20111126 標準よりも100ピクセル広げる設定にしてみた。
			screenpixelsizex=1.083313f;
			screenpixelsizey=1.083344f;
		} else {
			mYtouchscale=1.0f;
			mBaseWidth = 1440;
			mBaseHeight = 960;
			mBaseScaleW = mBaseWidth / 960;
			mBaseScaleH = mBaseHeight / 640;
			mBaseOffsetY = 0;

            CameraObject.orthographicSize = 390;
			screenpixelsizex=1.21875f;
			screenpixelsizey=1.21875f;
		}
		
		// Panel size must be set before the floor offsets below, which are derived from it.
		TSK_Badge.PANEL_W=100;
        TSK_Badge.PANEL_H=100;
		
		// With 100-unit panels, offsetx = 100 × 25 + 100 = 2600 and offsety = 2500. movefloor uses
		// these to centre the 50-panel grid.
		offsetx = TSK_Badge.PANEL_W * 50 / 2 + TSK_Badge.PANEL_W;
		offsety = TSK_Badge.PANEL_H * 50 / 2;

		// On the narrow branch, basewidth = 1440 × 1.21875 / 1.5 = 1170 and basescalew =
		// basescaleh = 1.21875. On the wide branch both scales are about 1.0833.
		basewidth = 1440.0f/(1.5f/screenpixelsizex);
		basescalew = basewidth/960.0f;
		basescaleh = mBaseHeight/640.0f/(1.5f/screenpixelsizey);
		
		fadeend=false;
	}

	// Use this for initialization
	void Start()
    {
        // Loads the shared prefabs, then builds the stage-select texts and the six badge labels
        // and hides them all.
        badgePrefab = PackedSprite.LoadFromResource("Prefabs/Bay/Bay_Badge");
        uiPrefab = PackedSprite.LoadFromResource("Prefabs/Bay/Bay_UI");
        obstaclePrefab = PackedSprite.LoadFromResource("Prefabs/Bay/Bay_Obstacle");

        mUITouchControl.Start();

        txnumber.Text = SingleData.stagename[stagenumber] + " MAP=" + SingleData.SingleData[stagenumber, 0];

        txsub = Instantiate(txtitle, new Vector3(0, -10, 10), Quaternion.identity) as SpriteText;

        txsub.Text = "YOUR BADGE";
        int index;
        for (index = 0; index < 6; index = index + 1)
        {
            mybadge[index] = 304;
            // Labels are spaced 120 apart from x −300 to 300 at logical y 80. calcoffset flips the
            // y.
            txbadgenum[index] = (Instantiate(txnumber, calcoffset(new Vector3((float)(-300 + (index * badgedis)), 80, 10)), Quaternion.identity) as SpriteText);
            txbadgenum[index].Text = "Non";
        }

        // With debugflag set, the networked path is forced with self player 0 (parent), map 0 and
        // 2 players. The networked branch below then turns networking off again after the game
        // buffer is built.
        if (debugflag)
        {
            MiscParam.GetMiscParam.IS_TUSIN = true;
            MiscParam.GetMiscParam.TusinMenu_SelfPlayerNum = 0;
            MiscParam.GetMiscParam.TusinMenu_SelMap = 0;
            MiscParam.GetMiscParam.TusinMenu_Num_Player = 2;
        }

        txtitle.Hide(true);
        txnumber.Hide(true);
        txok.Hide(true);
        for (index = 0; index < 6; index = index + 1)
        {
            txbadgenum[index].Hide(true);
        }
        txsub.Hide(true);

        mMGTouch.Start();

        bool is_tusin;
        int _stagenumber;

		MiscParam mp = MiscParam.GetMiscParam;

        is_tusin = mp.IS_TUSIN;

        // Single play: the stage comes from the round number, and the map number is column 0 of
        // that stage's SingleData row.
        if (!is_tusin)
        {
            is_comm = false;

			stagenumber = mp.OtosuGame_Single_RoundNum;

            _stagenumber = stagenumber;

            int otocnt = 0;
            // Packs the equipped badge IDs to the front and skips slots holding 65535. The rest,
            // up to seven entries, is padded with 304. For example, slots [5, 65535, 9, 65535,
            // 65535, 65535] give [5, 9, 304, 304, 304, 304, 304].
            for (index = 0; index < 6; index++)
            {
                mybadge[otocnt] = PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[index].ID;
                if (mybadge[otocnt] != 65535)
                {
                    otocnt++;
                }
            }
            for (; otocnt < 7; otocnt++)
            {
                mybadge[otocnt] = 304;
            }
            // If nothing was equipped, the first badge is replaced with 229 so player 0 always
            // enters with one badge.
            if (mybadge[0] == 304)
            {
                mybadge[0] = 229;
            }

            // The floor must be loaded before the game buffer and its tasks are built.
            setfloor(SingleData.SingleData[_stagenumber, 0]);

            mSceneGame.MakeGameBuf_Single(_stagenumber);
			// Enters player 0 with the packed badge list, then initialises every member the buffer
			// created.
			BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[0].Tsk_OtosuGame_badge_Entry(0, true, SingleData.SingleData[_stagenumber, 0], mybadge, true, 0);
            for (index = 0; index < BeBadge_Scene_Game.SceneGameBuf.member_num; index = index + 1)
            {
                BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[index].S_FuncInit();
            }
            mSceneGame.mScene.SetGameTask();
        }
        else
        {
            // Networked play: the player numbered 0 acts as parent, and the map comes from the
            // networked menu choice.
            is_comm = true;
            if (mp.TusinMenu_SelfPlayerNum == 0)
            {
                is_parent = true;
            }
            else
            {
                is_parent = false;
            }
			
			setfloor(mp.TusinMenu_SelMap);

			mSceneGame.MakeGameBuf_Multi(debugflag);
            for (index = 0; index < mp.TusinMenu_Num_Player; index = index + 1)
            {
                BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[index].S_FuncInit();
            }
            mSceneGame.mScene.SetGameTask();
            // The BGM starts later, on the first INGAME frame that gets past the key sync.
            bgmstart = false;
            if (debugflag)
            {
                mp.IS_TUSIN = false;
                is_comm = false;
            }
        }

		// One GameMain pass plus a floor placement before the first frame, so the background is in
		// position while the fade-in runs.
		mSceneGame.mScene.GameMain();

		movefloor(mSceneGame.mScene.floorpos);
		
		floorposupdate();

		timeoutframe=0;
		
		// Starts the 0.2-second fade-in. FadeinDelegate raises fadeend when it finishes.
		Global.CameraFade.StartFade(new Color(1f,1f,1f,0f),0.2f,new CameraFade.FadeEndDelegate(FadeinDelegate));
	}

	/// <summary>
	/// Frame counter for the three-frame key-sync cycle in networked play, and the countdown for
	/// DELAY.
	/// </summary>
	int checkframe;
	/// <summary>
	/// Runs the state machine once per frame. The touch controller is updated first in every state,
	/// and the overlay scroll counters are advanced last.
	/// </summary>
	void Update()
    {
        mUITouchControl.Update();

		switch(mState)
        {
		// Waits for FadeinDelegate. A networked child goes through DELAY first; a parent or single
		// player goes straight to INGAME.
		case GameState.FADEIN:
			if(fadeend)
            {
				if(is_comm && !is_parent)
                {
					// DELAY counts this down, so the child starts two frames later than the
					// parent.
					checkframe=2;
					mState=GameState.DELAY;
				}
				else
                {
                    checkframe = 0;
                    mState = GameState.INGAME;
				}
			}
			break;

        // Manual stage and badge picker. For each button, an action fires when the rect reports a
        // click while isActiveRect is false; while the rect is still active the text is tinted
        // instead.
        case GameState.STAGESELECT:
            if (mUITouchControl.isClickRect(calctouchoffset(new Rect(240, 240 + badgelocy - 400, 480, 100))))
            {
                if (!mUITouchControl.isActiveRect(calctouchoffset(new Rect(240, 240 + badgelocy - 400, 480, 100))))
                {
                    stagenumber++;
                    // Stage numbers wrap from 43 back to 0.
                    if (stagenumber >= 44)
                    {
                        stagenumber = 0;
                    }
                    txnumber.Text = SingleData.stagename[stagenumber] + " MAP=" + SingleData.SingleData[stagenumber, 0];

                    mUITouchControl.ResetState();
                }
                else
                {
                    txnumber.Color = new Color(128, 128, 0);
                }
            }
            else
            {
                txnumber.Color = new Color(255, 255, 255);
            }
            // The OK button forces single play and hides the picker. It then repeats the
            // single-play setup from Start for the chosen stage.
            if (mUITouchControl.isClickRect(calctouchoffset(new Rect(240, 450 + badgelocy - 400, 480, 160))))
            {
                if (!mUITouchControl.isActiveRect(calctouchoffset(new Rect(240, 450 + badgelocy - 400, 480, 160))))
                {
                    mState = GameState.INGAME;
					MiscParam.GetMiscParam.IS_TUSIN=false;
                    txtitle.Hide(true);
                    txnumber.Hide(true);
                    txok.Hide(true);
                    for (int i = 0; i < 6; i++)
                    {
                        txbadgenum[i].Hide(true);
                    }
                    txsub.Hide(true);

                    mUITouchControl.ResetState();

                    setfloor(SingleData.SingleData[stagenumber, 0]);

                    mSceneGame.MakeGameBuf_Single(stagenumber);
					BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[0].Tsk_OtosuGame_badge_Entry(0, true, SingleData.SingleData[stagenumber, 0], mybadge, true, 0);
                    int index;
                    for (index = 0; index < BeBadge_Scene_Game.SceneGameBuf.member_num; index = index + 1)
                    {
                        BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[index].S_FuncInit();
                    }
                    mSceneGame.mScene.SetGameTask();
                }
                else
                {
                    txok.Color = new Color(128, 128, 0);
                }
            }
            else
            {
                txok.Color = new Color(255, 255, 255);
            }
            // Each badge button cycles its slot through 0 to 304 and wraps to 0.
            for (int i = 0; i < 6; i++)
            {
                if (mUITouchControl.isClickRect(calctouchoffset(new Rect(180 + (i * badgedis) - 60, badgelocy, 90, 50))))
                {
                    if (!mUITouchControl.isActiveRect(calctouchoffset(new Rect(180 + (i * badgedis) - 60, badgelocy, 90, 50))))
                    {
                        // 304 shows "Non"; any other value shows value + 1 as three digits, so 0
                        // shows "001" and 41 shows "042".
                        mybadge[i]++;
                        if (mybadge[i] > 304)
                        {
                            mybadge[i] = 0;
                        }
                        if (mybadge[i] == 304)
                        {
                            txbadgenum[i].Text = "Non";
                        }
                        else
                        {
                            txbadgenum[i].Text = (mybadge[i] + 1).ToString("000");
                        }

                        mUITouchControl.ResetState();
                    }
                    else
                    {
                        txbadgenum[i].Color = new Color(128, 128, 0);
                    }
                }
                else
                {
                    txbadgenum[i].Color = new Color(255, 255, 255);
                }
            }
            break;

        // In networked play, each frame first publishes the local touch. Every third frame it must
        // also complete a key exchange before the game may advance.
        case GameState.INGAME:
            if (is_comm)
            {
                mMGTouch.Update();

                CommRaw.GameKitControl.TouchState TS = new CommRaw.GameKitControl.TouchState();

                // A touch counts as active whenever the touch controller is not IDLE. The position
                // is narrowed to 16-bit unsigned values for sending.
                TS.isTouched = (mMGTouch.State == MGTouchControl.eState.IDLE) ? false : true;
                TS.PosX = (System.UInt16)mMGTouch.Position.x;
                TS.PosY = (System.UInt16)mMGTouch.Position.y;

                // On frames where checkframe % 3 is 1 the touch state is sent even when nothing is
                // touched; on other frames it is sent only while touched.
                if ((checkframe % 3) == 1)
                {
                    CommRaw.GameKitControl.SetTouchkey(TS);
                }
                else if (TS.isTouched)
                {
                    CommRaw.GameKitControl.SetTouchkey(TS);
                }

                // Key-exchange frame. Result 1, or 2 for a child, means the keys went through. −1
                // ends the match with a disconnect error code and fades out. Any other result
                // counts as a failed attempt.
                if ((checkframe % 3) == 0)
                {
                    bool is_skip = false;
                    if (is_parent)
                    {
                        switch (CommRaw.GameKitControl.ParentSendKey(timeoutframe))
                        {
                            case 1:	// SendKeyOK
                                is_skip = true;
                                break;

                            case - 1:	// CommErr
                                mState = GameState.EXIT;
                                isErrEnd = true;
                                MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.KEY_DISCON_PARENT; // DisConnect!(Parent)
                                Global.CameraFade.StartFade(new Color(1, 1, 1, 1), 0.2f, FadeOutDelegate);
                                return;
                        }
                    }
                    else
                    {
                        switch (CommRaw.GameKitControl.ChildSendKey(timeoutframe))
                        {
                            case 1:   // SendKeyOK
                                is_skip = true;
                                break;

                            case 2:	// SendKeyAlreadyOK
                                is_skip = true;
                                break;

                            case - 1:  // CommErr
                                mState = GameState.EXIT;
                                isErrEnd = true;
                                MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.KEY_DISCON_CHILD; // DisConnect!(Child)
                                Global.CameraFade.StartFade(new Color(1, 1, 1, 1), 0.2f, FadeOutDelegate);
                                return;
                        }
                    }

                    // A failed attempt returns before checkframe advances, so the next frame
                    // retries the exchange and the game does not step. After 450 straight failures
                    // the match ends with TIMEOUT.
                    if (!is_skip)
                    {
						timeoutframe++;
                        if (timeoutframe >= TIMEOUTMAXFRAME)
                        {
                            mState = GameState.EXIT;
                            isErrEnd = true;
                            MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.TIMEOUT;
                            Global.CameraFade.StartFade(new Color(1, 1, 1, 1), 0.2f, FadeOutDelegate);
                        }
                        return;
                    }
                    else
                    {
                        timeoutframe = 0;
                    }
                }
                checkframe++;

                // The BGM starts once, on the first frame that passes the sync.
                if(!bgmstart)
                {
					bgmstart=true;
					SoundManager.PlayBGM(SoundManager.eBGMLabel.B10);
				}
            }
			
            // Advances the scene; in networked play this is reached only once the sync allows it.
            // The floor offset follows the scene's floor position every frame.
            mSceneGame.mScene.GameMain();

			movefloor(mSceneGame.mScene.floorpos);
		
            // Players run their main and draw steps, and the background is moved, only while the
            // scene's task is running.
            if (mSceneGame.mScene.scene_task_run)
            {
				floorposupdate();

                int members;
                for (members = 0; members < BeBadge_Scene_Game.SceneGameBuf.member_num; members = (members + 1))
                {
                    BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[members].S_FuncMain();
                    BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[members].S_FuncDraw();
                }
            }

            // When the scene reports a change, single play records a win or loss for the field
            // scene. Networked play leaves that value alone.
            if (!mSceneGame.mScene.scene_no_change)
            {
				if (!MiscParam.GetMiscParam.IS_TUSIN)
                {
                    if (mSceneGame.mScene.result == TSK_Gameover.GAMEOVER_TYPE.TYPE_LOSE)
                    {
                        Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.MARBLESLASH_LOSE;
                    }
                    else
                    {
                        Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.MARBLESLASH_WIN;
                    }
				}

                // EXIT does nothing on later frames, so the teardown below runs once while the
                // fade-out leads to FadeOutDelegate.
                mState = GameState.EXIT;
                Global.CameraFade.StartFade(new Color(1, 1, 1, 1), 0.2f, FadeOutDelegate);

                int badgeplayer;
                for (badgeplayer = 0; badgeplayer < BeBadge_Scene_Game.SceneGameBuf.member_num; badgeplayer++)
                {
                    BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[badgeplayer].S_FuncTerm();
                    if (BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[badgeplayer].badgesprite != null)
                    {
                        Destroy(BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[badgeplayer].badgesprite.gameObject);
                    }
                }
                // The scene task is deleted after every player is terminated and its badge sprite
                // destroyed. Then the background layers are destroyed and the offset is reset.
                mSceneGame.mScene.DelGameTask();
                Destroy(BG1_spr.gameObject);
				Destroy(BG1B_spr.gameObject);
				if(OvBG_spr){
					Destroy(OvBG_spr.gameObject);
				}
				if(Anim_Spr){
					Destroy(Anim_Spr.gameObject);
				}
				if(OvBG2_spr){
					Destroy(OvBG2_spr.gameObject);
				}
				posx = 0;
                posy = 0;

                mUITouchControl.ResetState();

                SoundManager.StopBGM(0.2f);
            }
            break;

        case GameState.EXIT:
            break;

        // Counts down the two frames set in FADEIN, then enters INGAME and sends the child's first
        // key.
        case GameState.DELAY:
            checkframe--;
            if (checkframe <= 0)
            {
                mState = GameState.INGAME;
                checkframe = 0;
                CommRaw.GameKitControl.ChildSendKeyFirst();
            }
            break;

		default:
			break;
		}

        // One unit per frame before scaling, so overlays drift at a rate tied to the frame rate.
        scrollposx++;
        scrollposy++;
	}
	
	/// <summary>
	/// Set when a networked match ends through disconnect or timeout; FadeOutDelegate reads it to
	/// pick the error menu.
	/// </summary>
	private bool isErrEnd=false;
	/// <summary>
	/// Cleared on the networked path of Start and raised when the BGM first plays in INGAME.
	/// </summary>
	private bool bgmstart=false;
}
