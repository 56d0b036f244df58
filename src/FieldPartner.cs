using UnityEngine;

/// <summary>
/// The partner who follows the player on the field, at the player's speed.
/// </summary>
public class FieldPartner : MonoBehaviour
{
	private static FieldPartner mFieldPartner = null;
	private float mSpeed;

	public static FieldPartner instance
	{
		get { return mFieldPartner; }
	}

	void Awake()
	{
		mFieldPartner = this;
	}

	public void SetSpeed(float inSpeed)
	{
		mSpeed = inSpeed;
	}
}
