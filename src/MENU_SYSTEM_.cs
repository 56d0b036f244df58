/*
 * Serves system and menu text lines for the Japanese or the other language from one text asset,
 * addressed by the line numbers in MENU_SYSTEM_L or its SYSTEMMSG_ aliases. GetMessage loads the
 * asset the first time it finds the static cache empty. On every call it splits the whole text on
 * newlines, picks line num and expands the escape sequences that the asset stores as plain text.
 * Destroy empties the cache, which is the only way to make a later call read the file for the
 * current language again.
 */
using UnityEngine;

public class MENU_SYSTEM_  {

  /// <summary>
  /// Values are explicit and run without gaps from 0 to 300, one per line of the asset, with MAX at
  /// 301 as the line count. Because every value is written out, inserting a line in the asset means
  /// renumbering each later entry here and in SYSTEMMSG_ by hand.
  /// </summary>
  public enum MENU_SYSTEM_L{
    NEKU            = 0,
    SHIKI           = 1,
    JOSHUA          = 2,
    BEAT            = 3,
    STAT_ATK        = 4,
    STAT_DEF        = 5,
    STAT_HP         = 6,
    STAT_BRV        = 7,
    STAT_LUCK       = 8,
    STAT_SYNC       = 9,
    STAT_BRV2       = 10,
    TOPMENU_1       = 11,
    TOPMENU_2       = 12,
    TOPMENU_3       = 13,
    TOPMENU_4       = 14,
    TOPMENU_5       = 15,
    TOPMENU_6       = 16,
    TOPMENU_7       = 17,
    TOPMENU_8       = 18,
    CLASS_ANGEL     = 19,
    CLASS_DEATH     = 20,
    CLASS_A         = 21,
    CLASS_B         = 22,
    CLASS_C         = 23,
    CLASS_D         = 24,
    CLASS_E         = 25,
    CLASS_F         = 26,
    NONE            = 27,
    SLASH           = 28,
    PLUS            = 29,
    MINUS           = 30,
    PAGE            = 31,
    TRG_TYPE_00     = 32,
    TRG_TYPE_01     = 33,
    TRG_TYPE_02     = 34,
    TRG_TYPE_03     = 35,
    TRG_TYPE_04     = 36,
    TRG_TYPE_05     = 37,
    TRG_TYPE_06     = 38,
    TRG_TYPE_07     = 39,
    TRG_TYPE_08     = 40,
    TRG_TYPE_09     = 41,
    TRG_TYPE_10     = 42,
    TRG_TYPE_11     = 43,
    TRG_TYPE_12     = 44,
    TRG_TYPE_13     = 45,
    TRG_TYPE_14     = 46,
    TRG_TYPE_15     = 47,
    TRG_TYPE_16     = 48,
    TRG_TYPE_17     = 49,
    TRG_TYPE_18     = 50,
    TRG_TYPE_19     = 51,
    TRG_TYPE_20     = 52,
    TRG_TYPE_21     = 53,
    TRG_TYPE_22     = 54,
    TRG_TYPE_23     = 55,
    TRG_TYPE_24     = 56,
    LIMIT_01        = 57,
    LIMIT_02        = 58,
    LIMIT_03        = 59,
    LIMIT_03_1      = 60,
    START_01        = 61,
    START_02        = 62,
    RELOAD_01       = 63,
    RELOAD_02       = 64,
    EQUIP_TYPE      = 65,
    EQUIP_HEAD      = 66,
    EQUIP_UP        = 67,
    EQUIP_DOWN      = 68,
    EQUIP_UPDOWN    = 69,
    EQUIP_FOOT      = 70,
    EQUIP_ACCESSORY = 71,
    EQUIP_FOOD      = 72,
    EQUIP_TREASURE  = 73,
    SAVE_DATE       = 74,
    SAVE_TIME       = 75,
    SAVE_CHAPTER    = 76,
    SAVE_MAP        = 77,
    DATE            = 78,
    DATE2           = 79,
    TIME            = 80,
    TIME_AM         = 81,
    TIME_PM         = 82,
    CHAPTER         = 83,
    CHAPTER_SP      = 84,
    TOTAL_TIME      = 85,
    MONTH_01        = 86,
    MONTH_02        = 87,
    MONTH_03        = 88,
    MONTH_04        = 89,
    MONTH_05        = 90,
    MONTH_06        = 91,
    MONTH_07        = 92,
    MONTH_08        = 93,
    MONTH_09        = 94,
    MONTH_10        = 95,
    MONTH_11        = 96,
    MONTH_12        = 97,
    SAVE_00         = 98,
    SAVE_01         = 99,
    SAVE_02         = 100,
    INIT_01         = 101,
    INIT_02         = 102,
    LOAD_00         = 103,
    LOAD_01         = 104,
    LOAD_02         = 105,
    SAVE_TEST01     = 106,
    BACKUP_INIT01   = 107,
    BACKUP_INIT02   = 108,
    BACKUP_ERROR_READ   = 109,
    BACKUP_ERROR_WRITE  = 110,
    HUMAN_TYPE_01       = 111,
    HUMAN_TYPE_02       = 112,
    HUMAN_TYPE_03       = 113,
    REPORT_01       = 114,
    REPORT_02       = 115,
    REPORT_03       = 116,
    REPORT_04       = 117,
    REPORT_05       = 118,
    REPORT_06       = 119,
    POINT           = 120,
    POINT_1         = 121,
    KIND            = 122,
    KIND_1          = 123,
    PER             = 124,
    RECORD          = 125,
    RECORD_1        = 126,
    HUMAN_NUM       = 127,
    HUMAN_NONE      = 128,
    RANK_S          = 129,
    RANK_A          = 130,
    RANK_B          = 131,
    RANK_C          = 132,
    RANK_D          = 133,
    RANK_E          = 134,
    PSY_RANK_0  = 135,
    PSY_RANK_1  = 136,
    PSY_RANK_2  = 137,
    PSY_RANK_3  = 138,
    PSY_RANK_4  = 139,
    PSY_RANK_5  = 140,
    PSY_RANK_6  = 141,
    PSY_RANK_7  = 142,
    PSY_RANK_8  = 143,
    PSY_RANK_9  = 144,
    PSY_RANK_10 = 145,
    TUSINSET_01 = 146,
    TUSINSET_02 = 147,
    TUSIN_01    = 148,
    TUSIN_02    = 149,
    TUSIN_03    = 150,
    TUSIN_04    = 151,
    TUSIN_05    = 152,
    TUSIN_05_1  = 153,
    TUSIN_06    = 154,
    TUSIN_07    = 155,
    TUSIN_08    = 156,
    TUSIN_09    = 157,
    TUSIN_COMMENT_a01       = 158,
    TUSIN_COMMENT_b01       = 159,
    TUSIN_COMMENT_a02       = 160,
    TUSIN_COMMENT_b02       = 161,
    TUSIN_COMMENT_a03       = 162,
    TUSIN_FRIENDSHOP_01     = 163,
    TUSIN_ALIEN_01  = 164,
    TUSIN_ALIEN_02  = 165,
    TUSIN_ALIEN_03  = 166,
    TUSIN_ALIEN_04  = 167,
    TUSIN_ALIEN_05  = 168,
    TUSIN_ALIEN_06  = 169,
    TUSIN_ALIEN_07  = 170,
    TUSIN_ALIEN_08  = 171,
    TUSIN_ALIEN_09  = 172,
    TUSIN_ALIEN_10  = 173,
    TUSIN_ALIEN_11  = 174,
    TUSIN_ALIEN_12  = 175,
    TUSIN_ALIEN_13  = 176,
    TUSIN_ALIEN_14  = 177,
    TUSIN_ALIEN_15  = 178,
    TUSIN_ALIEN_16  = 179,
    TUSIN_ALIEN_17  = 180,
    TUSIN_ALIEN_18  = 181,
    TUSIN_ALIEN_19  = 182,
    TUSIN_ALIEN_20  = 183,
    TUSIN_ALIEN_21  = 184,
    TUSIN_ALIEN_22  = 185,
    TUSIN_ALIEN_23  = 186,
    TUSIN_ALIEN_24  = 187,
    TUSIN_ALIEN_25  = 188,
    TUSIN_ALIEN_26  = 189,
    TUSIN_ALIEN_27  = 190,
    TUSIN_ALIEN_28  = 191,
    TUSIN_ALIEN_29  = 192,
    TUSIN_ALIEN_30  = 193,
    ABILITY_NOT     = 194,
    ABILITY_NONE    = 195,
    ABILITY_TYPE    = 196,
    ABILITY         = 197,
    HELP2_TYPE_ABL  = 198,
    HELP2_TYPE_POSI = 199,
    HELP2_TYPE_NEGA = 200,
    HELP2_TYPE_NONE = 201,
    BDGTYPE_ABL     = 202,
    BDGTYPE_POSI    = 203,
    BDGTYPE_NEGA    = 204,
    BDGTYPE_NONE    = 205,
    FOOD_TEXT_01    = 206,
    FOOD_TEXT_02    = 207,
    FOOD_TEXT_03    = 208,
    FOOD_TEXT_04    = 209,
    FOOD_TEXT_05    = 210,
    FOOD_TEXT_06    = 211,
    FOOD_TYPE       = 212,
    FOOD_TYPE_1     = 213,
    TIPS            = 214,
    ERROR_NO_FOOD_s = 215,
    ERROR_NO_FOOD   = 216,
    ERROR_NO_EAT_s  = 217,
    ERROR_NO_EAT    = 218,
    ERROR_NO_EAT_TODAY_s        = 219,
    ERROR_NO_EAT_TODAY          = 220,
    ERROR_NO_BRAVE_s            = 221,
    ERROR_NO_BRAVE              = 222,
    ERROR_NO_PATURN_s           = 223,
    ERROR_NO_PATURN             = 224,
    ERROR_NO_EQUIP_s            = 225,
    ERROR_NO_EQUIP              = 226,
    ERROR_NO_SETBADGE           = 227,
    ERROR_NO_SELL               = 228,
    ERROR_OVER_BADGE            = 229,
    ERROR_OVER_BADGE_1          = 230,
    ERROR_NO_SETBADGE_P         = 231,
    ERROR_NO_SETBADGE_S         = 232,
    ERROR_NO_SETBADGE_A         = 233,
    ERROR_NO_SETBADGE_B         = 234,
    ERROR_NO_SETBADGE_C         = 235,
    MONEY_FULL      = 236,
    ITEMNAME        = 237,
    ITEMNUM         = 238,
    HAVE_ITEMNUM_B  = 239,
    HAVE_ITEMNUM_R  = 240,
    YEN             = 241,
    YEN_1           = 242,
    YEN_2           = 243,
    YEN_3           = 244,
    YEN_1r          = 245,
    YEN_2r          = 246,
    YEN_3r          = 247,
    ITEM_BUY        = 248,
    BADGE_SELL      = 249,
    BADGE_SORT      = 250,
    SORT_NUMBER1    = 251,
    SORT_NUMBER2    = 252,
    SORT_PSY1       = 253,
    SORT_PSY2       = 254,
    SORT_AUTO       = 255,
    RANKING_PORKCITY        = 256,
    RANKING_SHIBUYAGAWA     = 257,
    BGM1                    = 258,
    BGM2                    = 259,
    BGM3                    = 260,
    CHANGE_QUEST            = 261,
    CHANGE_QUEST_2          = 262,
    ITEM_FULL_s             = 263,
    ITEM_FULL               = 264,
    RECOVER_POWER           = 265,
    TUSIN_FRIEND_01         = 266,
    TUSIN_FRIEND_02         = 267,
    TUSIN_REP_01            = 268,
    TUSIN_REP_02            = 269,
    TUSIN_REP_GET           = 270,
    TUSIN_ERR_01            = 271,
    TUSIN_CHARSEL           = 272,
    TUSIN_TWITTER_00        = 273,     
    TUSIN_TWITTER_01        = 274,     
    TUSIN_TWITTER_02        = 275,     
    TUSIN_TWITTER_LOGON_01  = 276,
    TUSIN_TWITTER_LOGON_02  = 277,
    TUSIN_EXCHANGE_00       = 278,
    TUSIN_EXCHANGE_ERR_00   = 279,
    TUSIN_EXCHANGE_ERR_01   = 280,
    TUSIN_EXCHANGE_DATE     = 281,
    TUSIN_TWEET_UPDATE      = 282,
    TUSIN_TWEET_UPDATE_01   = 283,
    TUSIN_TWEET_UPDATE_02   = 284,
    TUSIN_TWEET_UPDATE_OK_01   = 285,
    TUSIN_TWEET_UPDATE_OK_02   = 286,
    TUSIN_TWEET_UPDATE_ER_01   = 287,
    TUSIN_TWEET_UPDATE_ER_02   = 288,
    TUSIN_TWEET_UPDATE_ED_01   = 289,
    TUSIN_TWEET_UPDATE_ED_02   = 290,
    TUSIN_TWEET_UPDATE_CN_01   = 291,
    TUSIN_TWEET_UPDATE_CN_02   = 292,
    FRIENDLIST_TITLE        = 293,
    FRIEND_DELETE_TITLE = 294,
    FRIENDLIST_DELETE   = 295,
    FRIENDLIST_OVER_TITLE   = 296,
    FRIENDLIST_OVER_TEXT    = 297,
    TUSIN_TWEET_CAUTION = 298,
    TUSIN_TWEET_NOTHING = 299, 
    /// <summary>
    /// TUSIN_NOT_BLUETOOTH, 300, is the last named line, so the asset must split into at least 301
    /// pieces for every entry to be readable.
    /// </summary>
    TUSIN_NOT_BLUETOOTH = 300,
    MAX             = 301,
  }

  /// <summary>
  /// Lines of the first-save messages.
  /// </summary>
  public enum SYSTEMMSG_{
    /// <summary>
    /// The two aliases hold 107 and 108, the same lines as BACKUP_INIT01 and BACKUP_INIT02, so
    /// either name fetches the same text.
    /// </summary>
    SAVEDATA_INIT_123     = MENU_SYSTEM_L.BACKUP_INIT01,
    SAVEDATA_INIT_FINISH  = MENU_SYSTEM_L.BACKUP_INIT02,
  }

  /// <summary>
  /// Static, so one loaded asset serves every call; the constructor is empty and no member needs an
  /// instance.
  /// </summary>
  private static TextAsset texts;

  public MENU_SYSTEM_(){
  }

  //-Method----------------------------------------------------------------------------------
  //Get
  public static string GetMessage( int num ){
    // Only a null cache triggers a load, so the file chosen here stays in use for later calls even
    // if the language setting changes, until Destroy runs.
    if( texts == null ){
      texts = new TextAsset();
      if( Global.LanguageType == Global.eLanguageType.JA ){
        // JA selects the Japanese asset; every other language value falls to the EN path in the
        // else branch.
        texts = Resources.Load("Language/JA/message/menu_bdgSys_J") as TextAsset;
      }else{
        texts = Resources.Load("Language/EN/message/menu_bdgSys_E") as TextAsset;
      }
    }
    string text = texts.text;
    // The whole text is split again on every call, so the work grows with the asset size, not with
    // num; index 0 is the text before the first '\n'.
    string[] textArray = text.Split('\n');
    // num has to be at least 0 and less than the number of split pieces, or the array access
    // throws IndexOutOfRangeException; for example, SAVE_00 passes 98, the 99th line.
    string message = textArray[num];
    // The asset spells these characters as backslash-x escapes in plain text; each Replace swaps
    // one spelled escape for its single character, and \x22 gives a double quote.
    message = message.Replace( "\\xff", "ÿ" );
    message = message.Replace( "\\xd2", "Ò" );
    message = message.Replace( "\\xd1", "Ñ" );
    message = message.Replace( "\\xd0", "Ð" );
    message = message.Replace( "\\x22", "\"" );

    // The language is read again here rather than taken from the cached file choice, so the EN
    // swaps of "--" to "―" and "$" to "¥" follow the current setting.
    if (Global.LanguageType == Global.eLanguageType.EN)
    {
      message = message.Replace("--", "―");
      message = message.Replace("$", "¥");
    }

    // Runs last, turning each stored backslash-n pair into a real line break that the split could
    // not have left inside a line.
    return message.Replace( @"\n", "\n" );
  }

  //Destroy
  public static void Destroy( ){
    // Only drops the reference; the next GetMessage reloads from Resources using the language in
    // effect at that time.
    if( texts != null ){
      texts = null;
    }
  }
}
