/*
 * Each frame advances mPeriodOffset by mPeriodSpeed per second, wraps it into 0..1 with a single
 * correction, and passes it with mPower and mPeriodCount to the renderer's material.
 */
using UnityEngine;

public class RasterScroll : MonoBehaviour
{
	private void Update()
	{
		mPeriodOffset += Time.deltaTime * mPeriodSpeed;
		
		if (mPeriodOffset >= 1.0f)
		{
			mPeriodOffset -= 1.0f;
		}

		if (mPeriodOffset < 0.0f)
		{
			mPeriodOffset += 1.0f;
		}

		gameObject.renderer.material.SetFloat("mPower", mPower);
		gameObject.renderer.material.SetFloat("mPeriodOffset", mPeriodOffset);
		gameObject.renderer.material.SetFloat("mPeriodCount", mPeriodCount);
	}

	public float mPeriodOffset = 0.0f;
	public float mPower = 0.02f;
	public float mPeriodSpeed = 0.5f;
	public float mPeriodCount = 1.5f;
}
