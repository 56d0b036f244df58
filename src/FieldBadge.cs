using UnityEngine;

/// <summary>
/// The badge icon of the field. The icon has not joined the field yet: no screen point is on it
/// and no badge check runs, so the cursor takes every tap.
/// </summary>
public class FieldBadge : MonoBehaviour
{
	private static FieldBadge mFieldBadge = null;
	private bool mIsCheck = false;

	public static FieldBadge instance
	{
		get { return mFieldBadge; }
	}

	void Awake()
	{
		mFieldBadge = this;
	}

	public bool posInBadge(Vector3 inScreenPos)
	{
		return false;
	}

	public bool IsCheck()
	{
		return mIsCheck;
	}
}
