/*
 * Returns lines of a delete-data and save-error message asset, picking the Japanese asset or the
 * other one by language. Lines are indexed by MENU_DELDATA_L or by the two alias enums, whose
 * values equal its entries. The asset is loaded once into a static field and reused until Destroy
 * clears it.
 */
using UnityEngine;

public class MENU_DELDATA_  {

  public enum MENU_DELDATA_L{
    RG_0        = 0,
    RG_1        = 1,
    RG_2        = 2,
    RG_3        = 3,
    RG_4        = 4,
    UG_0a       = 5,
    UG_0b       = 6,
    UG_1a       = 7,
    UG_1b       = 8,
    UG_2a       = 9,
    UG_2b       = 10,
    DESTROY_DATA_RG_0  = 11,
    DESTROY_DATA_RG_1  = 12,
    READ_FAIL   = 13,
    WRITE_FAIL  = 14,
    MAX         = 15,
  }

  /// <summary>
  /// Lines of the delete-save menu.
  /// </summary>
  public enum SVFLD_DELMSG_{
    MSG_MAIN0   = MENU_DELDATA_L.RG_0,
    MSG_MAIN1   = MENU_DELDATA_L.RG_1,
    MSG_MAIN2   = MENU_DELDATA_L.RG_2,
    MSG_MAIN3   = MENU_DELDATA_L.RG_3,
    MSG_MAIN4   = MENU_DELDATA_L.RG_4,
  }

  /// <summary>
  /// Lines of the broken-save and read or write failure messages.
  /// </summary>
  public enum SVFLD_BROKENMSG_{
    /// <summary>
    /// MSG_MAIN_START and MSG_MAIN_END are 11 and 12, two adjacent lines, followed by the read and
    /// write failure lines at 13 and 14.
    /// </summary>
    MSG_MAIN_START  = MENU_DELDATA_L.DESTROY_DATA_RG_0,
    MSG_MAIN_END    = MENU_DELDATA_L.DESTROY_DATA_RG_1,
    MSG_READERR     = MENU_DELDATA_L.READ_FAIL,
    MSG_WRITERR     = MENU_DELDATA_L.WRITE_FAIL,
  }

  private static TextAsset texts;

  public MENU_DELDATA_(){
  }

  //-Method----------------------------------------------------------------------------------
  //Get
  public static string GetMessage( int num ){
    // The language is checked only when the cache is empty, so after Global.LanguageType changes
    // the old file stays in use until Destroy runs.
    if( texts == null ){
      texts = new TextAsset();
      if( Global.LanguageType == Global.eLanguageType.JA ){
        texts = Resources.Load("Language/JA/message/menu_deldata_J") as TextAsset;
      }else{
        texts = Resources.Load("Language/EN/message/menu_deldata_E") as TextAsset;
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
    if( texts != null ){
      texts = null;
    }
  }
}
