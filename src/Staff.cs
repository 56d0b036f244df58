/*
 * Plays a timed staff-roll scene: rows of commandList fire when a frame counter built from
 * Time.deltaTime reaches them, and they drive sprite fades, a one-sprite scroll, a rising column
 * of text lines, a fade to black and the exit. Each Update first steps the nested helpers
 * Tsk_BgScroll and Tsk_FontRoll, then runs the command step, then the fade state machine. Commands
 * only write the fade request fields or start a helper. FadeMain consumes the request, ramps
 * sprite colors and, after a fade-out, advances the part, picture and name indexes so the next
 * fade-in shows the next image.
 */
using UnityEngine;


public class Staff : MonoBehaviour
{
    /// <summary>
    /// Opcodes stored as ints in the COMMAND column of commandList; Sub_Staff_Main switches on
    /// them, so a new value here has no effect until it gets a case there.
    /// </summary>
    private enum COMMAND : int
    {
        FADEOUT_CHANGE,
        FADEIN_CHANGE,
        FADEOUT_NAME,
        FADEIN_NAME,
        FADEIN_CHANGE_NAME,
        FADEOUT_CHANGE_NAME,
        FADEOUT_PART,
        FADEIN_PART,
        FADEOUT_PART_NAME,
        SCROLL_CHANGE,
        SCROLL_TEXT_NAME,
        FADEOUT_ALL,
        ALL_END,
        MAX
    };

    /// <summary>
    /// Column indexes of a commandList row: the frame at which it fires, the opcode, and one
    /// argument, which is a FADE_SPEED for fade commands, the roll kind for SCROLL_TEXT_NAME, and
    /// is not read by SCROLL_CHANGE, FADEOUT_ALL or ALL_END.
    /// </summary>
    private enum COMMAND_PARAM : int
    {
        FRAME = 0,		// フレーム
        COMMAND,		// コマンド
        PARAM,			// パラメータ
        MAX
    };

    /// <summary>
    /// First index of _sprChange and the range of _partNumber; Next_partNumber wraps to A after D,
    /// and the fade code gives parts B and D an extra overlay sprite.
    /// </summary>
    public enum PART : int
    {
        A = 0,
        B,
        C,
        D,
        MAX
    };

    /// <summary>
    /// Column order of the sprPartA to sprPartD tables; InitSprite reads each column by these
    /// indexes and MAX is the table width.
    /// </summary>
    private enum PART_PARAM : int
    {
        PREFAB = 0,
        POS_X,
        POS_Y,
        SCROLL_END_Y,
        SCROLL_FRAME,
        MAX,
    };

    /// <summary>
    /// Indexes into prefabName, so this order must match the array initializer entry for entry;
    /// InitSprite also finds name prefabs by adding j to NAME_00, which needs the NAME values to
    /// stay consecutive.
    /// </summary>
    private enum PREFAB : int
    {
        A_00 = 0,
        A_R10,
        A_R20,
        A_R30,
        A_R40,
        A_U_BACE,
        B_00,
        B_01,
        B_02,
        B_03,
        B_04,
        B_05,
        B_BACE,
        C_10,
        C_20,
        C_R00,
        C_U01,
        D_10,
        D_11,
        D_12,
        D_13,
        D_14,
        D_15,
        D_16,
        D_17,
        D_BACE,
        NAME_00,
        NAME_01,
        NAME_02,
        NAME_03,
        NAME_04,
        NAME_05,
        NAME_06,
        NAME_07,
        NAME_08,
        NAME_09,
        NAME_10,
        MAX,
    };

    /// <summary>
    /// IDLE waits for a request in _fadeFlag and sets the start value for one frame; MAIN ramps
    /// _fadeColor each frame until it reaches 0 or 1, then returns to IDLE.
    /// </summary>
    private enum FADE_PHASE : int
    {
        IDLE = 0,
        MAIN
    }

    /// <summary>
    /// Request written by Sub_Staff_Main and cleared back to NON by FadeMain when the ramp
    /// finishes.
    /// </summary>
    private enum FADE_FLAG : int
    {
        NON = 0,
        IN,
        OUT

    }

    /// <summary>
    /// Which sprites a fade touches: the current picture, the current name, both, the whole part
    /// (picture plus overlay), or part plus name.
    /// </summary>
    private enum FADE_KIND : int
    {
        CHANGE = 0,
        NAME,
        CHANGE_NAME,
        PART,
        PART_NAME
    }

    /// <summary>
    /// Indexes into fadeSpeed; commandList stores these as ints in its PARAM column and
    /// Sub_Staff_Main casts them back.
    /// </summary>
    private enum FADE_SPEED : int
    {
        SLOW = 0,   // 遅い
        NORMAL,     // 普通
        FAST,       // 速い
    }

    /// <summary>
    /// Seconds taken by the full-screen CameraFade transitions, separate from the per-sprite fades
    /// that use fadeSpeed.
    /// </summary>
    private const float FadeDuration = 1.5f;

    /// <summary>
    /// Turns Time.deltaTime into 60-per-second frame units; at 30 fps a deltaTime of 0.0333 times
    /// 60 gives 2 frames per Update, so every frame-based timing here follows real time regardless
    /// of frame rate.
    /// </summary>
    public const float DELTA_SEC = 60f; // 60フレーム => 1秒分

    /// <summary>
    /// Second dimension of _sprChange and the scroll arrays; it must be at least the largest
    /// per-part count, which is 8 for part D.
    /// </summary>
    private	const int	SPR_CHANGE_MAX = 8;
    /// <summary>
    /// Count of name sprites, matching the eleven NAME entries that InitSprite loads from NAME_00
    /// onward.
    /// </summary>
    private const int	NAME_MAX = 11;
    /// <summary>
    /// X of the rolling text lines in the layout space that calcoffset converts, where x runs from
    /// 0 at the left across 960 units.
    /// </summary>
    private	const int	TEXT_NAME_POS_X = 380;
    /// <summary>
    /// Size of the pool of text objects that Tsk_FontRoll reuses; no more than this many lines can
    /// be active at once.
    /// </summary>
    public const int	TEXT_NAME_MAX = 16;

    private const string Prefab_A_00    = "Prefabs/Staff/A_part/Staff_A_00";
    private const string Prefab_A_R10   = "Prefabs/Staff/A_part/Staff_A_R10";
    private const string Prefab_A_R20   = "Prefabs/Staff/A_part/Staff_A_R20";
    private const string Prefab_A_R30   = "Prefabs/Staff/A_part/Staff_A_R30";
    private const string Prefab_A_R40   = "Prefabs/Staff/A_part/Staff_A_R40";
    private const string Prefab_A_U_base = "Prefabs/Staff/A_part/Staff_A_U_bace";

    private const string Prefab_B_00    = "Prefabs/Staff/B_part/Staff_B_00";
    private const string Prefab_B_01    = "Prefabs/Staff/B_part/Staff_B_01";
    private const string Prefab_B_02    = "Prefabs/Staff/B_part/Staff_B_02";
    private const string Prefab_B_03    = "Prefabs/Staff/B_part/Staff_B_03";
    private const string Prefab_B_04    = "Prefabs/Staff/B_part/Staff_B_04";
    private const string Prefab_B_05    = "Prefabs/Staff/B_part/Staff_B_05";
    private const string Prefab_B_bace  = "Prefabs/Staff/B_part/Staff_B_bace";

    private const string Prefab_C_10    = "Prefabs/Staff/C_part/Staff_C_10";
    private const string Prefab_C_20    = "Prefabs/Staff/C_part/Staff_C_20";
    private const string Prefab_C_R00   = "Prefabs/Staff/C_part/Staff_C_R00";
    private const string Prefab_C_U01   = "Prefabs/Staff/C_part/Staff_C_U01";

    private const string Prefab_D_10    = "Prefabs/Staff/D_part/Staff_D_10";
    private const string Prefab_D_11    = "Prefabs/Staff/D_part/Staff_D_11";
    private const string Prefab_D_12    = "Prefabs/Staff/D_part/Staff_D_12";
    private const string Prefab_D_13    = "Prefabs/Staff/D_part/Staff_D_13";
    private const string Prefab_D_14    = "Prefabs/Staff/D_part/Staff_D_14";
    private const string Prefab_D_15    = "Prefabs/Staff/D_part/Staff_D_15";
    private const string Prefab_D_16    = "Prefabs/Staff/D_part/Staff_D_16";
    private const string Prefab_D_17    = "Prefabs/Staff/D_part/Staff_D_17";
    private const string Prefab_D_bace  = "Prefabs/Staff/D_part/Staff_D_bace";

    private const string Prefab_Name_00 = "Prefabs/Staff/Name/Staff_Name_00";
    private const string Prefab_Name_01 = "Prefabs/Staff/Name/Staff_Name_01";
    private const string Prefab_Name_02 = "Prefabs/Staff/Name/Staff_Name_02";
    private const string Prefab_Name_03 = "Prefabs/Staff/Name/Staff_Name_03";
    private const string Prefab_Name_04 = "Prefabs/Staff/Name/Staff_Name_04";
    private const string Prefab_Name_05 = "Prefabs/Staff/Name/Staff_Name_05";
    private const string Prefab_Name_06 = "Prefabs/Staff/Name/Staff_Name_06";
    private const string Prefab_Name_07 = "Prefabs/Staff/Name/Staff_Name_07";
    private const string Prefab_Name_08 = "Prefabs/Staff/Name/Staff_Name_08";
    private const string Prefab_Name_09 = "Prefabs/Staff/Name/Staff_Name_09";
    private const string Prefab_Name_10 = "Prefabs/Staff/Name/Staff_Name_10";

    /// <summary>
    /// Used entries per part; Next_changeNumber wraps _changeNumber at these limits, so the unused
    /// null slots of _sprChange are never reached.
    /// </summary>
    private const int SPR_CHANGE_A_MAX = 5;
    private const int SPR_CHANGE_B_MAX = 6;
    private const int SPR_CHANGE_C_MAX = 4;
    private const int SPR_CHANGE_D_MAX = 8;

    /// <summary>
    /// Z values given to each layer's position: background 20, pictures 19, overlays 18, names 15,
    /// text 10, so each layer keeps a fixed depth relative to the others.
    /// </summary>
    private const float BgPrio          = 20f;
    public const float ChangeSprPrio    = 19f;
    private const float SlashPrio       = 18f;
    private const float NamePrio        = 15f;
    private const float TextNamePrio    = 10f;

    /// <summary>
    /// Set only by ALL_END; once true, Sub_Staff_Main returns at once, which also keeps
    /// _commandIndex from moving past the last row of commandList.
    /// </summary>
    private	bool	_subEndFlag;

    private Tsk_BgScroll _bgScroll;
    private Tsk_FontRoll _fontRoll;

    private	int		_commandIndex;	// コマンドの現在INDEX

    /// <summary>
    /// Time since Sub_Staff_Init in 60-per-second frame units, compared against the FRAME column of
    /// the next row.
    /// </summary>
    private	float	_totalFrame;	// 全体のフレーム数
    private	float	_commandFrame;	// 次のコマンドを実行するフレーム

    /// <summary>
    /// Together with _changeNumber, picks the current picture as _sprChange[_partNumber,
    /// _changeNumber]; fade-outs advance both.
    /// </summary>
    public	int		_partNumber;	// パーツナンバー
    public	int		_changeNumber;	// パーツ内の変化ナンバー

    private	int		_nameNumber;	// 名前ナンバー
    /// <summary>
    /// Number of text lines spawned so far; Tsk_FontRoll uses it for the message index and the
    /// color cycle, and stops spawning when it reaches the roll's maximum.
    /// </summary>
    public	int		_textNumber;	// テキストナンバー

    private PackedSprite _sprBg;
    private PackedSprite _sprSlashB;
    private PackedSprite _sprSlashD;

    /// <summary>
    /// Picture sprites indexed by part and picture; the rows hold 5, 6, 4 and 8 used entries and
    /// the remaining slots stay null.
    /// </summary>
    public PackedSprite[,] _sprChange = new PackedSprite[4, SPR_CHANGE_MAX];
    private PackedSprite[] _sprName = new PackedSprite[NAME_MAX];

    /// <summary>
    /// Per-picture scroll start Y, end Y and duration in frames, copied from the part tables by
    /// InitSprite and read by the SCROLL_CHANGE command.
    /// </summary>
    private int[,] _scroll_StartY = new int[4, SPR_CHANGE_MAX];
    private int[,] _scroll_EndY = new int[4, SPR_CHANGE_MAX];
    private int[,] _scroll_Frame = new int[4, SPR_CHANGE_MAX];

    /// <summary>
    /// Parallel arrays for the pooled text lines: the object, whether the slot is in use, and its
    /// layout position before calcoffset.
    /// </summary>
    public SpriteText[] _textName = new SpriteText[TEXT_NAME_MAX];
    public bool[] _textNameFlag = new bool[TEXT_NAME_MAX];
    public float[] _textNameX = new float[TEXT_NAME_MAX];
    public float[] _textNameY = new float[TEXT_NAME_MAX];

    /// <summary>
    /// Resource paths in PREFAB order; C# requires the initializer to hold exactly PREFAB.MAX (37)
    /// entries, so adding a prefab means changing both the enum and this list.
    /// </summary>
    private	string[]	prefabName = new string[(int)PREFAB.MAX] {
							Prefab_A_00, Prefab_A_R10, Prefab_A_R20, Prefab_A_R30, Prefab_A_R40, Prefab_A_U_base,
							Prefab_B_00, Prefab_B_01, Prefab_B_02, Prefab_B_03, Prefab_B_04, Prefab_B_05, Prefab_B_bace,
							Prefab_C_10, Prefab_C_20, Prefab_C_R00, Prefab_C_U01,
							Prefab_D_10, Prefab_D_11, Prefab_D_12, Prefab_D_13, Prefab_D_14, Prefab_D_15, Prefab_D_16,
							Prefab_D_17, Prefab_D_bace,
							Prefab_Name_00, Prefab_Name_01, Prefab_Name_02, Prefab_Name_03, Prefab_Name_04,
							Prefab_Name_05, Prefab_Name_06, Prefab_Name_07, Prefab_Name_08, Prefab_Name_09, Prefab_Name_10, };

    /// <summary>
    /// Part A rows; positions are world coordinates written straight into transform.position, not
    /// passed through calcoffset. A_00 starts at Y -670, and its end Y equals its start with a
    /// scroll time of 0.
    /// </summary>
    private readonly int[,] sprPartA = new int[SPR_CHANGE_A_MAX, (int)PART_PARAM.MAX] {	// Prefab								posX	posY	scrollEndY	scrollFrame
																						{ (int)PREFAB.A_00,			0,		-670,	-670,		0 },
																						{ (int)PREFAB.A_R10,		0,		0,		0,			0 },
																						{ (int)PREFAB.A_R20,		0,		0,		0,			0 },
																						{ (int)PREFAB.A_R30,		0,		0,		0,			0 },
																						{ (int)PREFAB.A_R40,		0,		0,		0,			0 },
    };

	/// <summary>
	/// Part B rows, all centred at the origin with no scroll; part B also shows the _sprSlashB
	/// overlay while it is active.
	/// </summary>
	private readonly int[,] sprPartB = new int[SPR_CHANGE_B_MAX, (int)PART_PARAM.MAX] {	// Prefab								posX	posY	scrollEndY	scrollFrame
																						{ (int)PREFAB.B_00,			0,		0,		0,			0 },
																						{ (int)PREFAB.B_01,			0,		0,		0,			0 },
																						{ (int)PREFAB.B_02,			0,		0,		0,			0 },
																						{ (int)PREFAB.B_03,			0,		0,		0,			0 },
																						{ (int)PREFAB.B_04,			0,		0,		0,			0 },
                                                                                        { (int)PREFAB.B_05, 0, 0, 0, 0 },
    };

    /// <summary>
    /// Part C rows in display order, so picture index 2 is C_10. C_10 and C_20 start at Y -270 and
    /// are the only rows in any part with a nonzero scroll time, moving to -670 over 270 frames
    /// (4.5 seconds at 60 per second).
    /// </summary>
    private readonly int[,] sprPartC = new int[SPR_CHANGE_C_MAX, (int)PART_PARAM.MAX] {	// Prefab								posX	posY	scrollEndY	scrollFrame
																						{ (int)PREFAB.C_R00,			0,		0,		0,			0 },
																						{ (int)PREFAB.C_U01,			0,		0,		0,			0 },
																						{ (int)PREFAB.C_10,				0,		-270,	-670,		270 },
																						{ (int)PREFAB.C_20,				0,		-270,	-670,		270 },
    };

	/// <summary>
	/// Part D rows; the eight entries fill SPR_CHANGE_MAX, and the part also shows the _sprSlashD
	/// overlay.
	/// </summary>
	private readonly int[,] sprPartD = new int[SPR_CHANGE_D_MAX, (int)PART_PARAM.MAX] {	// Prefab								posX	posY	scrollEndY	scrollFrame
																						{ (int)PREFAB.D_10,				0,		0,		0,			0 },
																						{ (int)PREFAB.D_11,				0,		0,		0,			0 },
																						{ (int)PREFAB.D_12,				0,		0,		0,			0 },
																						{ (int)PREFAB.D_13,				0,		0,		0,			0 },
																						{ (int)PREFAB.D_14,				0,		0,		0,			0 },
																						{ (int)PREFAB.D_15,				0,		0,		0,			0 },
																						{ (int)PREFAB.D_16,				0,		0,		0,			0 },
                                                                                        { (int)PREFAB.D_17, 0, 0, 0, 0 },
    };

	// [ 時間(フレーム), コマンド, パラメータ ]
	private readonly int[,] commandList = new int[,] {	// フレーム,	コマンド,		パラメータ
																								{   30,		(int)COMMAND.FADEIN_PART,		(int)FADE_SPEED.NORMAL },
																								{  240,		(int)COMMAND.FADEIN_NAME,		(int)FADE_SPEED.NORMAL },
																								{  430,		(int)COMMAND.FADEOUT_CHANGE_NAME,	(int)FADE_SPEED.NORMAL },
																								{  480,		(int)COMMAND.FADEIN_CHANGE_NAME,	(int)FADE_SPEED.NORMAL },
																								{  610,		(int)COMMAND.FADEOUT_NAME,		(int)FADE_SPEED.NORMAL },
																								{  660,		(int)COMMAND.FADEIN_NAME,		(int)FADE_SPEED.NORMAL },
																								{  850,		(int)COMMAND.FADEOUT_CHANGE_NAME,	(int)FADE_SPEED.NORMAL },
																								{  900,		(int)COMMAND.FADEIN_CHANGE_NAME,	(int)FADE_SPEED.NORMAL },
																								{ 1090,		(int)COMMAND.FADEOUT_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 1140,		(int)COMMAND.FADEIN_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 1270,		(int)COMMAND.FADEOUT_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 1320,		(int)COMMAND.FADEIN_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 1450,		(int)COMMAND.FADEOUT_CHANGE_NAME,	(int)FADE_SPEED.NORMAL },
																								{ 1500,		(int)COMMAND.FADEIN_CHANGE_NAME,	(int)FADE_SPEED.NORMAL },
																								{ 1750,		(int)COMMAND.FADEOUT_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 1800,		(int)COMMAND.FADEIN_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 1990,		(int)COMMAND.FADEOUT_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 2040,		(int)COMMAND.FADEIN_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 2110,		(int)COMMAND.FADEOUT_CHANGE_NAME,	(int)FADE_SPEED.NORMAL },
																								{ 2160,		(int)COMMAND.FADEIN_CHANGE_NAME,	(int)FADE_SPEED.NORMAL },
																								{ 2350,		(int)COMMAND.FADEOUT_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 2400,		(int)COMMAND.FADEIN_NAME,		(int)FADE_SPEED.NORMAL },
																								{ 2650,		(int)COMMAND.FADEOUT_PART_NAME,	(int)FADE_SPEED.SLOW },
																								{ 2700,		(int)COMMAND.FADEIN_PART,		(int)FADE_SPEED.NORMAL },
																								{ 2760,		(int)COMMAND.SCROLL_TEXT_NAME,	0 },
																								{ 3430,		(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 3480,		(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 4270,		(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 4320,		(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 4930,		(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 4980,		(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 5530,		(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 5580,		(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 6190,		(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 6240,		(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 6840,		(int)COMMAND.FADEOUT_PART,		(int)FADE_SPEED.SLOW },
																								{ 6900,		(int)COMMAND.FADEIN_PART,		(int)FADE_SPEED.NORMAL },
																								{ 7030,		(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 7080,		(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 7210,		(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 7260,		(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 7320,		(int)COMMAND.SCROLL_CHANGE,		1 },
																								{ 7510,		(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.SLOW },
																								{ 7560,		(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 7620,		(int)COMMAND.SCROLL_CHANGE,		1 },
																								{ 7800,		(int)COMMAND.FADEOUT_PART,		(int)FADE_SPEED.SLOW },
																								{ 7860,		(int)COMMAND.FADEIN_PART,		(int)FADE_SPEED.NORMAL },
																								{ 7920,		(int)COMMAND.SCROLL_TEXT_NAME,	1 },
																								{ 8950,		(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 9000,		(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 10270,	(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 10320,	(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 11530,	(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 11580,	(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 12850,	(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 12900,	(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 14290,	(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 14340,	(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 16030,	(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 16080,	(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 17350,	(int)COMMAND.FADEOUT_CHANGE,	(int)FADE_SPEED.NORMAL },
																								{ 17400,	(int)COMMAND.FADEIN_CHANGE,		(int)FADE_SPEED.NORMAL },
																								{ 18120,	(int)COMMAND.FADEOUT_ALL,		0 },
																								{ 18180,	(int)COMMAND.ALL_END,			0 },};

    /// <summary>
    /// Amount _fadeColor changes per 60-per-second frame: SLOW 0.03125 needs 32 frames (about 0.53
    /// s) to cross 0 to 1, NORMAL 16 frames and FAST 8. Fade rows in commandList are at least 50
    /// frames apart, so each ramp ends before the next request overwrites the fade fields.
    /// </summary>
    private float[] fadeSpeed = new float[3] { 0.03125f, 0.0625f, 0.125f };	// 遅い, 普通, 速い

	/// <summary>
	/// Ramp value from 0 to 1, written into both RGB and alpha, so a faded sprite goes from
	/// transparent black to full color.
	/// </summary>
	private float	_fadeColor;			// フェード用色
	/// <summary>
	/// Step per frame unit, taken from fadeSpeed when a fade starts.
	/// </summary>
	private float	_fadeColorV;		// フェード用速度

	private	FADE_PHASE	_fadePhase;
	private	FADE_FLAG	_fadeFlag;
	private	FADE_KIND	_fadeKind;
	private FADE_SPEED	_fadeSpeed;

    /// <summary>
    /// Templates cloned by getInstantiate: textbase when the language is French, textbaseE
    /// otherwise.
    /// </summary>
    public SpriteText textbase;
    public SpriteText textbaseE;

    /// <summary>
    /// Character size for the text lines; static, and recomputed by ScreenAdjustInit before
    /// InitSprite applies it.
    /// </summary>
    public static int _textsize = 48;

    /// <summary>
    /// Static layout scale shared by every Staff instance and read by the static calcoffset; it
    /// stays zero until ScreenAdjustInit runs.
    /// </summary>
    private static float mBasewidth = 0, mBaseheight = 0, mBaseScaleW = 0, mBaseScaleH = 0;           // ベースの解像度
    public static float mItemBaseScaleW = 0, mItemBaseScaleH = 0;    //アイテムのベーススケール解像度
    public static float mBaseOffsetY = 0;
    /// <summary>
    /// 1.0 on narrow screens and 1.125 on screens at least 1024 pixels wide; calctouchoffset and
    /// the camera adjustment check it.
    /// </summary>
    private float mYtouchscale = 0;
    /// <summary>
    /// Picks the layout scale from the pixel width of the camera given by CalcCamera.GetCamera. On
    /// the wide branch, the width 1440 is divided by 1.125 and the height scale is divided by the
    /// same factor, giving equal X and Y scales. The narrow branch uses a plain 1.5 scale. The text
    /// size is then reduced for every language except French.
    /// </summary>
    private void ScreenAdjustInit()
    {
        Camera cCamera = CalcCamera.GetCamera;
        _textsize = 48;
        if (cCamera.pixelWidth >= 1024)
        {   // iPad対応
            mYtouchscale = 1.125f;
            // 1440 / 1.125 = 1280, so mBaseScaleW = 1280 / 960 = 1.333 and mBaseScaleH = 960 / 640
            // / 1.125 = 1.333.
            mBasewidth = 1440 / mYtouchscale;
        	mBaseheight = 960;
            mBaseScaleW = mBasewidth / (960f);
            mBaseScaleH = mBaseheight / (640f) / mYtouchscale;

            mItemBaseScaleW = 1.0f;
            mItemBaseScaleH = 1.0f;

            // (960 - 960 / 1.125) / 2 = (960 - 853.33) / 2 = 53.33, half of the height lost to the
            // scale, which calcoffset subtracts from every Y.
            mBaseOffsetY = (960 - 960 / mYtouchscale) / 2.0f;

            _textsize = 44;

        }
        else
        {
            mYtouchscale = 1.0f;
            // Narrow branch: both scales are 1440 / 960 = 960 / 640 = 1.5 and there is no Y
            // offset.
            mBasewidth = 1440;
            mBaseheight = 960;
            mBaseScaleW = mBasewidth / (960f);
            mBaseScaleH = mBaseheight / (640f);

            mItemBaseScaleW = 1.0f;
            mItemBaseScaleH = 1.0f;

            mBaseOffsetY = 0;
        }
        // Truncating cast: 48 becomes 43 on narrow screens and 44 becomes 39 on wide ones.
        if (Global.LanguageType != Global.eLanguageType.FRANCE)
        {
            _textsize = (int)(_textsize * 0.9f);
        }

        // Only on the wide branch, the object named DebugCamera gets an orthographic size of 512.
        if (mYtouchscale != 1.0f)
        {
            GameObject obj = GameObject.Find("DebugCamera");
            Camera camera = obj.GetComponent("Camera") as Camera;
            camera.orthographicSize = 512;

        }

    }

    /// <summary>
    /// Maps a layout point with y measured downward into centred world coordinates with y upward.
    /// Narrow example: (380, 656) gives x = 380 * 1.5 - 720 = -150 and y = 480 - 0 - 656 * 1.5 =
    /// -504. z passes through unchanged.
    /// </summary>
    public static Vector3 calcoffset(Vector3 inpos)
    {
        Vector3 reValue;
        reValue.x = inpos.x * mBaseScaleW - mBasewidth / 2;
        reValue.y = mBaseheight / 2 - mBaseOffsetY - (inpos.y * mBaseScaleH);
        reValue.z = inpos.z;

        return reValue;
    }


    /// <summary>
    /// 入ってきた判定矩形(x,y,width,height)を調整
    /// </summary>
    /// <param name="inRect"></param>
    private Rect calctouchoffset(Rect inRect)
    {

        // Returns the rectangle unchanged when mYtouchscale is 1. Otherwise it scales the
        // rectangle toward the point (480, 320) by the factors written beside them.
        Rect OutRect = new Rect();

        if (mYtouchscale == 1.0)
        {
            // 修正無し
            OutRect.x = inRect.x;
            OutRect.y = inRect.y;
            OutRect.width = inRect.width;
            OutRect.height = inRect.height;
            return OutRect;
        }
        else
        {
            // Example: a rect with x 0 and width 100 becomes x (0 - 480) * 0.9375 + 480 = 30 and
            // width 93.75.
            float fTpuchscalex = 0.9375f;// 960/1024
            float fTpuchscaley = 0.8333333f;// 640/768
            // 判定補正を入れる.
            OutRect.x = (inRect.x - 480) * fTpuchscalex + 480;
            OutRect.y = (inRect.y - 320) * fTpuchscaley + 320;
            OutRect.width = inRect.width * fTpuchscalex;
            OutRect.height = inRect.height * fTpuchscaley;
         }

        return OutRect;
    }

    private SpriteText getInstantiate()
    {
        // The clone is created from the template fields, so the selected template must be assigned
        // before InitSprite runs.
        if (Global.LanguageType == Global.eLanguageType.FRANCE)
            return Instantiate(textbase) as SpriteText;
        else
            return Instantiate(textbaseE) as SpriteText;
            
    }

    #region カメラフェード処理

    /// <summary>
    /// カメラフェード処理(白からフェードイン)
    /// </summary>
	private void FadeinFromWhite()
    {

		// Starts with an opaque white overlay and fades it to transparent over FadeDuration,
		// revealing the scene; FadeDelegate is passed as the end callback.
		Global.CameraFade.SetScreenOverlayColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
		Global.CameraFade.StartFade(new Color(1.0f, 1.0f, 1.0f, 0.0f), FadeDuration, FadeDelegate);

	}

    /// <summary>
    /// カメラフェード処理(黒からフェードイン)
    /// </summary>
	private void FadeinFromBlack()
    {

		// Same pattern as FadeinFromWhite, with a black overlay.
		Global.CameraFade.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 1.0f));
		Global.CameraFade.StartFade(new Color(0.0f, 0.0f, 0.0f, 0.0f), FadeDuration, FadeDelegate);

	}

    /// <summary>
    /// カメラフェード処理(フェードアウト)白
    /// </summary>
	private void FadeoutToWhite()
    {

		// Reverse direction: the white overlay goes from transparent to opaque.
		Global.CameraFade.SetScreenOverlayColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
		Global.CameraFade.StartFade(new Color(1.0f, 1.0f, 1.0f, 1.0f), FadeDuration, FadeDelegate);

	}

    /// <summary>
    /// カメラフェード処理(フェードアウト)黒
    /// </summary>
	private void FadeoutToBlack()
    {

		// Black overlay from transparent to opaque; the FADEOUT_ALL command uses this.
		Global.CameraFade.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
		Global.CameraFade.StartFade(new Color(0.0f, 0.0f, 0.0f, 1.0f), FadeDuration, FadeDelegate);

	}

	private void FadeDelegate()
    {

		// Removes itself from CameraFade's fade-end functions when it is called.
		Global.CameraFade.RemoveFadeEndFunction(FadeDelegate);

	}

    #endregion カメラフェード処理

    #region 終了
    /// <summary>
    /// スタッフロールシーケンスのサブ状態シーケンスが空か？
    /// </summary>
    /// <returns>bool</returns>
    private bool SeqSub_IsEmpty()
    {
		// True only after ALL_END has run; Sub_Staff_Main checks it first each frame.
		return _subEndFlag;
	}

    // ステージ脱出
    private void ExitStaff()
    {
        // Ends the helper tasks, stops the BGM with a 0.5 argument, then calls FieldManager.Enter.
        S_Seq_Term();
        SoundManager.StopBGM(0.5f);
        FieldManager.Enter();

	}
    #endregion 終了

    private void Awake()
    {

    }
	// Use this for initialization
	private void Start ()
    {
        // The helpers are created before S_Seq_Init because Update calls into them unconditionally
        // from the first frame.
        InitBgScroll();
        InitFontRoll();
		S_Seq_Init();
	}

	// Update is called once per frame
	private void Update () {

        // The helpers step before the command step. A scroll or roll started by a command
        // therefore begins moving on the following Update.
        UpdateBgScroll();
        UpdateFontRoll();
		S_Seq_Main();

	}

    #region シーケンス初期化
    /// <summary>
    /// スタッフロールシーケンスの初期化
    /// </summary>
    private	void S_Seq_Init()
    {

        // ScreenAdjustInit must come before InitSprite, because InitSprite reads mItemBaseScaleW/H
        // and _textsize. Sub_Staff_Init sets the command cursor and starts the BGM.
        ScreenAdjustInit();

        Sub_Staff_Init();

        InitSprite();

        FadeinFromWhite();
	}
    #endregion シーケンス初期化

    #region シーケンス処理
    /// <summary>
    /// スタッフロールシーケンスのメイン処理
    /// </summary>
	private void S_Seq_Main()
    {
		// Commands run before FadeMain, so a fade requested this frame does its IDLE setup in the
		// same Update.
		Sub_Staff_Main();
        FadeMain();

    }
    #endregion シーケンス処理

    #region シーケンス終了
    /// <summary>
    /// スタッフロールシーケンスの終了処理
    /// </summary>
	private void S_Seq_Term()
    {
		// Tsk_BgScroll.End and Tsk_FontRoll.End have empty bodies, so neither call changes any
		// state.
		EndBgScroll();
        EndFontRoll();
    }
    #endregion シーケンス終了

    private void InitSprite()
    {
        // Loads and places every sprite and text object up front. The background is shown black;
        // the overlays, pictures, names and text lines start hidden until fades or the text roll
        // show them.
        int prefab, posx, posy, scrollEndY, scrollFrame;
        int i, j;

        PackedSprite obj;

        obj = PackedSprite.LoadFromResource(prefabName[(int)PREFAB.A_U_BACE]);    // background
        _sprBg = PackedSprite.Instantiate(obj);
        _sprBg.CalcCamera = CalcCamera.GetCamera;
        _sprBg.anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
        _sprBg.transform.position = new Vector3(0f, 0f, BgPrio);
        _sprBg.transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1.0f);
        _sprBg.PlayAnim(0);
        // Opaque black; nothing else in this class changes _sprBg after this.
        _sprBg.Color = new Color(0f, 0f, 0f, 1f);   // 初期状態は黒
        _sprBg.Hide(false);

        obj = PackedSprite.LoadFromResource(prefabName[(int)PREFAB.B_BACE]);   // スラッシュ
        _sprSlashB = PackedSprite.Instantiate(obj);
        _sprSlashB.CalcCamera = CalcCamera.GetCamera;
        _sprSlashB.anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
        _sprSlashB.transform.position = new Vector3(0f, 0f, SlashPrio);
        _sprSlashB.transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1.0f);
        _sprSlashB.PlayAnim(0);
        // Hidden until InitSpritePart shows it for a fade-in of part B; _sprSlashD below is
        // handled the same way for part D.
        _sprSlashB.Hide(true);

        obj = PackedSprite.LoadFromResource(prefabName[(int)PREFAB.D_BACE]);   // スラッシュ
        _sprSlashD = PackedSprite.Instantiate(obj);
        _sprSlashD.CalcCamera = CalcCamera.GetCamera;
        _sprSlashD.anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
        _sprSlashD.transform.position = new Vector3(0f, 0f, SlashPrio);
        _sprSlashD.transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1.0f);
        _sprSlashD.PlayAnim(0);
        _sprSlashD.Hide(true);

        // The four loops differ only in the source table, the row index i and the count. Row i of
        // _sprChange and of the scroll arrays matches the PART value.
        i = 0;
        for (j = 0; j < SPR_CHANGE_A_MAX; j++)
        {
            prefab      = sprPartA[j, (int)PART_PARAM.PREFAB];
            posx        = sprPartA[j, (int)PART_PARAM.POS_X];
            posy        = sprPartA[j, (int)PART_PARAM.POS_Y];
            scrollEndY  = sprPartA[j, (int)PART_PARAM.SCROLL_END_Y];
            scrollFrame = sprPartA[j, (int)PART_PARAM.SCROLL_FRAME];

            obj = PackedSprite.LoadFromResource(prefabName[prefab]);
            _sprChange[i, j] = PackedSprite.Instantiate(obj);
            _sprChange[i, j].CalcCamera = CalcCamera.GetCamera;
            _sprChange[i, j].anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
            _sprChange[i, j].transform.position = new Vector3(posx, posy, ChangeSprPrio);
            _sprChange[i, j].transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1.0f);
            _sprChange[i, j].PlayAnim(0);
            _sprChange[i, j].Hide(true);

            // Scroll data is stored per picture, so SCROLL_CHANGE can look it up from the current
            // part and picture indexes.
            _scroll_StartY[i, j] = posy;
            _scroll_EndY[i, j] = scrollEndY;
            _scroll_Frame[i, j] = scrollFrame;
        }
        i = 1;
        for (j = 0; j < SPR_CHANGE_B_MAX; j++)
        {
            prefab      = sprPartB[j, (int)PART_PARAM.PREFAB];
            posx        = sprPartB[j, (int)PART_PARAM.POS_X];
            posy        = sprPartB[j, (int)PART_PARAM.POS_Y];
            scrollEndY  = sprPartB[j, (int)PART_PARAM.SCROLL_END_Y];
            scrollFrame = sprPartB[j, (int)PART_PARAM.SCROLL_FRAME];

            obj = PackedSprite.LoadFromResource(prefabName[prefab]);
            _sprChange[i, j] = PackedSprite.Instantiate(obj);
            _sprChange[i, j].CalcCamera = CalcCamera.GetCamera;
            _sprChange[i, j].anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
            _sprChange[i, j].transform.position = new Vector3(posx, posy, ChangeSprPrio);
            _sprChange[i, j].transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1.0f);
            _sprChange[i, j].PlayAnim(0);
            _sprChange[i, j].Hide(true);

            _scroll_StartY[i, j] = posy;
            _scroll_EndY[i, j] = scrollEndY;
            _scroll_Frame[i, j] = scrollFrame;
        }
        i = 2;
        for (j = 0; j < SPR_CHANGE_C_MAX; j++)
        {
            prefab      = sprPartC[j, (int)PART_PARAM.PREFAB];
            posx        = sprPartC[j, (int)PART_PARAM.POS_X];
            posy        = sprPartC[j, (int)PART_PARAM.POS_Y];
            scrollEndY  = sprPartC[j, (int)PART_PARAM.SCROLL_END_Y];
            scrollFrame = sprPartC[j, (int)PART_PARAM.SCROLL_FRAME];

            obj = PackedSprite.LoadFromResource(prefabName[prefab]);
            _sprChange[i, j] = PackedSprite.Instantiate(obj);
            _sprChange[i, j].CalcCamera = CalcCamera.GetCamera;
            _sprChange[i, j].anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
            _sprChange[i, j].transform.position = new Vector3(posx, posy, ChangeSprPrio);
            _sprChange[i, j].transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1.0f);
            _sprChange[i, j].PlayAnim(0);
            _sprChange[i, j].Hide(true);

            _scroll_StartY[i, j] = posy;
            _scroll_EndY[i, j] = scrollEndY;
            _scroll_Frame[i, j] = scrollFrame;
        }
        i = 3;
        for (j = 0; j < SPR_CHANGE_D_MAX; j++)
        {
            prefab      = sprPartD[j, (int)PART_PARAM.PREFAB];
            posx        = sprPartD[j, (int)PART_PARAM.POS_X];
            posy        = sprPartD[j, (int)PART_PARAM.POS_Y];
            scrollEndY  = sprPartD[j, (int)PART_PARAM.SCROLL_END_Y];
            scrollFrame = sprPartD[j, (int)PART_PARAM.SCROLL_FRAME];

            obj = PackedSprite.LoadFromResource(prefabName[prefab]);
            _sprChange[i, j] = PackedSprite.Instantiate(obj);
            _sprChange[i, j].CalcCamera = CalcCamera.GetCamera;
            _sprChange[i, j].anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
            _sprChange[i, j].transform.position = new Vector3(posx, posy, ChangeSprPrio);
            _sprChange[i, j].transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1.0f);
            _sprChange[i, j].PlayAnim(0);
            _sprChange[i, j].Hide(true);

            _scroll_StartY[i, j] = posy;
            _scroll_EndY[i, j] = scrollEndY;
            _scroll_Frame[i, j] = scrollFrame;
        }

        for (j=0; j<NAME_MAX; j++)
        {
            // NAME_00 + j covers prefab indexes 26 to 36 for j from 0 to 10.
            obj = PackedSprite.LoadFromResource(prefabName[(int)PREFAB.NAME_00 + j]);
            _sprName[j] = PackedSprite.Instantiate(obj);
            _sprName[j].CalcCamera = CalcCamera.GetCamera;
            _sprName[j].anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
            _sprName[j].transform.position = new Vector3(0f, 0f, NamePrio);
            _sprName[j].transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1.0f);
            _sprName[j].PlayAnim(0);
            _sprName[j].Hide(true);
        }

        // Every pooled text line starts free, empty and hidden. Tsk_FontRoll sets its text and
        // position when it claims a slot.
        for (j=0; j<TEXT_NAME_MAX; j++)
        {
            _textNameFlag[j] = false;
            _textName[j] = getInstantiate();
            _textName[j].CalcCamera = CalcCamera.GetCamera;
            _textName[j].SetCharacterSize(_textsize);
            _textName[j].transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1.0f);
            _textName[j].Text = string.Empty;
            _textName[j].SetAlignment(SpriteText.Alignment_Type.Left);
            _textName[j].SetAnchor(SpriteText.Anchor_Pos.Upper_Left);
            _textName[j].Hide(true);
        }
    }

    /// <summary>
    /// Two-phase fade driver that runs every frame. In IDLE, a pending IN or OUT request sets the
    /// start value and speed, and fade-ins also make their sprites visible. In MAIN, _fadeColor is
    /// stepped by deltaTime-scaled speed and written into the sprites. At the end, the request is
    /// cleared, and after a fade-out the faded sprites are hidden and their indexes advance.
    /// </summary>
    private void FadeMain()
    {

        switch (_fadePhase)
        {
            case FADE_PHASE.IDLE:
                // Fade-in setup: _fadeColor starts at 0 and each target sprite is set to
                // transparent black before being shown, so it does not flash at its previous
                // color.
                if (_fadeFlag == FADE_FLAG.IN)
                {   // フェードイン

                    switch (_fadeKind)
                    {
                        case FADE_KIND.CHANGE:
                            _fadeColor = 0;
                            _fadeColorV = fadeSpeed[(int)_fadeSpeed];
                            _sprChange[_partNumber, _changeNumber].Color = new Color(0f, 0f, 0f, 0f);
                            _sprChange[_partNumber, _changeNumber].Hide(false);
                            break;
                        case FADE_KIND.NAME:
                            _fadeColor = 0;
                            _fadeColorV = fadeSpeed[(int)_fadeSpeed];
                            _sprName[_nameNumber].Color = new Color(0f, 0f, 0f, 0f);
                            _sprName[_nameNumber].Hide(false);
                            break;
                        case FADE_KIND.CHANGE_NAME:
                            _fadeColor = 0;
                            _fadeColorV = fadeSpeed[(int)_fadeSpeed];
                            _sprChange[_partNumber, _changeNumber].Color = new Color(0f, 0f, 0f, 0f);
                            _sprChange[_partNumber, _changeNumber].Hide(false);
                            _sprName[_nameNumber].Color = new Color(0f, 0f, 0f, 0f);
                            _sprName[_nameNumber].Hide(false);
                            break;
                        // The PART kind delegates to InitSpritePart. That resets _changeNumber to
                        // 0 and shows the first picture of the current part and its overlay.
                        case FADE_KIND.PART:
                            _fadeColor = 0;
                            _fadeColorV = fadeSpeed[(int)_fadeSpeed];
                            InitSpritePart();
                            break;
                    }
                    _fadePhase = FADE_PHASE.MAIN;

                }
                else if (_fadeFlag == FADE_FLAG.OUT)
                {   // フェードアウト
                    // Fade-out setup only sets _fadeColor to 1; the sprites are already visible
                    // from their fade-in.
                    switch (_fadeKind)
                    {
                        case FADE_KIND.CHANGE:
                            _fadeColor = 1;
                            _fadeColorV = fadeSpeed[(int)_fadeSpeed];
                            break;
                        case FADE_KIND.NAME:
                            _fadeColor = 1;
                            _fadeColorV = fadeSpeed[(int)_fadeSpeed];
                            break;
                        case FADE_KIND.CHANGE_NAME:
                            _fadeColor = 1;
                            _fadeColorV = fadeSpeed[(int)_fadeSpeed];
                            break;
                        case FADE_KIND.PART:
                            _fadeColor = 1;
                            _fadeColorV = fadeSpeed[(int)_fadeSpeed];
                            break;
                        case FADE_KIND.PART_NAME:
                            _fadeColor = 1;
                            _fadeColorV = fadeSpeed[(int)_fadeSpeed];
                            break;
                    }
                    _fadePhase = FADE_PHASE.MAIN;
                }
                break;

            case FADE_PHASE.MAIN:
                if(_fadeFlag==FADE_FLAG.IN)
                {   // フェードイン
                    switch (_fadeKind)
                    {
                        case FADE_KIND.CHANGE:
                            // At 60 fps with NORMAL speed, each frame adds 0.0625, so 1.0 is
                            // reached on the 16th frame and clamped there.
                            _fadeColor += _fadeColorV * (Time.deltaTime * DELTA_SEC);
                            if (_fadeColor >= 1.0f)
                            {
                                _fadeColor = 1.0f;

                                _fadeFlag = FADE_FLAG.NON;
                                _fadePhase = FADE_PHASE.IDLE;
                            }
                            // Both RGB and alpha follow the ramp, so the picture brightens from
                            // black while becoming opaque.
                            _sprChange[_partNumber, _changeNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            break;
                        case FADE_KIND.NAME:
                            _fadeColor += _fadeColorV * (Time.deltaTime * DELTA_SEC);
                            if (_fadeColor >= 1.0f)
                            {
                                _fadeColor = 1.0f;

                                _fadeFlag = FADE_FLAG.NON;
                                _fadePhase = FADE_PHASE.IDLE;
                            }
                            _sprName[_nameNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            break;
                        case FADE_KIND.CHANGE_NAME:
                            _fadeColor += _fadeColorV * (Time.deltaTime * DELTA_SEC);
                            if (_fadeColor >= 1.0f)
                            {
                                _fadeColor = 1.0f;

                                _fadeFlag = FADE_FLAG.NON;
                                _fadePhase = FADE_PHASE.IDLE;
                            }
                            _sprChange[_partNumber, _changeNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            _sprName[_nameNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            break;
                        case FADE_KIND.PART:
                            _fadeColor += _fadeColorV * (Time.deltaTime * DELTA_SEC);
                            if (_fadeColor >= 1.0f)
                            {
                                _fadeColor = 1.0f;

                                _fadeFlag = FADE_FLAG.NON;
                                _fadePhase = FADE_PHASE.IDLE;
                            }
                            _sprChange[_partNumber, _changeNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            // The overlay keeps alpha 1 and only its RGB ramps, so it fades from
                            // solid black to full color rather than from transparent.
                            if(_partNumber==(int)PART.B)
                            {
                                _sprSlashB.Color = new Color(_fadeColor, _fadeColor, _fadeColor, 1.0f);
                            }
                            else if (_partNumber == (int)PART.D)
                            {
                                _sprSlashD.Color = new Color(_fadeColor, _fadeColor, _fadeColor, 1.0f);
                            }
                            break;
                    }
                }
                else if (_fadeFlag == FADE_FLAG.OUT)
                {   // フェードアウト
                    switch (_fadeKind)
                    {
                        case FADE_KIND.CHANGE:
                            // Same ramp run downward, clamped at 0.
                            _fadeColor -= _fadeColorV * (Time.deltaTime * DELTA_SEC);
                            if (_fadeColor <= 0f)
                            {
                                _fadeColor = 0f;

                                _fadeFlag = FADE_FLAG.NON;
                                _fadePhase = FADE_PHASE.IDLE;
                            }
                            _sprChange[_partNumber, _changeNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            // Once the ramp ends, the picture is hidden and the index moves on;
                            // the next FADEIN_CHANGE then shows the following picture. Example: in
                            // part B, index 5 steps to 6 and wraps to 0.
                            if (_fadeFlag == FADE_FLAG.NON)
                            {
                                _sprChange[_partNumber, _changeNumber].Hide(true);
                                Next_changeNumber();
                            }
                            break;
                        case FADE_KIND.NAME:
                            _fadeColor -= _fadeColorV * (Time.deltaTime * DELTA_SEC);
                            if (_fadeColor <= 0f)
                            {
                                _fadeColor = 0f;

                                _fadeFlag = FADE_FLAG.NON;
                                _fadePhase = FADE_PHASE.IDLE;
                            }
                            _sprName[_nameNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            if (_fadeFlag == FADE_FLAG.NON)
                            {
                                _sprName[_nameNumber].Hide(true);
                                Next_nameNumber();
                            }
                            break;
                        // The picture and the name share one ramp and finish together; each is
                        // then hidden and its own index advances.
                        case FADE_KIND.CHANGE_NAME:
                            _fadeColor -= _fadeColorV * (Time.deltaTime * DELTA_SEC);
                            if (_fadeColor <= 0f)
                            {
                                _fadeColor = 0f;

                                _fadeFlag = FADE_FLAG.NON;
                                _fadePhase = FADE_PHASE.IDLE;
                            }
                            _sprChange[_partNumber, _changeNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            if (_fadeFlag == FADE_FLAG.NON)
                            {
                                _sprChange[_partNumber, _changeNumber].Hide(true);
                                Next_changeNumber();
                            }
                            _sprName[_nameNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            if (_fadeFlag == FADE_FLAG.NON)
                            {
                                _sprName[_nameNumber].Hide(true);
                                Next_nameNumber();
                            }
                            break;
                        // Next_partNumber also resets _changeNumber to 0, so the next FADEIN_PART
                        // starts at the first picture of the new part.
                        case FADE_KIND.PART:
                            _fadeColor -= _fadeColorV * (Time.deltaTime * DELTA_SEC);
                            if (_fadeColor <= 0f)
                            {
                                _fadeColor = 0f;

                                _fadeFlag = FADE_FLAG.NON;
                                _fadePhase = FADE_PHASE.IDLE;
                            }
                            _sprChange[_partNumber, _changeNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            if (_fadeFlag == FADE_FLAG.NON)
                            {
                                _sprChange[_partNumber, _changeNumber].Hide(true);
                                Next_partNumber();
                            }

                            if (_partNumber == (int)PART.B)
                            {
                                _sprSlashB.Color = new Color(_fadeColor, _fadeColor, _fadeColor, 1.0f);
                                if (_fadeFlag == FADE_FLAG.NON)
                                {
                                    _sprSlashB.Hide(true);
                                }
                            }
                            else if (_partNumber == (int)PART.D)
                            {
                                _sprSlashD.Color = new Color(_fadeColor, _fadeColor, _fadeColor, 1.0f);
                                if (_fadeFlag == FADE_FLAG.NON)
                                {
                                    _sprSlashD.Hide(true);
                                }
                            }
                            break;
                        // Completion advances both the part (resetting the picture index) and the
                        // name index, wrapping from 10 back to 0.
                        case FADE_KIND.PART_NAME:
                            _fadeColor -= _fadeColorV * (Time.deltaTime * DELTA_SEC);
                            if (_fadeColor <= 0f)
                            {
                                _fadeColor = 0f;

                                _fadeFlag = FADE_FLAG.NON;
                                _fadePhase = FADE_PHASE.IDLE;
                            }
                            _sprChange[_partNumber, _changeNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            _sprName[_nameNumber].Color = new Color(_fadeColor, _fadeColor, _fadeColor, _fadeColor);
                            if (_fadeFlag == FADE_FLAG.NON)
                            {
                                _sprChange[_partNumber, _changeNumber].Hide(true);
                                Next_partNumber();
                                _sprName[_nameNumber].Hide(true);
                                Next_nameNumber();
                            }

                            if (_partNumber == (int)PART.B)
                            {
                                _sprSlashB.Color = new Color(_fadeColor, _fadeColor, _fadeColor, 1.0f);
                                if (_fadeFlag == FADE_FLAG.NON)
                                {
                                    _sprSlashB.Hide(true);
                                }
                            }
                            else if (_partNumber == (int)PART.D)
                            {
                                if (_fadeFlag == FADE_FLAG.NON)
                                {
                                    _sprSlashD.Hide(true);
                                }
                            }
                            break;
                        
                    }
                }
                break;
        }

    }

    /// <summary>
    /// パーツのスプライトを初期化
    /// </summary>
    private void InitSpritePart()
    {
        // Starts each part from its first picture and hides both overlays. The current part's
        // picture is set to transparent black and shown, ready for the PART ramp in FadeMain.
        _changeNumber = 0;

        // スラッシュ削除
        _sprSlashB.Hide(true);
        _sprSlashD.Hide(true);

        _sprChange[_partNumber, _changeNumber].Color = new Color(0f, 0f, 0f, 0f);
        _sprChange[_partNumber, _changeNumber].Hide(false);

        if (_partNumber == (int)PART.B)
        {
            // Opaque black with RGB at 0 matches the start of the ramp that FadeMain applies to
            // the overlay.
            _sprSlashB.Color = new Color(0f, 0f, 0f, 1f);   // 0秒でフェードな感じ

            _sprSlashB.Hide(false);

        }
        else if (_partNumber == (int)PART.D)
        {
            _sprSlashD.Color = new Color(0f, 0f, 0f, 1f);   // 0秒でフェードな感じ

            _sprSlashD.Hide(false);

        }
    }

    /// <summary>
    /// 次のパートナンバーへ
    /// </summary>
    private void Next_partNumber()
    {

        // Wraps from D (3) to A (0). The picture index is reset every time, because the old index
        // may exceed the next part's count.
        _partNumber++;
        _changeNumber = 0;

        if (_partNumber >= (int)PART.MAX)
        {
            _partNumber = 0;
        }

    }

    /// <summary>
    /// 次のパート変化ナンバーへ
    /// </summary>
    private void Next_changeNumber()
    {

        // Each part wraps at its own count. Example: part C at index 3 steps to 4, which equals
        // SPR_CHANGE_C_MAX, so it wraps to 0.
        _changeNumber++;

        switch(_partNumber)
        {
            case 0:
                if (_changeNumber >= SPR_CHANGE_A_MAX)
                {
                    _changeNumber = 0;
                }
                break;
            case 1:
                if (_changeNumber >= SPR_CHANGE_B_MAX)
                {
                    _changeNumber = 0;
                }
                break;
            case 2:
                if (_changeNumber >= SPR_CHANGE_C_MAX)
                {
                    _changeNumber = 0;
                }
                break;
            case 3:
                if (_changeNumber >= SPR_CHANGE_D_MAX)
                {
                    _changeNumber = 0;
                }
                break;
        }


    }

    /// <summary>
    /// 次の名前ナンバーへ
    /// </summary>
    private void Next_nameNumber()
    {

        // Example: index 10 steps to 11, which reaches NAME_MAX, so it wraps to 0.
        _nameNumber++;

        if (_nameNumber >= NAME_MAX)
        {
            _nameNumber = 0;
        }

    }

    private void Sub_Staff_Init()
    {

		// Resets the command cursor and the clock so the table starts from its first row.
		_subEndFlag = false;

		_commandIndex = 0;

		_totalFrame = 0;
		_commandFrame = 0;

		// The first row fires when _totalFrame reaches its frame value, which is 30, half a second
		// after start.
		_commandFrame = commandList[_commandIndex, (int)COMMAND_PARAM.FRAME];

        // The BGM starts here. ExitStaff stops it at the end.
        SoundManager.PlayBGM(SoundManager.eBGMLabel.title);
	}
    /// <summary>
    /// スタッフロールシーケンスのサブ状態メイン処理
    /// </summary>
    private void Sub_Staff_Main()
    {

		// Stops all command processing after ALL_END.
		if (SeqSub_IsEmpty()) return;

		// At most one row runs per Update. If a long frame jumps past two frame values, the second
		// row fires on the next Update.
		if (_totalFrame >= _commandFrame)
        {		// 次のコマンドを実行

            int command = commandList[_commandIndex, (int)COMMAND_PARAM.COMMAND];

            // Traced from picture and name indexes of 0: part A appears at frame 30 and reaches
            // A_R40 and name 10 by 2400. FADEOUT_PART_NAME at 2650 moves to part B and wraps the
            // name to 0. Part C arrives at 6900, and C_10 and C_20 each get a SCROLL_CHANGE. Part
            // D arrives at 7860 and shows D_17 at 17400. The screen fades to black at 18120 and
            // ALL_END runs at 18180.
            switch (command)
            {
                // FADEOUT_CHANGE
                case (int)COMMAND.FADEOUT_CHANGE:
                    _fadeFlag = FADE_FLAG.OUT;
                    _fadeKind = FADE_KIND.CHANGE;
                    // The PARAM column holds a FADE_SPEED value, later used as an index into
                    // fadeSpeed. It must be 0, 1 or 2.
                    _fadeSpeed = (FADE_SPEED)commandList[_commandIndex, (int)COMMAND_PARAM.PARAM];
                    break;
                // FADEIN_CHANGE
                case (int)COMMAND.FADEIN_CHANGE:
                    _fadeFlag = FADE_FLAG.IN;
                    _fadeKind = FADE_KIND.CHANGE;
                    _fadeSpeed = (FADE_SPEED)commandList[_commandIndex, (int)COMMAND_PARAM.PARAM];
                    break;
                // FADEOUT_NAME
                case (int)COMMAND.FADEOUT_NAME:
                    _fadeFlag = FADE_FLAG.OUT;
                    _fadeKind = FADE_KIND.NAME;
                    _fadeSpeed = (FADE_SPEED)commandList[_commandIndex, (int)COMMAND_PARAM.PARAM];
                    break;
                // FADEIN_NAME
                case (int)COMMAND.FADEIN_NAME:
                    _fadeFlag = FADE_FLAG.IN;
                    _fadeKind = FADE_KIND.NAME;
                    _fadeSpeed = (FADE_SPEED) commandList[_commandIndex, (int)COMMAND_PARAM.PARAM];
                    break;
                // FADEOUT_CHANGE_NAME
                case (int)COMMAND.FADEOUT_CHANGE_NAME:
                    _fadeFlag = FADE_FLAG.OUT;
                    _fadeKind = FADE_KIND.CHANGE_NAME;
                    _fadeSpeed = (FADE_SPEED)commandList[_commandIndex, (int)COMMAND_PARAM.PARAM];
                    break;
                // FADEIN_CHANGE_NAME
                case (int)COMMAND.FADEIN_CHANGE_NAME:
                    _fadeFlag = FADE_FLAG.IN;
                    _fadeKind = FADE_KIND.CHANGE_NAME;
                    _fadeSpeed = (FADE_SPEED)commandList[_commandIndex, (int)COMMAND_PARAM.PARAM];
                    break;
                // FADEOUT_PART
                case (int)COMMAND.FADEOUT_PART:
                    _fadeFlag = FADE_FLAG.OUT;
                    _fadeKind = FADE_KIND.PART;
                    _fadeSpeed = (FADE_SPEED)commandList[_commandIndex, (int)COMMAND_PARAM.PARAM];
                    break;
                // FADEIN_PART
                case (int)COMMAND.FADEIN_PART:
                    _fadeFlag = FADE_FLAG.IN;
                    _fadeKind = FADE_KIND.PART;
                    _fadeSpeed = (FADE_SPEED)commandList[_commandIndex, (int)COMMAND_PARAM.PARAM];
                    break;
                // FADEOUT_PART_NAME
                case (int)COMMAND.FADEOUT_PART_NAME:
                    _fadeFlag = FADE_FLAG.OUT;
                    _fadeKind = FADE_KIND.PART_NAME;
                    _fadeSpeed = (FADE_SPEED)commandList[_commandIndex, (int)COMMAND_PARAM.PARAM];
                    break;

                // SCROLL_CHANGE
                case (int)COMMAND.SCROLL_CHANGE:
                    // Scrolls the current picture from its table start Y to its end Y over its
                    // table time, with X fixed at 0. The row's PARAM is not used.
                    BgScroll_Set(_partNumber, _changeNumber, 0, _scroll_StartY[_partNumber, _changeNumber], 0, _scroll_EndY[_partNumber, _changeNumber], _scroll_Frame[_partNumber, _changeNumber]);
                    break;

                // SCROLL_TEXT_NAME
                case (int)COMMAND.SCROLL_TEXT_NAME:
                    // Kind 0 rolls 20 lines and any other kind rolls 55. Start does not reset
                    // _textNumber, so the second roll continues from 20 and spawns 35 more.
                    int kind = commandList[_commandIndex, (int) COMMAND_PARAM.PARAM];
                    if (kind == 0)
                    {
                        FontRoll_Set(TEXT_NAME_POS_X, kind, 0.5f, 20);
                    }
                    else
                    {
                        FontRoll_Set(TEXT_NAME_POS_X, kind, 0.5f, 55);
                    }
                    break;
                // FADEOUT_ALL
                case (int)COMMAND.FADEOUT_ALL:
                    // Fades the whole screen to black over FadeDuration.
                    FadeoutToBlack();
                    break;
                // ALL_END
                case (int)COMMAND.ALL_END:
                    // The flag is set before ExitStaff, so later Updates return early in
                    // Sub_Staff_Main.
                    _subEndFlag = true;
                    ExitStaff();
                    break;

            }

			// Skipped after ALL_END, so the cursor never moves past the last row of commandList.
			if (!_subEndFlag)
            {
				_commandIndex++;
				// The next row's frame value becomes the new threshold.
				_commandFrame = commandList[_commandIndex, (int)COMMAND_PARAM.FRAME];
			}

		}

		// The clock advances after the check, so on the first Update it still compares 0 against
		// the first row's frame value.
		_totalFrame += Time.deltaTime * DELTA_SEC;


	}
    private void Sub_Staff_Term()
    {
	}


    #region Tsk_BgScroll
    private void InitBgScroll()
    {

        // The scroll helper starts idle; its Update does nothing until BgScroll_Set calls Start.
        _bgScroll = new Tsk_BgScroll();
        _bgScroll.Init();

    }
    private void UpdateBgScroll()
    {
        _bgScroll.Update();
    }

    private void EndBgScroll()
    {
        _bgScroll.End();
    }

    private void BgScroll_Set(int partNum, int changeNum, int StartX, int StartY, int EndX, int EndY, int scrollTime)
    {

        // Hands the Staff instance to the helper so it can move _sprChange of the given part and
        // picture.
        _bgScroll.Start(this, partNum, changeNum, StartX, StartY, EndX, EndY, scrollTime);


    }

    /// <summary>
    /// Moves one picture sprite in a straight line between two points over a time given in frame
    /// units. It writes the new position into the parent's _sprChange every frame while active.
    /// </summary>
    private class Tsk_BgScroll
    {
        private bool _bgScrollMainFlag;

        private Staff _parent;

        private int _StartX;
        private int _StartY;
        private int _EndX;
        private int _EndY;

        private int _Time;

        private float _PosX;
        private float _PosY;

        private float _MoveX;
        private float _MoveY;

        /// <summary>
        /// _Cnt counts calls since Start, and is only tested against 0. _deltaCnt sums real seconds
        /// and ends the move.
        /// </summary>
        private int _Cnt;
        private float _deltaCnt;

        private int _Limit;

        private int _partNum;
        private int _changeNum;

        public Tsk_BgScroll()
        {

        }

        public void Init()
        {
            S_FuncInit();
        }

        public void Start(Staff parent, int partNum, int changeNum, int StartX, int StartY, int EndX, int EndY, int scrollTime)
        {

            // パラメータ受け渡し
            _parent = parent;

            // A new Start replaces any scroll in progress, because the target sprite and all
            // parameters are overwritten.
            _partNum = partNum;
            _changeNum = changeNum;

            _StartX = StartX;
            _StartY = StartY;
            _EndX = EndX;
            _EndY = EndY;
            _Time = scrollTime;

            // Resetting _Cnt makes the next S_FuncMain compute the step again from the new
            // endpoints.
            _Cnt = 0;
            _deltaCnt = 0;

            _bgScrollMainFlag = true;
        }

        public void Update()
        {
            S_FuncMain();
        }

        public void End()
        {
        }

        private void S_FuncInit()
        {
            _Cnt = 0;
            _deltaCnt = 0;

            _bgScrollMainFlag = false;
        }
        private void S_FuncMain()
        {
            // Idle until Start, and again after the end position has been written.
            if (!_bgScrollMainFlag) return;

            if (_Cnt == 0)
            {
                // First call after Start: the position is set to the start and the per-frame step
                // is computed.
                _Limit = _Time;

                _PosX = _StartX;
                _PosY = _StartY;

                // _PosX is float, so the subtraction and division are in float. For C_10: (-670 -
                // -270) / 270 = -1.48 per frame on Y, and 0 on X.
                _MoveX = ((_EndX - _PosX) / _Time);
                _MoveY = ((_EndY - _PosY) / _Time);

                _deltaCnt = 0;
            }

            // _deltaCnt holds seconds, so multiplying by 60 compares it with the frame-unit limit.
            // For 270 frames the move ends after 4.5 seconds of accumulated deltaTime, and the
            // position snaps exactly to the end.
            if (_deltaCnt * DELTA_SEC >= _Limit)
            {
                _PosX = _EndX;
                _PosY = _EndY;

                _bgScrollMainFlag = false;
            }
            else
            {
                // The step is scaled by deltaTime times 60, the same frame-unit rule as the fades.
                _PosX += _MoveX * (Time.deltaTime * DELTA_SEC);
                _PosY += _MoveY * (Time.deltaTime * DELTA_SEC);

                // Clamps on each axis in the direction of travel, so a long frame cannot carry the
                // sprite past its end point before the time check stops it.
                if (_MoveX >= 0)
                {
                    if (_PosX > _EndX)
                    {
                        _PosX = _EndX;
                    }
                }
                else
                {
                    if (_PosX < _EndX)
                    {
                        _PosX = _EndX;
                    }
                }

                if (_MoveY >= 0)
                {
                    if (_PosY > _EndY)
                    {
                        _PosY = _EndY;
                    }
                }
                else
                {
                    if (_PosY < _EndY)
                    {
                        _PosY = _EndY;
                    }
                }


            }


            // The sprite keeps its z of ChangeSprPrio, and X and Y are used as world coordinates.
            VMReg_SetBGOfs(_PosX, _PosY);

            _Cnt++;
            // _deltaCnt is added after the position update, so the first call always takes one
            // step from the start point.
            _deltaCnt += Time.deltaTime;

        }

        private void VMReg_SetBGOfs(float PosX, float PosY)
        {

            // Writes the parent's sprite directly; the part and picture are fixed when Start is
            // called.
            _parent._sprChange[_partNum, _changeNum].transform.position = new Vector3(PosX, PosY, ChangeSprPrio);

        }


    }
    #endregion Tsk_BgScroll

    #region Tsk_FontRoll
    private void InitFontRoll()
    {

        // The roll helper starts idle; its Update does nothing until FontRoll_Set calls Start.
        _fontRoll = new Tsk_FontRoll();
        _fontRoll.Init();

    }
    private void UpdateFontRoll()
    {

        _fontRoll.Update();

    }

    private void EndFontRoll()
    {

        _fontRoll.End();

    }

    private void FontRoll_Set(int posX, int kind, float speed, int textNumberMax)
    {

        // Passes the parent instance so the helper can use its text pool and _textNumber counter.
        _fontRoll.Start(this, posX, kind, speed, textNumberMax);

    }

    /// <summary>
    /// Spawns text lines from the parent's pool at fixed vertical spacing while the parent's
    /// _textNumber is below the maximum. Each active line moves upward on screen until it passes
    /// the end Y and its slot is freed. The roll deactivates on the first frame with no active
    /// line, which ends it after the last line leaves.
    /// </summary>
    private class Tsk_FontRoll
    {
        /// <summary>
        /// Layout Y values with y measured downward. On narrow screens calcoffset turns 656 into
        /// world Y -504 and -64 into 576, so lines rise from below the view to above it.
        /// </summary>
        private const int TEXT_NAME_START_Y         = 656;
        private const int TEXT_NAME_END_Y           = -64;
        /// <summary>
        /// Spacing in layout units. At speed 0.5 per frame a new line appears every 144 frames (2.4
        /// s), and a line needs over 1440 frames to travel from 656 past -64.
        /// </summary>
        private const int TEXT_NAME_INTERVAL_Y      = 72;

        private bool _fontRollMainFlag;

        private Staff _parent;

        private int _posX;
        private int _kind;
        private float _speed;

        private int _textNumberMax;

        private int _Limit;

        private float _textNameIntervalY;

        public Tsk_FontRoll()
        {

        }

        public void Init()
        {
            S_FuncInit();
        }

        public void Start(Staff parent, int posX, int kind, float speed, int textNumberMax)
        {

            // パラメータ受け渡し
            _parent = parent;

            _posX = posX;
            _kind = kind;
            _speed = speed;

            _textNumberMax = textNumberMax;

            // Zero lets the first line spawn on the first S_FuncMain after Start.
            _textNameIntervalY = 0;

            // Start does not reset the parent's _textNumber, so the count carries over from any
            // previous roll.
            _fontRollMainFlag = true;
        }

        public void Update()
        {
            S_FuncMain();
        }

        public void End()
        {
            S_FuncTerm();
        }

        // 空いているテキストネームNoを取得
        private int GetTextNameIndex()
        {

            // Returns the first free slot, or -1 when all TEXT_NAME_MAX slots are in use. The
            // spawn is then skipped and retried next frame, because the interval stays at or below
            // zero.
            int i;

            for (i=0; i<TEXT_NAME_MAX; i++)
            {
                if (_parent._textNameFlag[i] == false)
                {
                    return i;
                }
            }

            return -1;
        }

        private void S_FuncInit()
        {
            _fontRollMainFlag = false;
        }
        private void S_FuncMain()
        {

            // Each frame, in order: maybe spawn a line, reposition and expire active lines, check
            // for the end, then move lines and the spawn timer by speed times frame units.
            bool isEnd = true;

            if (!_fontRollMainFlag) return;

            int i;

            // テキストネーム出現判定
            if (_textNameIntervalY <= 0 && _parent._textNumber < _textNumberMax)
            {

                // A spawn needs the spacing counter to be used up and lines left in this roll's
                // quota.
                int textNameIndex = GetTextNameIndex();

                if (textNameIndex != -1)
                {
                    // The counter is set, not added to. Any overshoot below zero is dropped, so
                    // the spacing is at least 72 units.
                    _textNameIntervalY = TEXT_NAME_INTERVAL_Y;

                    _parent._textNameFlag[textNameIndex] = true;

                    _parent._textNameX[textNameIndex] = _posX;
                    _parent._textNameY[textNameIndex] = TEXT_NAME_START_Y;

                    string color;
                    // The color tag cycles with _textNumber modulo 3, so consecutive lines take
                    // the three tags in turn.
                    if (_parent._textNumber % 3 == 0)
                    {
                        color = "[#" + "FF0000" + "]";
                    }
                    else if (_parent._textNumber % 3 == 1)
                    {
                        color = "[#" + "FFFFFF" + "]";
                    }
                    else
                    {
                        color = "[#" + "FFFF00" + "]";
                    }

                    if (_kind == 0)
                    {
                        // Both kinds show message 4 + _textNumber, with the color tag in front of
                        // the text. The first roll uses messages 4 to 23 and the second 24 to 58.
                        _parent._textName[textNameIndex].Text = color + MENU_RESULT_.GetMessage(4 + _parent._textNumber);
                    }
                    else
                    {
                        _parent._textName[textNameIndex].Text = color + MENU_RESULT_.GetMessage(4 + _parent._textNumber);
                    }

                    // Placed at the start Y right away, so the line does not appear at a stale
                    // position from an earlier use of the slot.
                    _parent._textName[textNameIndex].transform.position = Staff.calcoffset(new Vector3(_posX, _parent._textNameY[textNameIndex], TextNamePrio));
                    _parent._textName[textNameIndex].Hide(false);

                    // Counting here makes the next spawn read the next message and color.
                    _parent._textNumber++;
                }
            }

            // テキストネーム更新
            for (i=0;i< TEXT_NAME_MAX; i++)
            {
                // Expiry uses the Y from before this frame's move. The line is hidden and its slot
                // freed, but it is still repositioned below.
                if (_parent._textNameFlag[i])
                {
                    // Y座標が終端に到達してたら表示を消す
                    if (_parent._textNameY[i] < TEXT_NAME_END_Y)
                    {
                        _parent._textNameFlag[i] = false;
                        _parent._textName[i].Hide(true);
                    }


                    _parent._textName[i].transform.position = Staff.calcoffset(new Vector3(_posX, _parent._textNameY[i], TextNamePrio));

                }
            }


            // Tsk_FontRoll終了判定

            // テキストネーム消え終わったかチェック １つでも残っていたら終了しない
            for (i = 0; i < TEXT_NAME_MAX; i++)
            {
                // The roll ends on the first frame with no active line. A spawn earlier in the
                // same frame counts as active, so the roll cannot end before its first line
                // appears.
                if (_parent._textNameFlag[i] == true)
                {
                    isEnd = false;
                    break;
                }
            }


            if (isEnd == true)
            {
                // 終了
                _fontRollMainFlag = false;
            }

                // テキストネーム更新処理
            for (i = 0; i < TEXT_NAME_MAX; i++)
            {
                // Moving after positioning means a line is drawn at the Y computed on the previous
                // frame. Free slots are not moved.
                if (_parent._textNameFlag[i])
                {
                    _parent._textNameY[i] -= _speed * (Time.deltaTime * DELTA_SEC);
                }
            }

            // Keeps decreasing even while no spawn is possible, so the next spawn happens as soon
            // as the quota or pool allows.
            _textNameIntervalY -= _speed * (Time.deltaTime * DELTA_SEC);

        }

        private void S_FuncTerm()
        {



        }

    }
    #endregion Tsk_FontRoll
}
