/*
 * Returns food name lines from a per-language text asset, one line per MENU_FOODNAME_L entry,
 * caching the loaded asset in a static field between calls until Destroy clears it.
 */
using UnityEngine;

public class MENU_FOODNAME_  {

  public enum MENU_FOODNAME_L{
    L001    = 0,
    L002    = 1,
    L003    = 2,
    L004    = 3,
    L005    = 4,
    L006    = 5,
    L007    = 6,
    L008    = 7,
    L009    = 8,
    L010    = 9,
    L011    = 10,
    L012    = 11,
    L013    = 12,
    L014    = 13,
    L015    = 14,
    L016    = 15,
    L017    = 16,
    L018    = 17,
    L019    = 18,
    L020    = 19,
    L021    = 20,
    L022    = 21,
    L023    = 22,
    L024    = 23,
    L025    = 24,
    L026    = 25,
    L027    = 26,
    L028    = 27,
    L029    = 28,
    L030    = 29,
    L031    = 30,
    L032    = 31,
    L033    = 32,
    L034    = 33,
    L035    = 34,
    L036    = 35,
    L037    = 36,
    L038    = 37,
    L039    = 38,
    L040    = 39,
    L041    = 40,
    L042    = 41,
    MAX     = 42,
  }

  private static TextAsset texts;

  public MENU_FOODNAME_(){
  }

  //-Method----------------------------------------------------------------------------------
  //Get
  public static string GetMessage( int num ){
    if( texts == null ){
      texts = new TextAsset();
      // Resources.Load returns null when no asset exists at the path, and the as-cast gives null
      // for another type, so the asset must exist for texts.text to be read.
      if( Global.LanguageType == Global.eLanguageType.JA ){
        texts = Resources.Load("Language/JA/message/menu_foodName_J") as TextAsset;
      }else{
        texts = Resources.Load("Language/EN/message/menu_foodName_E") as TextAsset;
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

    // The current language is read again on every call, so EN lines get "--" swapped for "―" and
    // "$" for "¥" whichever file is cached.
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
