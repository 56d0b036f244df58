/*
 * Returns brand text lines from a per-language text asset, indexed by MENU_BRAND_L. GetMessage
 * loads the asset into a static field on first use and reuses it after that, and Destroy clears
 * that field so the next call loads the asset again.
 */
using UnityEngine;

public class MENU_BRAND_  {

  /// <summary>
  /// Values are zero-based line numbers in the asset: name_01 to name_15 are 0 to 14, effect_01 to
  /// effect_04 are 15 to 18, and MAX, 19, is the line count.
  /// </summary>
  public enum MENU_BRAND_L{
    name_01         = 0,
    name_02         = 1,
    name_03         = 2,
    name_04         = 3,
    name_05         = 4,
    name_06         = 5,
    name_07         = 6,
    name_08         = 7,
    name_09         = 8,
    name_10         = 9,
    name_11         = 10,
    name_12         = 11,
    name_13         = 12,
    name_14         = 13,
    name_15         = 14,
    effect_01       = 15,
    effect_02       = 16,
    effect_03       = 17,
    effect_04       = 18,
    MAX             = 19,
  }

  private static TextAsset texts;

  public MENU_BRAND_(){
  }

  //-Method----------------------------------------------------------------------------------
  //Get
  public static string GetMessage( int num ){
    if( texts == null ){
      texts = new TextAsset();
      if( Global.LanguageType == Global.eLanguageType.JA ){
        texts = Resources.Load("Language/JA/message/menu_brand_J") as TextAsset;
      }else{
        texts = Resources.Load("Language/EN/message/menu_brand_E") as TextAsset;
      }
    }
    string text = texts.text;
    string[] textArray = text.Split('\n');
    string message = textArray[num];
    message = message.Replace( "\\xff", "ÿ" );
    message = message.Replace( "\\xd2", "Ò" );
    message = message.Replace( "\\xd1", "Ñ" );
    message = message.Replace( "\\xd0", "Ð" );
    message = message.Replace( "\\x22", "\"" );

    if (Global.LanguageType == Global.eLanguageType.EN)
    {
      message = message.Replace("--", "―");
      message = message.Replace("$", "¥");
    }

    return message.Replace( @"\n", "\n" );
  }

  //Destroy
  public static void Destroy( ){
    // Only drops the cached reference; the next GetMessage call loads the asset again.
    if( texts != null ){
      texts = null;
    }
  }
}
