/*
 * Shows the static test string on guiText whenever it is non-empty.
 */
using UnityEngine;


public class UIDraw : MonoBehaviour {

	private static string mUITESTString;
	
	void Start () {
		mUITESTString = string.Empty;
	}

	void Update () {
		if( 0 < mUITESTString.Length ) {
			guiText.text = mUITESTString;
		}
	}

}
