/*
 * Returns an indexed line from a cached language-specific text resource, with escape text
 * expanded. Destroy clears the cache so the next call reloads.
 */
using UnityEngine;

public class MENU_MAP_ {
	/// <summary>
	/// As ints, members follow their position: ce001 is 0, question is 42, floor_top is 56, and MAX
	/// is 57.
	/// </summary>
	public enum MENU_MAP_L
	{
		ce001 , ce002 , ce003 , ce004 , no001 , no002 , no003 , no004 , no005 , no006 , 
		no008 , no009 , no010 , ea001 , ea002 , ea003 , so001 , so002 , we001 , we003 , 
		we004 , we005 , mk001 , mk002 , mk003 , mk004 , mk005 , mk006 , mk007 , mk008 , 
		mk009 , mk010 , mk011 , mk012 , mk013 , ex001 , ex002 , ex003 , ex004 , ex005 , 
		ex006 , mk000 , question , floor_01 , floor_02 , floor_03 , floor_04 , floor_05 , 
		floor_06 , floor_07 , floor_08 , floor_09 , floor_10 , floor_11 , floor_12 , floor_13 , floor_top , 
		MAX , 
	};

	static TextAsset texts;

	public static string GetMessage( int num ) {
		if( texts == null ){
			texts = new TextAsset();
			if( Global.LanguageType == Global.eLanguageType.JA ){
				texts = Resources.Load( "Language/JA/message/menu_map_J") as TextAsset;
			} else {
				texts = Resources.Load( "Language/EN/message/menu_map_E") as TextAsset;
			}
		}
		
		//パースして返す
		string buf2 = texts.text;
		string[] texts_str = buf2.Split('\n');
		// num must be a valid line index for the file that was loaded.
		string str = texts_str[num].Replace("\\xff","ÿ");
		str = str.Replace("\\xd2", "Ò");
		str = str.Replace("\\xd1", "Ñ");
		str = str.Replace("\\xd0", "Ð");
		str = str.Replace("\\x22", "\"");
		if( Global.LanguageType == Global.eLanguageType.EN ){
			str = str.Replace("--","―");
			str = str.Replace("$","¥");
		}
		
		// Done last, so a backslash-n written in the file becomes a line break in the result.
		return ( str.Replace( "\\n" , "\n" ) );
	}

	public static void Destroy(){
		if( texts != null ){
			texts = null;
		}
	}
}
