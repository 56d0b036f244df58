/*
 * Animates a screen-distortion ring: a 32-segment annulus mesh whose UVs sample PostEffectMngr's
 * render texture at each vertex's screen position, shifted radially by a distortion amount. Start
 * adds a MeshRenderer and MeshFilter, builds the direction table and the fixed triangle list, then
 * lays out the first frame. Update, unless the inherited pause delegate returns true, advances
 * mTime toward mEndTime and rebuilds vertices and UVs through UpdateRadius. On reaching mEndTime
 * it destroys the whole GameObject.
 */
using UnityEngine;

// ------------------------
// メッシュを使用したデフォーマント
// ------------------------
public class RadialDistortion_Mesh : PostEffectBase
{
	// 定数
	private const int cDiv = 32;		// 分割数

	private Mesh mMesh;					// ポリゴン
	private Vector3[] mVertex;			// 頂点
	private Vector3[] mVec = new Vector3[cDiv];			// ベクトル
	private Vector2[] mUV;				// UV
	private int[] mIndex;				// インデックス

	// 終了タイム
	public float mEndTime = 0.75f;
	// 漸近時のパワー
	public float mPower = 1.0f;			// 半径の変移

	// 開始時の状態
	// 穴の半径
	public float mStartRadius = 100;
	// デフォーマントの幅
	public float mStartWidth = 400;
	// デフォーマントの Mesh が小さい時の UV 歪み量
	public float mStartDistortionOut = -50;		
	public float mStartDistortionIn = 0;			

	// 終了時の状態初期化用
	// 穴の半径
	public float mEndRadius = 800;
	// デフォーマントの幅
	public float mEndWidth = 0;
	// デフォーマントの Mesh が小さい時の UV 歪み量
	public float mEndDistortionOut = 0;		
	public float mEndDistortionIn = 0;			

	// 時間
	private float mTime;

	// 頂点番号を一周分でループさせる
	private int GetLoop(int iNo)
	{
		// Inputs reach at most cDiv*2+1 (65, from the last segment's i*2+3), so one subtraction
		// suffices: 64 maps to 0, and 65 maps to 1.
		if (iNo >= (cDiv * 2))
		{
			return (iNo - (cDiv * 2));
		}

		return iNo;
	}

	// ========================================
	// 外部用
	// ========================================

	// 初期化
	public override void Start()
	{
		// 初期化の基底クラス保存処理に必要
		base.Start();

		// システムで生成したものが残っているので名前を変更してからメッシュを生成
		gameObject.name = "RadialDistortion_Mesh";
		gameObject.AddComponent<MeshRenderer>();
		gameObject.AddComponent<MeshFilter>();

		// メッシュの作成
		mMesh = gameObject.GetComponent<MeshFilter>().mesh;

		// ワールド上に回転
		for(int i=0; i<cDiv; i++) {
			mVec[i] = Quaternion.Euler(0, 0, -(360.0f/(float)cDiv) * i) * Vector3.up;
		}

		// Vertex 2i is the outer point and 2i+1 is the inner point along direction mVec[i].
		mVertex = new Vector3[cDiv * 2];
		mUV = new Vector2[cDiv * 2];
		mIndex = new int[cDiv * 3 * 2];

		// メッシュの初期化
		mMesh.vertices = new Vector3[cDiv * 2];
		mMesh.uv = new Vector2[cDiv * 2];
		mMesh.triangles = new int[cDiv * 3 * 2];

		for(int i=0; i<cDiv; i++) {
			// Each segment gets two triangles: outer i / outer i+1 / inner i, and outer i+1 /
			// inner i+1 / inner i. For i=31, GetLoop closes the ring with 62,0,63 and 0,1,63.
			mIndex[(i * 6) + 0] = GetLoop(i * 2);
			mIndex[(i * 6) + 1] = GetLoop(i * 2 + 2);
			mIndex[(i * 6) + 2] = GetLoop(i * 2 + 1);
			mIndex[(i * 6) + 3] = GetLoop(i * 2 + 2);
			mIndex[(i * 6) + 4] = GetLoop(i * 2 + 3);
			mIndex[(i * 6) + 5] = GetLoop(i * 2 + 1);
		}

		// インデックスだけ先に登録しておく
		mMesh.triangles = mIndex;

		// 時間の初期化
		mTime = 0.0f;
		// 半径でメッシュの変化
		UpdateRadius();
		// 法線の再算出
		mMesh.RecalculateNormals();

		// 描画用マテリアル設定
		gameObject.renderer.material = PostEffectMngr.sInstance.MaterialScreenPlane;
		gameObject.renderer.material.SetTexture("_MainTex", PostEffectMngr.sInstance.RenderTex);
	}

	// 中間処理
	public override void Update()
	{
		// ポーズ
		if(mIsPauseDelegate != null) {
			if(mIsPauseDelegate()) {
				return;
			}
		}

		base.Update();

		// 時間を進める
		mTime = Mathf.Clamp(mTime + Time.deltaTime, 0.0f, mEndTime);

		if(mTime >= mEndTime) {
			gameObject.renderer.material = null;

			// ポスティングしているのでシステムに破棄させる
			GameObject.Destroy(gameObject);

		} else {
			UpdateRadius();
		}
	}

	// 半径を元にメッシュの更新
	private void UpdateRadius()
	{
		// 処理途中に変わるとキリの悪い数値が発生してしまうのでここで代入
		float t = Mathf.Pow(Mathf.Sin((float)mTime / (float)mEndTime * Mathf.PI / 2.0f), mPower);

		// 外側の半径を変更
		float r = Mathf.Lerp(mStartRadius, mEndRadius, t);
		// 穴の大きさを変更
		float r_child = r - Mathf.Lerp(mStartWidth, mEndWidth, t);
		// 内と外で UV 歪み量変更
		float d0 = Mathf.Lerp(mStartDistortionOut, mEndDistortionOut, t);
		float d1 = Mathf.Lerp(mStartDistortionIn, mEndDistortionIn, t);

		// At t=0 with the defaults, r_child is 100-400 = -300; clamping it here collapses the
		// inner ring to the centre instead of placing it on the opposite side.
		if (r_child < 0.0f)
		{
			r_child = 0.0f;
		}

		// 外側計算用
		int vOut;

		// 内側計算用
		int vIn;

		// オブジェクトが画面比でどの程度の大きさか
		// UVに対してオブジェクトが画面の何パーセントとってるか
		var cam_w = mCamera.orthographicSize * mCamera.aspect * 2.0f;
		var cam_h = mCamera.orthographicSize * 2.0f;

		Vector3 pos = transform.position - mCamera.transform.position;

		// カメラが中央基準になっているらしいので調整
		pos = new Vector3(pos.x + cam_w / 2.0f, pos.y + cam_h / 2.0f, pos.z);

		for(int i=0; i<cDiv; i++) {
			vOut = i * 2;
			vIn = i * 2 + 1;

			// 外周を求める
			mVertex[vOut] = mVec[i] * r;

			// 内周を求める
			mVertex[vIn] = mVec[i] * r_child;

			var vOut_pos = mVertex[vOut];
			var vInt_pos = mVertex[vIn];

			// 歪みは画面方向に
			mUV[vOut] = new Vector3((pos.x + vOut_pos.x + mVec[i].x * d0) / cam_w,
									(pos.y + vOut_pos.y + mVec[i].y * d0) / cam_h);
			
			mUV[vIn] = new Vector3((pos.x + vInt_pos.x + mVec[i].x * d1) / cam_w,
									(pos.y + vInt_pos.y + mVec[i].y * d1) / cam_h);
		}

		mMesh.vertices = mVertex;
		mMesh.uv = mUV;
	}
}
