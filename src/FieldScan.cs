using UnityEngine;

/// <summary>
/// The field's scan mode (the player reads the minds of passers-by). While it is in use the area
/// names hide; when it is ready (not in use) new talk icons sound.
/// </summary>
public class FieldScan : MonoBehaviour
{
	private static FieldScan mFieldScan = null;
	private bool mIsUse = false;

	public static FieldScan instance
	{
		get { return mFieldScan; }
	}

	void Awake()
	{
		mFieldScan = this;
	}

	public bool IsUse()
	{
		return mIsUse;
	}

	public bool IsReady()
	{
		return !mIsUse;
	}
}
