using UnityEngine;

/// <summary>
/// The system captions of the touch events (what the touch does).
/// </summary>
public class SYSTEXT_ {
	public enum SYSTEXT_L
	{
		TOUCH_STROKE , TOUCH_BRUSH , TOUCH_TENYEN , TOUCH_SERCH , 
		MAX , 
	};

	static TextAsset texts;

	/// <summary>
	/// num is a position in SYSTEXT_L.
	/// </summary>
	public static string GetMessage( int num ) {
		if( texts == null ){
			texts = new TextAsset();
			if( Global.LanguageType == Global.eLanguageType.JA ){
				texts = Resources.Load( "Language/JA/message/systext_J") as TextAsset;
			} else {
				texts = Resources.Load( "Language/EN/message/systext_E") as TextAsset;
			}
		}
		
		//パースして返す
		string buf2 = texts.text;
		string[] texts_str = buf2.Split('\n');
		string str = texts_str[num].Replace("\\xff","ÿ");
		str = str.Replace("\\xd2", "Ò");
		str = str.Replace("\\xd1", "Ñ");
		str = str.Replace("\\xd0", "Ð");
		str = str.Replace("\\x22", "\"");
		if( Global.LanguageType == Global.eLanguageType.EN ){
			str = str.Replace("--","―");
			str = str.Replace("$","¥");
		}
		
		return ( str.Replace( "\\n" , "\n" ) );
	}

	public static void Destroy(){
		if( texts != null ){
			texts = null;
		}
	}
}
