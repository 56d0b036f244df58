using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/RadialDistortion_Expansion")]

public class RadialDistortion_Expansion : ImageEffectBase
{
    public float mRadius = 0;	// 適用範囲

    public delegate bool PauseDelegate();
    public PauseDelegate mIsPauseDelegate = null;

    public void Update()
    {
		// ポーズ
		if(mIsPauseDelegate != null) {
			if(mIsPauseDelegate()) {
				return;
			}
		}

		// center_offset is the distance of the centre from mid-screen, doubled: a centre at (0,0)
		// gives about 1.41, so the ring must travel further before it has left every corner.
		float center_offset = (new Vector2(0.5f, 0.5f) - mCenter).magnitude * 2.0f;	// 画面の四隅から (0.0f ... 1.0f)

		mRadius += Time.deltaTime * mRadiusSpeed;

		// The component removes itself once the trailing edge (mRadius - mWidth) has passed 1 +
		// center_offset, so the ring is off screen before it goes.
		if(mRadius >= 1.0f + mWidth + center_offset) {
			Destroy(this);
		}
    }

    // Called by the camera to apply the image effect      
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
		Material material = base.material;

		material.SetVector("mCenter", new Vector4(mCenter.x, mCenter.y, 0.0f, 0.0f));
		material.SetFloat("mRadius", mRadius);
		material.SetFloat("mPow", mPow);
		material.SetFloat("mDistortion", mDistortion);
		material.SetFloat("mWidth", mWidth);
		material.SetFloat("mAspect", camera.aspect);

		// 光の当たっていないところを描画

		float min = Mathf.Clamp(mRadius-mWidth, 0.0f, mRadius);

		// mMin is the inner edge of the band, kept at zero or above; while mRadius is still below
		// mWidth the band starts at the centre.
		material.SetFloat("mMin", min);			// 0.0f ... 1.0f
		material.SetFloat("mWidthNow", mRadius - min);	// 大きさ (0.0f ... 1.0f)

		Graphics.Blit(source, destination, material);
    }

	// 中心点
	public Vector2 mCenter = new Vector2(0.5f, 0.5f);		// 0.0f ... 1.0f

	// 広がっていく速度
	public float mRadiusSpeed = 1.25f;

	// 歪みの幅 (0.0f ... 1.0f)
	public float mWidth = 0.25f;

	// 歪みの大きさ (0.0f ... 1.0f)
	public float mDistortion = 0.05f;

	// 歪みの開始のパワー乗数 (開始値上がりやすい <-> 定常値上がりやすい)
	public float mPow = 3.0f;
}
