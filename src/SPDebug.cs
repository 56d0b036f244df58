/*
 * Debug overlay that draws PlayTime and HitCount as bold black 17-point labels at fixed screen
 * positions; other code sets the values.
 */
using UnityEngine;

public class SPDebug : MonoBehaviour
{
	public float PlayTime { get; set; }

	public int HitCount { get; set; }

	private void Start()
	{
		this.style = new GUIStyle();
		this.style.fontSize = 17;
		this.styleState = new GUIStyleState();
		this.styleState.textColor = Color.black;
		this.PlayTime = 0f;
		this.HitCount = 0;
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		this.style.normal = this.styleState;
		this.style.fontStyle = FontStyle.Bold;
		// Subtracting the remainder cuts PlayTime toward zero at thousandths, so 12.34567 shows
		// about 12.345.
		GUI.Label(new Rect(400f, 28f, 300f, 30f), "PlayTime: " + (this.PlayTime - this.PlayTime % 0.001f), this.style);
		GUI.Label(new Rect(400f, 43f, 300f, 30f), "HitCount: " + this.HitCount, this.style);
	}

	public void SetHitCount(int c)
	{
		this.HitCount = c;
	}

	public void PrintLog(string str)
	{
	}

	private GUIStyle style;

	private GUIStyleState styleState;
}
