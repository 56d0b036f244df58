/// <summary>
/// Holds a static table of small integer arrays, one for each item pickup spot. The arrays are
/// grouped by a letter prefix (e, r, b, m), a two-digit group number (01 to 07, or only 01 for m)
/// and a slot from itm01 to itm10. Every array opens with 0 and closes with 86. By the code ranges
/// listed below, 0 is the variable-name slot, 86 is in the one-time band, and any values between
/// them come from the flag bands or other one-time codes. The class has no methods, so reading code
/// decides how each sequence is applied. Because readonly binds only the field, each array is one
/// shared instance whose elements stay writable, so a change made through a field is seen by every
/// reader.
/// </summary>
public class Event_w_ItemGet
{
	// 0: Variable Name
	// 1-9: Flag One
	// 10-19: Flag Two
	// 20-29: Flag Three
	// 30-39: Flag Four
	// 40-49: Flag Five
	// 50-59: Flag Six
	// 60-69: Flag Seven
	// 70-79: RLD Save
	// 80-89: one-time

	public static readonly int[] e_01_itm01 = {0, 86}; // 序盤　最初の山城塔いり口
	/// <summary>
	/// Same two-value sequence as e_01_itm01 above. Slots itm02 to itm10 of this group differ only
	/// by the spot named in their notes, and e_01_itm07 and e_01_itm08 even carry the same note
	/// while staying separate arrays.
	/// </summary>
	public static readonly int[] e_01_itm02 = {0, 86}; // 序盤　セーブした土間
	public static readonly int[] e_01_itm03 = {0, 86}; // 序盤　アモンの部屋
	public static readonly int[] e_01_itm04 = {0, 86}; // 序盤　冒頭の岩場
	public static readonly int[] e_01_itm05 = {0, 86}; // 序盤　墓参りの墓石前
	public static readonly int[] e_01_itm06 = {0, 86}; // 序盤　山城で分かれ道
	public static readonly int[] e_01_itm07 = {0, 86}; // 序盤　セーブ土間の２階
	public static readonly int[] e_01_itm08 = {0, 86}; // 序盤　セーブ土間の２階
	public static readonly int[] e_01_itm09 = {0, 86}; // 序盤　黒ずくめの巣二階　あおなが手前
	public static readonly int[] e_01_itm10 = {0, 86}; // 序盤　村の井戸ereajump

	/// <summary>
	/// The first three slots of group e_02 put 88 between the leading 0 and the closing 86, so each
	/// is three values long. By the code ranges, 88 is another one-time code, which gives these
	/// spots two one-time entries where most have one.
	/// </summary>
	public static readonly int[] e_02_itm01 = {0, 88, 86}; // エナルの最初の牢屋
	public static readonly int[] e_02_itm02 = {0, 88, 86}; // エナル２番目の牢屋
	public static readonly int[] e_02_itm03 = {0, 88, 86}; // エナルの３つ目の牢屋
	/// <summary>
	/// From here through itm10 the group goes back to the plain {0, 86} pair.
	/// </summary>
	public static readonly int[] e_02_itm04 = {0, 86}; // エナル　地下室
	public static readonly int[] e_02_itm05 = {0, 86}; // エナル　大学室
	public static readonly int[] e_02_itm06 = {0, 86}; // エナル　警備室
	public static readonly int[] e_02_itm07 = {0, 86}; // エナル　貯蔵庫
	public static readonly int[] e_02_itm08 = {0, 86}; // エナル　書斎からのオワタ部屋　上階
	public static readonly int[] e_02_itm09 = {0, 86}; // エナル　書斎からのオワタ部屋　下階
	public static readonly int[] e_02_itm10 = {0, 86}; // エナル　書斎からのオワタ部屋　最奥

	/// <summary>
	/// The longest sequence in the table, with six values: 84 from the one-time band, then 21 and
	/// 20 from the Flag Three band (20-29) with 10 from the Flag Two band (10-19) between them,
	/// then the closing 86. A reader that walks the array by index meets 21, 10, 20 in that order,
	/// so reordering the middle changes the sequence it receives.
	/// </summary>
	public static readonly int[] e_03_itm01 = {0, 84, 21, 10, 20, 86}; // 城の中　バティストの部屋（全部アトリエに集まるかどうか）
	public static readonly int[] e_03_itm02 = {0, 86}; // 城　アトリエからバティスト部屋への扉
	public static readonly int[] e_03_itm03 = {0, 86}; // 城　アトリエからバティスト部屋への扉
	/// <summary>
	/// Five values: 63 and 60 both fall in the Flag Seven band (60-69), followed by 89 from the
	/// one-time band before the closing 86. No other entry in the class uses 89.
	/// </summary>
	public static readonly int[] e_03_itm04 = {0, 63, 60, 89, 86}; // 城　最奥　リサ＝カルター
	public static readonly int[] e_03_itm05 = {0, 86}; // 城　アトリエの扉の前
	public static readonly int[] e_03_itm06 = {0, 86}; // 城　キースの机
	public static readonly int[] e_03_itm07 = {0, 86}; // 城　ルイ＝モヴェの机
	public static readonly int[] e_03_itm08 = {0, 86}; // 城　ミエスクの本棚
	public static readonly int[] e_03_itm09 = {0, 86}; // 大書庫　本棚
	public static readonly int[] e_03_itm10 = {0, 86}; // 城　十字架の鍵

	/// <summary>
	/// Every slot of group e_04 keeps the plain two-value pair, even though the notes name spots in
	/// two separate areas.
	/// </summary>
	public static readonly int[] e_04_itm01 = {0, 86}; // ハル王国　傭兵の秘密３階扉前
	public static readonly int[] e_04_itm02 = {0, 86}; // ハル王国　傭兵の秘密２階
	public static readonly int[] e_04_itm03 = {0, 86}; // ハル王国　傭兵の秘密３階
	public static readonly int[] e_04_itm04 = {0, 86}; // ハル王国　医者の部屋
	public static readonly int[] e_04_itm05 = {0, 86}; // ユアンの部屋の鍵
	public static readonly int[] e_04_itm06 = {0, 86}; // セイドリックの部屋
	public static readonly int[] e_04_itm07 = {0, 86}; // セイドリック宅　数学の教科書
	public static readonly int[] e_04_itm08 = {0, 86}; // セイドリック宅　表の本棚
	public static readonly int[] e_04_itm09 = {0, 86}; // セイドリック宅　裏の庭
	public static readonly int[] e_04_itm10 = {0, 86}; // セイドリック宅　入口

	/// <summary>
	/// Groups e_05 and e_06 have no notes and use the plain pair in every slot, so their twenty
	/// fields differ only by name.
	/// </summary>
	public static readonly int[] e_05_itm01 = {0, 86};
	public static readonly int[] e_05_itm02 = {0, 86};
	public static readonly int[] e_05_itm03 = {0, 86};
	public static readonly int[] e_05_itm04 = {0, 86};
	public static readonly int[] e_05_itm05 = {0, 86};
	public static readonly int[] e_05_itm06 = {0, 86};
	public static readonly int[] e_05_itm07 = {0, 86};
	public static readonly int[] e_05_itm08 = {0, 86};
	public static readonly int[] e_05_itm09 = {0, 86};
	public static readonly int[] e_05_itm10 = {0, 86};

	public static readonly int[] e_06_itm01 = {0, 86};
	public static readonly int[] e_06_itm02 = {0, 86};
	public static readonly int[] e_06_itm03 = {0, 86};
	public static readonly int[] e_06_itm04 = {0, 86};
	public static readonly int[] e_06_itm05 = {0, 86};
	public static readonly int[] e_06_itm06 = {0, 86};
	public static readonly int[] e_06_itm07 = {0, 86};
	public static readonly int[] e_06_itm08 = {0, 86};
	public static readonly int[] e_06_itm09 = {0, 86};
	public static readonly int[] e_06_itm10 = {0, 86};

	/// <summary>
	/// The first slot of e_07 is the plain pair, as are all the others except itm02.
	/// </summary>
	public static readonly int[] e_07_itm01 = {0, 86};
	/// <summary>
	/// The only entry in group e_07 with a middle part: 84 from the one-time band, then 46, which
	/// lands in the Flag Five band (40-49), then the closing 86.
	/// </summary>
	public static readonly int[] e_07_itm02 = {0, 84, 46, 86};
	public static readonly int[] e_07_itm03 = {0, 86};
	public static readonly int[] e_07_itm04 = {0, 86};
	public static readonly int[] e_07_itm05 = {0, 86};
	public static readonly int[] e_07_itm06 = {0, 86};
	public static readonly int[] e_07_itm07 = {0, 86};
	public static readonly int[] e_07_itm08 = {0, 86};
	public static readonly int[] e_07_itm09 = {0, 86};
	public static readonly int[] e_07_itm10 = {0, 86};

	/// <summary>
	/// From r_01 through r_06 all sixty slots hold the same {0, 86} pair and carry no notes.
	/// </summary>
	public static readonly int[] r_01_itm01 = {0, 86};
	public static readonly int[] r_01_itm02 = {0, 86};
	public static readonly int[] r_01_itm03 = {0, 86};
	public static readonly int[] r_01_itm04 = {0, 86};
	public static readonly int[] r_01_itm05 = {0, 86};
	public static readonly int[] r_01_itm06 = {0, 86};
	public static readonly int[] r_01_itm07 = {0, 86};
	public static readonly int[] r_01_itm08 = {0, 86};
	public static readonly int[] r_01_itm09 = {0, 86};
	public static readonly int[] r_01_itm10 = {0, 86};

	public static readonly int[] r_02_itm01 = {0, 86};
	public static readonly int[] r_02_itm02 = {0, 86};
	public static readonly int[] r_02_itm03 = {0, 86};
	public static readonly int[] r_02_itm04 = {0, 86};
	public static readonly int[] r_02_itm05 = {0, 86};
	public static readonly int[] r_02_itm06 = {0, 86};
	public static readonly int[] r_02_itm07 = {0, 86};
	public static readonly int[] r_02_itm08 = {0, 86};
	public static readonly int[] r_02_itm09 = {0, 86};
	public static readonly int[] r_02_itm10 = {0, 86};

	public static readonly int[] r_03_itm01 = {0, 86};
	public static readonly int[] r_03_itm02 = {0, 86};
	public static readonly int[] r_03_itm03 = {0, 86};
	public static readonly int[] r_03_itm04 = {0, 86};
	public static readonly int[] r_03_itm05 = {0, 86};
	public static readonly int[] r_03_itm06 = {0, 86};
	public static readonly int[] r_03_itm07 = {0, 86};
	public static readonly int[] r_03_itm08 = {0, 86};
	public static readonly int[] r_03_itm09 = {0, 86};
	public static readonly int[] r_03_itm10 = {0, 86};

	public static readonly int[] r_04_itm01 = {0, 86};
	public static readonly int[] r_04_itm02 = {0, 86};
	public static readonly int[] r_04_itm03 = {0, 86};
	public static readonly int[] r_04_itm04 = {0, 86};
	public static readonly int[] r_04_itm05 = {0, 86};
	public static readonly int[] r_04_itm06 = {0, 86};
	public static readonly int[] r_04_itm07 = {0, 86};
	public static readonly int[] r_04_itm08 = {0, 86};
	public static readonly int[] r_04_itm09 = {0, 86};
	public static readonly int[] r_04_itm10 = {0, 86};

	public static readonly int[] r_05_itm01 = {0, 86};
	public static readonly int[] r_05_itm02 = {0, 86};
	public static readonly int[] r_05_itm03 = {0, 86};
	public static readonly int[] r_05_itm04 = {0, 86};
	public static readonly int[] r_05_itm05 = {0, 86};
	public static readonly int[] r_05_itm06 = {0, 86};
	public static readonly int[] r_05_itm07 = {0, 86};
	public static readonly int[] r_05_itm08 = {0, 86};
	public static readonly int[] r_05_itm09 = {0, 86};
	public static readonly int[] r_05_itm10 = {0, 86};

	public static readonly int[] r_06_itm01 = {0, 86};
	public static readonly int[] r_06_itm02 = {0, 86};
	public static readonly int[] r_06_itm03 = {0, 86};
	public static readonly int[] r_06_itm04 = {0, 86};
	public static readonly int[] r_06_itm05 = {0, 86};
	public static readonly int[] r_06_itm06 = {0, 86};
	public static readonly int[] r_06_itm07 = {0, 86};
	public static readonly int[] r_06_itm08 = {0, 86};
	public static readonly int[] r_06_itm09 = {0, 86};
	public static readonly int[] r_06_itm10 = {0, 86};

	/// <summary>
	/// The one r-prefixed entry with extra codes: 84 from the one-time band, then 69, the top value
	/// of the Flag Seven band (60-69), before the closing 86.
	/// </summary>
	public static readonly int[] r_07_itm01 = {0, 84, 69, 86};
	public static readonly int[] r_07_itm02 = {0, 86};
	public static readonly int[] r_07_itm03 = {0, 86};
	public static readonly int[] r_07_itm04 = {0, 86};
	public static readonly int[] r_07_itm05 = {0, 86};
	public static readonly int[] r_07_itm06 = {0, 86};
	public static readonly int[] r_07_itm07 = {0, 86};
	public static readonly int[] r_07_itm08 = {0, 86};
	public static readonly int[] r_07_itm09 = {0, 86};
	public static readonly int[] r_07_itm10 = {0, 86};

	/// <summary>
	/// All seventy b-prefixed slots, b_01 through b_07, use the plain pair and carry no notes.
	/// </summary>
	public static readonly int[] b_01_itm01 = {0, 86};
	public static readonly int[] b_01_itm02 = {0, 86};
	public static readonly int[] b_01_itm03 = {0, 86};
	public static readonly int[] b_01_itm04 = {0, 86};
	public static readonly int[] b_01_itm05 = {0, 86};
	public static readonly int[] b_01_itm06 = {0, 86};
	public static readonly int[] b_01_itm07 = {0, 86};
	public static readonly int[] b_01_itm08 = {0, 86};
	public static readonly int[] b_01_itm09 = {0, 86};
	public static readonly int[] b_01_itm10 = {0, 86};

	public static readonly int[] b_02_itm01 = {0, 86};
	public static readonly int[] b_02_itm02 = {0, 86};
	public static readonly int[] b_02_itm03 = {0, 86};
	public static readonly int[] b_02_itm04 = {0, 86};
	public static readonly int[] b_02_itm05 = {0, 86};
	public static readonly int[] b_02_itm06 = {0, 86};
	public static readonly int[] b_02_itm07 = {0, 86};
	public static readonly int[] b_02_itm08 = {0, 86};
	public static readonly int[] b_02_itm09 = {0, 86};
	public static readonly int[] b_02_itm10 = {0, 86};

	public static readonly int[] b_03_itm01 = {0, 86};
	public static readonly int[] b_03_itm02 = {0, 86};
	public static readonly int[] b_03_itm03 = {0, 86};
	public static readonly int[] b_03_itm04 = {0, 86};
	public static readonly int[] b_03_itm05 = {0, 86};
	public static readonly int[] b_03_itm06 = {0, 86};
	public static readonly int[] b_03_itm07 = {0, 86};
	public static readonly int[] b_03_itm08 = {0, 86};
	public static readonly int[] b_03_itm09 = {0, 86};
	public static readonly int[] b_03_itm10 = {0, 86};

	public static readonly int[] b_04_itm01 = {0, 86};
	public static readonly int[] b_04_itm02 = {0, 86};
	public static readonly int[] b_04_itm03 = {0, 86};
	public static readonly int[] b_04_itm04 = {0, 86};
	public static readonly int[] b_04_itm05 = {0, 86};
	public static readonly int[] b_04_itm06 = {0, 86};
	public static readonly int[] b_04_itm07 = {0, 86};
	public static readonly int[] b_04_itm08 = {0, 86};
	public static readonly int[] b_04_itm09 = {0, 86};
	public static readonly int[] b_04_itm10 = {0, 86};

	public static readonly int[] b_05_itm01 = {0, 86};
	public static readonly int[] b_05_itm02 = {0, 86};
	public static readonly int[] b_05_itm03 = {0, 86};
	public static readonly int[] b_05_itm04 = {0, 86};
	public static readonly int[] b_05_itm05 = {0, 86};
	public static readonly int[] b_05_itm06 = {0, 86};
	public static readonly int[] b_05_itm07 = {0, 86};
	public static readonly int[] b_05_itm08 = {0, 86};
	public static readonly int[] b_05_itm09 = {0, 86};
	public static readonly int[] b_05_itm10 = {0, 86};

	public static readonly int[] b_06_itm01 = {0, 86};
	public static readonly int[] b_06_itm02 = {0, 86};
	public static readonly int[] b_06_itm03 = {0, 86};
	public static readonly int[] b_06_itm04 = {0, 86};
	public static readonly int[] b_06_itm05 = {0, 86};
	public static readonly int[] b_06_itm06 = {0, 86};
	public static readonly int[] b_06_itm07 = {0, 86};
	public static readonly int[] b_06_itm08 = {0, 86};
	public static readonly int[] b_06_itm09 = {0, 86};
	public static readonly int[] b_06_itm10 = {0, 86};

	public static readonly int[] b_07_itm01 = {0, 86};
	public static readonly int[] b_07_itm02 = {0, 86};
	public static readonly int[] b_07_itm03 = {0, 86};
	public static readonly int[] b_07_itm04 = {0, 86};
	public static readonly int[] b_07_itm05 = {0, 86};
	public static readonly int[] b_07_itm06 = {0, 86};
	public static readonly int[] b_07_itm07 = {0, 86};
	public static readonly int[] b_07_itm08 = {0, 86};
	public static readonly int[] b_07_itm09 = {0, 86};
	public static readonly int[] b_07_itm10 = {0, 86};

	/// <summary>
	/// Event_w_b also declares m_01_itm01 through m_01_itm10 with the same {0, 86} contents. Each
	/// field there is initialised with its own new array, so code must name the class it reads
	/// from, and a change to one copy leaves the other as it was.
	/// </summary>
	public static readonly int[] m_01_itm01 = {0, 86}; // アイテム　地下通路１枚目のはり紙
	public static readonly int[] m_01_itm02 = {0, 86};
	public static readonly int[] m_01_itm03 = {0, 86};
	public static readonly int[] m_01_itm04 = {0, 86};
	public static readonly int[] m_01_itm05 = {0, 86};
	public static readonly int[] m_01_itm06 = {0, 86};
	public static readonly int[] m_01_itm07 = {0, 86};
	public static readonly int[] m_01_itm08 = {0, 86}; // 城中央のセーブ画面前
	public static readonly int[] m_01_itm09 = {0, 86};
	/// <summary>
	/// Last field of the class. Counting from e_01_itm01, the class holds 220 arrays: twenty-two
	/// groups of ten slots.
	/// </summary>
	public static readonly int[] m_01_itm10 = {0, 86};

}
