using UnityEngine;

/// <summary>
/// Text lookup for the descriptions of the "more apps" entries on the title screen, reading from
/// the link_msg_id resource; line N is message id N.
/// </summary>
public class LINK_MSG_ID  {

  /// <summary>
  /// Cached after the first load. A language change needs Destroy before it takes effect.
  /// </summary>
  private static TextAsset texts;

  //-Method----------------------------------------------------------------------------------
  //Get
  public static string GetMessage( int num ){
    if( texts == null ){
      texts = new TextAsset();
      if( Global.LanguageType == Global.eLanguageType.JA ){
        texts = Resources.Load("Language/JA/message/link_msg_id_J") as TextAsset;
      }else{
        texts = Resources.Load("Language/EN/message/link_msg_id_E") as TextAsset;
      }
    }
    string text = texts.text;
    string[] textArray = text.Split('\n');
    // num must be an index of an existing line, or an IndexOutOfRangeException is thrown.
    string message = textArray[num];
    message = message.Replace( "\\xff", "ÿ" );
    message = message.Replace( "\\xd2", "Ò" );
    message = message.Replace( "\\xd1", "Ñ" );
    message = message.Replace( "\\xd0", "Ð" );
    message = message.Replace( "\\x22", "\"" );

    if (Global.LanguageType == Global.eLanguageType.EN)
    {
      // English only: "--" becomes "―" and "$" becomes "¥".
      message = message.Replace("--", "―");
      message = message.Replace("$", "¥");
    }

    return message.Replace( @"\n", "\n" );
  }
}
