/*
 * Turns a line index into a display string from a per-language text resource, loaded once and
 * cached in a static field. On its first call GetMessage picks the Japanese or English file by
 * Global.LanguageType, splits the text into lines, takes line num and rewrites its escapes into
 * real characters. Destroy drops the cache, so the next call loads again and picks the language
 * anew.
 */
using UnityEngine;

/// <summary>
/// Text lookup for treasure help texts, reading from the menu_treasureHelp resource.
/// </summary>
public class MENU_TREASUREHELP_  {

  /// <summary>
  /// L001 reads line 0. Each value is a line index, and MAX (150) is the entry count.
  /// </summary>
  public enum MENU_TREASUREHELP_L{
    /// <summary>
    /// The values are explicit and consecutive, so a new entry needs the next free value, a
    /// matching line in both language files, and MAX raised with it.
    /// </summary>
    L001            = 0,
    L002            = 1,
    L003            = 2,
    L004            = 3,
    L005            = 4,
    L006            = 5,
    L007            = 6,
    L008            = 7,
    L009            = 8,
    L010            = 9,
    L011            = 10,
    L012            = 11,
    L013            = 12,
    L014            = 13,
    L015            = 14,
    L016            = 15,
    L017            = 16,
    L018            = 17,
    L019            = 18,
    L020            = 19,
    L021            = 20,
    L022            = 21,
    L023            = 22,
    L024            = 23,
    L025            = 24,
    L026            = 25,
    L027            = 26,
    L028            = 27,
    L029            = 28,
    L030            = 29,
    L031            = 30,
    L032            = 31,
    L033            = 32,
    L034            = 33,
    L035            = 34,
    L036            = 35,
    L037            = 36,
    L038            = 37,
    L039            = 38,
    L040            = 39,
    L041            = 40,
    L042            = 41,
    L043            = 42,
    L044            = 43,
    L045            = 44,
    L046            = 45,
    L047            = 46,
    L048            = 47,
    L049            = 48,
    L050            = 49,
    L051            = 50,
    L052            = 51,
    L053            = 52,
    L054            = 53,
    L055            = 54,
    L056            = 55,
    L057            = 56,
    L058            = 57,
    L059            = 58,
    L060            = 59,
    L061            = 60,
    L062            = 61,
    L063            = 62,
    L064            = 63,
    L065            = 64,
    L066            = 65,
    L067            = 66,
    L068            = 67,
    L069            = 68,
    L070            = 69,
    L071            = 70,
    L072            = 71,
    L073            = 72,
    L074            = 73,
    L075            = 74,
    L076            = 75,
    L077            = 76,
    L078            = 77,
    L079            = 78,
    L080            = 79,
    L081            = 80,
    L082            = 81,
    L083            = 82,
    L084            = 83,
    L085            = 84,
    L086            = 85,
    L087            = 86,
    L088            = 87,
    L089            = 88,
    L090            = 89,
    L091            = 90,
    L092            = 91,
    L093            = 92,
    L094            = 93,
    L095            = 94,
    L096            = 95,
    L097            = 96,
    L098            = 97,
    L099            = 98,
    L100            = 99,
    L101            = 100,
    L102            = 101,
    L103            = 102,
    L104            = 103,
    L105            = 104,
    L106            = 105,
    L107            = 106,
    L108            = 107,
    L109            = 108,
    L110            = 109,
    L111            = 110,
    L112            = 111,
    L113            = 112,
    L114            = 113,
    L115            = 114,
    L116            = 115,
    L117            = 116,
    L118            = 117,
    L119            = 118,
    L120            = 119,
    L121            = 120,
    L122            = 121,
    L123            = 122,
    L124            = 123,
    L125            = 124,
    L126            = 125,
    L127            = 126,
    L128            = 127,
    L129            = 128,
    L130            = 129,
    L131            = 130,
    L132            = 131,
    L133            = 132,
    L134            = 133,
    L135            = 134,
    L136            = 135,
    L137            = 136,
    L138            = 137,
    L139            = 138,
    L140            = 139,
    L141            = 140,
    L142            = 141,
    L143            = 142,
    L144            = 143,
    L145            = 144,
    L146            = 145,
    L147            = 146,
    L148            = 147,
    L149            = 148,
    L150            = 149,
    /// <summary>
    /// MAX marks the end rather than a message, so the indexes meant for GetMessage run from 0 to
    /// 149.
    /// </summary>
    MAX             = 150,
  }

  /// <summary>
  /// Shared by all calls, since every member that uses it is static; null means not loaded yet or
  /// dropped by Destroy.
  /// </summary>
  private static TextAsset texts;

  /// <summary>
  /// The class has no instance members, so an instance holds no state.
  /// </summary>
  public MENU_TREASUREHELP_(){
  }

  //-Method----------------------------------------------------------------------------------
  //Get
  public static string GetMessage( int num ){
    // Loading happens only while the cache is empty, so the language is fixed at the first call.
    // If no asset is found, texts stays null and reading texts.text throws.
    if( texts == null ){
      texts = new TextAsset();
      // Any language other than JA, not only EN, reads the English file.
      if( Global.LanguageType == Global.eLanguageType.JA ){
        texts = Resources.Load("Language/JA/message/menu_treasureHelp_J") as TextAsset;
      }else{
        texts = Resources.Load("Language/EN/message/menu_treasureHelp_E") as TextAsset;
      }
    }
    string text = texts.text;
    // The cached text is split again on every call. num is not checked, and an index outside the
    // resulting lines throws IndexOutOfRangeException.
    string[] textArray = text.Split('\n');
    string message = textArray[num];
    // The file stores some characters as backslash-x escapes, and each Replace turns one of them
    // into its character; for example, the text \x22 becomes a double quote.
    message = message.Replace( "\\xff", "ÿ" );
    message = message.Replace( "\\xd2", "Ò" );
    message = message.Replace( "\\xd1", "Ñ" );
    message = message.Replace( "\\xd0", "Ð" );
    message = message.Replace( "\\x22", "\"" );

    // Only English text gets these substitutions, so "$500--" is returned as "¥500―".
    if (Global.LanguageType == Global.eLanguageType.EN)
    {
      message = message.Replace("--", "―");
      message = message.Replace("$", "¥");
    }

    // Runs last and turns each literal backslash-n pair into a line break, so a stored A\nB comes
    // back as two lines.
    return message.Replace( @"\n", "\n" );
  }

  //Destroy
  public static void Destroy( ){
    // Only the cached reference is cleared; after a language change, call this before GetMessage,
    // or the old text keeps being returned.
    if( texts != null ){
      texts = null;
    }
  }
}
