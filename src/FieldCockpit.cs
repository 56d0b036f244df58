/*
 * Draws a HUD holding a BUTA icon and a clock of the device's local time, positioned each frame
 * relative to FieldCamera's position. Start creates one sprite per SPR slot. Every Update
 * refreshes the clock digits on a countdown of roughly a minute and repositions the sprites from
 * the camera's half extents. Entry chooses the icon and clock-face animations, while Leave and
 * ScanMode hide sprites. Term destroys everything and nulls the array, after which Update returns
 * early. English language uses 12-hour digits with AM/PM faces, and any other language uses
 * 24-hour digits and a single face.
 */
using UnityEngine;

public class FieldCockpit : MonoBehaviour
{
    // スプライトの種類
    private enum SPR
    {
        BUTA = 0,
        WATCH,

        HOUR_10,
        HOUR_1,
        MINUTE_10,
        MINUTE_1,

        MAX
    }
    // アニメインデックス
    private const int ANMIDX_BUTA_ON = 27;
    private const int ANMIDX_BUTA_OFF = 28;
    private const int ANMIDX_WATCH = 37;
    /// <summary>
    /// Digit d plays ANMIDX_TIME_0 + d, so 0..9 map to 41..50.
    /// </summary>
    private const int ANMIDX_TIME_0 = 41;
    private const int ANMIDX_AM = 54;
    private const int ANMIDX_PM = 55;
    // 変数
    private PackedSprite[] mSprite = new PackedSprite[(int)SPR.MAX];    // スプライト(SPR)
    /// <summary>
    /// Starting at 0 makes the first UpdateAnm go negative and refresh immediately.
    /// </summary>
    private float mTime;        // 時間の更新チェック用(更新するとき以外は0以下)

    // static
    private static FieldCockpit mFieldCockpit = null;

    // シングルトン
    public static FieldCockpit instance
    {
        get
        {
            return mFieldCockpit;
        }
    }
    private void Awake()
    {
        mFieldCockpit = this;     // シングルトンを設定
    }
    // GameObject初期化
    private void Start()
    {
        mTime = 0.0f;      // 時間の更新チェック用
        for (int i = 0; i < (int)SPR.MAX; ++i)
        {
            mSprite[i] = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Field/UI_Field"), Vector3.zero, Quaternion.identity);
            mSprite[i].CalcCamera = CalcCamera.GetCamera;
            mSprite[i].Hide( false );
        }
    }
    // GameObject更新
    private void Update()
    {
        if (mSprite == null)
        {
            return;
        }

        UpdateAnm();
        Move();
    }
    // 登場
    public void Entry()
    {
        int wButaAnm = ANMIDX_BUTA_OFF;
        // The icon animation is chosen only here, from FieldNSymbolMgr.NSymbol_isPig.
        if (FieldNSymbolMgr.NSymbol_isPig())
        {
            wButaAnm = ANMIDX_BUTA_ON;
        }
        mSprite[(int)SPR.BUTA].PlayAnim(wButaAnm);

        if (Global.LanguageType == Global.eLanguageType.EN)
        {
            // 英語表記の時は12時間表示のアニメーションを再生する
            System.DateTime now = System.DateTime.Now;
            int wHour = now.Hour;
            bool wIsPM = false;
            // Under 12-hour conversion, 0 stays 0 as AM, 12 stays 12 as PM, and 13 becomes 1 as
            // PM. Here only the PM flag is used.
            if (12 <= wHour)
            {
                if (12 < wHour)
                {
                    wHour -= 12;
                }
                wIsPM = true;
            }
            mSprite[(int)SPR.WATCH].PlayAnim(wIsPM ? ANMIDX_PM : ANMIDX_AM);
        }
        else
        {
            // 日本語
            mSprite[(int)SPR.WATCH].PlayAnim(ANMIDX_WATCH);
        }
    }
    // 離脱
    public void Leave()
    {
        // Entry never unhides the sprites; in this class only ScanMode(false) shows them again.
        for (int i = 0; i < (int)SPR.MAX; ++i)
        {
            mSprite[i].Hide( true );
        }
    }

    public void Term()
    {
        // The null checks let Term run more than once without error.
        if (mSprite == null)
        {
            return;
        }
        for (int i = 0; i < (int)SPR.MAX; ++i)
        {
            if (mSprite[i] != null)
            {
                Destroy(mSprite[i].gameObject);
                mSprite[i] = null;
            }
        }
        mSprite = null;
    }
    // アニメーションの更新
    private void UpdateAnm()
    {
        // The countdown runs on frame time and is not aligned to minute boundaries, so the shown
        // minute can trail the clock by up to about 60 seconds.
        mTime -= Time.deltaTime;
        if (mTime < 0.0f)
        {
            System.DateTime now = System.DateTime.Now;
            int wHour = now.Hour;
            if (Global.LanguageType == Global.eLanguageType.EN)
            {
                // 英語表記の時は12時間表示のアニメーションを再生する
                bool wIsPM = false;
                if (12 <= wHour)
                {
                    if (12 < wHour)
                    {
                        wHour -= 12;
                    }
                    wIsPM = true;
                }
                mSprite[(int)SPR.WATCH].PlayAnim(wIsPM ? ANMIDX_PM : ANMIDX_AM);
            }

            // 時
            mSprite[(int)SPR.HOUR_10].PlayAnim(ANMIDX_TIME_0 + (wHour / 10));
            // For example, 21:07 shows hour digits 2 and 1 in 24-hour form, or 0 and 9 in English
            // 12-hour form.
            mSprite[(int)SPR.HOUR_1].PlayAnim(ANMIDX_TIME_0 + (wHour % 10));

            // 分
            int wMinute = now.Minute;
            mSprite[(int)SPR.MINUTE_10].PlayAnim(ANMIDX_TIME_0 + (wMinute / 10));
            mSprite[(int)SPR.MINUTE_1].PlayAnim(ANMIDX_TIME_0 + (wMinute % 10));

            // Reset the countdown to 60 seconds.
            mTime = 60.0f;
        }
    }
    // 移動
    private void Move()
    {
        // This repeats FieldCamera's half-extent math every frame, so aspect changes are followed.
        float wHalfWidth = FieldCamera.instance.cameraObject.orthographicSize;
        Rect wPixelRect = FieldCamera.instance.cameraObject.pixelRect;
        float wHalfHeight = wPixelRect.height * wHalfWidth / wPixelRect.width;
        Vector2 wCamPos = FieldCamera.instance.GetPos();
        // The anchor is the camera position plus (halfWidth-215, halfHeight-8). With camera (0,0),
        // halfWidth 420 and halfHeight 236.25 it is (205, 228.25).
        wCamPos.x += wHalfWidth - 215;
        wCamPos.y += wHalfHeight - 8;

        // 豚
        mSprite[(int)SPR.BUTA].transform.position = FieldManager.FieldToWorldPos( wCamPos, - 90 );

        // The loop covers only WATCH, which takes the BUTA sprite's world position.
        for (int i = (int)SPR.WATCH; i <= (int)SPR.WATCH; ++i)
        {
            mSprite[i].transform.position = mSprite[(int)SPR.BUTA].transform.position;
        }

        // 時計表示時は、時計表示位置を調整
        if (Global.LanguageType == Global.eLanguageType.EN)
        {
            // 英語(12時間計)用の位置調整
            wCamPos.x -= 38;
        }
        else
        {
            // The digits then step by 16, 24 and 16. From anchor x 205 in Japanese they land at
            // 201, 217, 241 and 257.
            wCamPos.x -= 4;
        }
        mSprite[(int)SPR.HOUR_10].transform.position = FieldManager.FieldToWorldPos(wCamPos, -90);
        wCamPos.x += 16;
        mSprite[(int)SPR.HOUR_1].transform.position = FieldManager.FieldToWorldPos(wCamPos, -90);
        wCamPos.x += 24;
        mSprite[(int)SPR.MINUTE_10].transform.position = FieldManager.FieldToWorldPos(wCamPos, -90);
        wCamPos.x += 16;
        mSprite[(int)SPR.MINUTE_1].transform.position = FieldManager.FieldToWorldPos(wCamPos, -90);
    }

    // スキャン中かどうかを設定
    public void ScanMode(bool inIsScan)
    {
        // Every sprite's visibility is tied to scan mode. Leaving scan re-applies only the clock
        // face, so the digits keep their last animation.
        for (int i = 0; i < (int)SPR.MAX; ++i)
        {
            mSprite[i].Hide(inIsScan);
        }

        if (inIsScan == false)
        {
            if (Global.LanguageType == Global.eLanguageType.EN)
            {
                // 英語表記の時は12時間表示のアニメーションを再生する
                System.DateTime now = System.DateTime.Now;
                int wHour = now.Hour;
                bool wIsPM = false;
                if (12 <= wHour)
                {
                    if (12 < wHour)
                    {
                        wHour -= 12;
                    }
                    wIsPM = true;
                }
                mSprite[(int)SPR.WATCH].PlayAnim(wIsPM ? ANMIDX_PM : ANMIDX_AM);
            }
            else
            {
                // 日本語
                mSprite[(int)SPR.WATCH].PlayAnim(ANMIDX_WATCH);
            }
        }
    }
}
