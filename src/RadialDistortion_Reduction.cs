/*
 * Shrinks a radial distortion toward mCenter over mReductionTime seconds. Reset sets the starting
 * radius large enough to reach the screen corners from mCenter and restarts the countdown; without
 * it mReductionTime_ is 0, and the first unpaused Update destroys the component. OnRenderImage
 * derives the current radius from the remaining time and passes it, with the fixed settings, to
 * the material before blitting.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/RadialDistortion_Reduction")]

public class RadialDistortion_Reduction : ImageEffectBase
{
    public delegate bool PauseDelegate();
    public PauseDelegate mIsPauseDelegate = null;

	// 縮小し終わるまで時間
	public float mReductionTime = 4.0f;

	// 時間からどの程度変化させるか
    public float mRadius = 0;	// 適用範囲
	public float mTimePow = 6.0f;

    public void Reset()
	{
		float center_offset = (new Vector2(0.5f, 0.5f) - mCenter).magnitude * 2.0f;	// 画面の四隅から (0.0f ... 1.0f)

		mRadius = 1.0f + mWidth + center_offset;
		mReductionTime_ = mReductionTime;
	}

	public void Update()
	{
		// ポーズ
		if(mIsPauseDelegate != null) {
			if(mIsPauseDelegate()) {
				return;
			}
		}

		mReductionTime_ -= Time.deltaTime;

		if(mReductionTime_ <= 0.0f) {
			Destroy(this);
		}
	}

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
		Material material = base.material;

		material.SetVector("mCenter", new Vector4(mCenter.x, mCenter.y, 0.0f, 0.0f));

		// 徐々に縮小される
		float t = 1.0f-Mathf.Sin(Mathf.PI*(((mReductionTime_/mReductionTime)*0.5f)+0.5f));
		float temp_automation_Radius = mRadius * Mathf.Pow(t, mTimePow);
		material.SetFloat("mRadius", temp_automation_Radius);

		material.SetFloat("mPow", mPow);
		material.SetFloat("mDistortion", mDistortion);
		material.SetFloat("mWidth", mWidth);
		material.SetFloat("mAspect", camera.aspect);

		// 光の当たっていないところを描画
		float min = Mathf.Clamp(temp_automation_Radius-mWidth, 0.0f, temp_automation_Radius);

		material.SetFloat("mMin", min);			// 0.0f ... 1.0f
		material.SetFloat("mWidthNow", temp_automation_Radius - min);	// 大きさ (0.0f ... 1.0f)

		Graphics.Blit(source, destination, material);
    }

	// 中心点
	public Vector2 mCenter = new Vector2(0.5f, 0.5f);		// 0.0f ... 1.0f

	// 歪みの幅 (0.0f ... 1.0f)
	public float mWidth = 0.25f;

	// 歪みの大きさ (0.0f ... 1.0f)
	public float mDistortion = 0.05f;

	// 歪みの開始のパワー乗数 (開始値上がりやすい <-> 定常値上がりやすい)
	public float mPow = 3.0f;

	private float mReductionTime_;
} 
