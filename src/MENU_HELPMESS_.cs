/*
 * Looks up menu help text lines in a per-language text asset, with MENU_HELPMESS_L naming each
 * line by a zero-based index. GetMessage loads the asset once into the static texts field, splits
 * it on newlines and post-processes the chosen line. Destroy resets the field so the next call
 * loads again.
 */
using UnityEngine;

public class MENU_HELPMESS_  {

  /// <summary>
  /// Entries run without gaps from 0 to 101, and MAX, 102, is the line count. Each topic has an
  /// _s-numbered run followed by a plain-numbered run; for example top_s01 to top_s08 are 0 to 7,
  /// and top_01 to top_07 are 8 to 14.
  /// </summary>
  public enum MENU_HELPMESS_L{
    top_s01         = 0,
    top_s02         = 1,
    top_s03         = 2,
    top_s04         = 3,
    top_s05         = 4,
    top_s06         = 5,
    top_s07         = 6,
    top_s08         = 7,
    top_01          = 8,
    top_02          = 9,
    top_03          = 10,
    top_04          = 11,
    top_05          = 12,
    top_06          = 13,
    top_07          = 14,
    save_s01        = 15,
    save_s02        = 16,
    save_s03        = 17,
    save_s04        = 18,
    save_01         = 19,
    save_02         = 20,
    save_03         = 21,
    save_04         = 22,
    badge_s01       = 23,
    badge_s02       = 24,
    badge_s03       = 25,
    badge_s04       = 26,
    badge_s05       = 27,
    badge_s06       = 28,
    badge_s07       = 29,
    badge_s08       = 30,
    badge_s09       = 31,
    badge_s10       = 32,
    badge_s11       = 33,
    badge_01        = 34,
    badge_02        = 35,
    badge_03        = 36,
    badge_04        = 37,
    badge_05        = 38,
    badge_06        = 39,
    badge_07        = 40,
    badge_08        = 41,
    badge_09        = 42,
    badge_10        = 43,
    badge_11        = 44,
    soubi_s01       = 45,
    soubi_s02       = 46,
    soubi_s03       = 47,
    soubi_s04       = 48,
    soubi_s05       = 49,
    soubi_s06       = 50,
    soubi_s07       = 51,
    soubi_s08       = 52,
    soubi_s09       = 53,
    soubi_01        = 54,
    soubi_02        = 55,
    soubi_03        = 56,
    soubi_04        = 57,
    soubi_05        = 58,
    soubi_06        = 59,
    soubi_07        = 60,
    soubi_08        = 61,
    soubi_09        = 62,
    tusinset_s01    = 63,
    tusinset_s02    = 64,
    tusinset_s03    = 65,
    tusinset_s04    = 66,
    tusinset_s05    = 67,
    tusinset_s06    = 68,
    tusinset_s07    = 69,
    tusinset_01     = 70,
    tusinset_02     = 71,
    tusinset_03     = 72,
    tusinset_04     = 73,
    tusinset_05     = 74,
    tusinset_06     = 75,
    tusinset_07     = 76,
    noize_s01       = 77,
    noize_s02       = 78,
    noize_s03       = 79,
    noize_s04       = 80,
    noize_s05       = 81,
    noize_01        = 82,
    noize_02        = 83,
    noize_03        = 84,
    noize_04        = 85,
    noize_05        = 86,
    friend_s01      = 87,
    friend_s02      = 88,
    friend_s03      = 89,
    friend_01       = 90,
    friend_02       = 91,
    friend_03       = 92,
    chapter_s01     = 93,
    chapter_s02     = 94,
    chapter_s03     = 95,
    chapter_s04     = 96,
    chapter_01     = 97,
    chapter_02      = 98,
    chapter_03      = 99,
    chapter_04      = 100,
    /// <summary>
    /// noize_00 is 101, after the chapter entries and not next to noize_01 at 82, so noize_00 plus
    /// n does not reach noize_n.
    /// </summary>
    noize_00        = 101,
    MAX             = 102,
  }

  /// <summary>
  /// Shared by every call; it is null before the first call and after Destroy, and holds the loaded
  /// asset otherwise.
  /// </summary>
  private static TextAsset texts;

  public MENU_HELPMESS_(){
  }

  //-Method----------------------------------------------------------------------------------
  //Get
  public static string GetMessage( int num ){
    // Both branches assign texts, so after the first call the same asset is reused whatever
    // Global.LanguageType becomes, until Destroy runs.
    if( texts == null ){
      texts = new TextAsset();
      if( Global.LanguageType == Global.eLanguageType.JA ){
        texts = Resources.Load("Language/JA/message/menu_helpMess_J") as TextAsset;
      }else{
        texts = Resources.Load("Language/EN/message/menu_helpMess_E") as TextAsset;
      }
    }
    string text = texts.text;
    string[] textArray = text.Split('\n');
    // A num at or beyond the number of split pieces throws IndexOutOfRangeException, and a
    // negative num throws too.
    string message = textArray[num];
    message = message.Replace( "\\xff", "ÿ" );
    message = message.Replace( "\\xd2", "Ò" );
    message = message.Replace( "\\xd1", "Ñ" );
    message = message.Replace( "\\xd0", "Ð" );
    message = message.Replace( "\\x22", "\"" );

    // The EN swaps follow the language at the time of this call, not the language the cached file
    // was chosen by.
    if (Global.LanguageType == Global.eLanguageType.EN)
    {
      message = message.Replace("--", "―");
      message = message.Replace("$", "¥");
    }

    // Runs last, so the two-character backslash-n text becomes a real newline only after every
    // other replacement is done.
    return message.Replace( @"\n", "\n" );
  }

  //Destroy
  public static void Destroy( ){
    if( texts != null ){
      texts = null;
    }
  }
}
