/*
 * Draws a pool of short-lived snow particles used by the freeze charge. EntrySnowEffect starts the
 * first idle particle at a screen point with a random heading in the upper half. Each frame
 * UpdateTask moves every live particle, turning its heading step by step until it points straight
 * along +y, and hides it after half a second. The task is registered through EntryRequestTask, and
 * after RemoveRequestTask it stays registered only until every particle is idle. DoFinishTask
 * hides any particle still showing.
 */
using System;
using UnityEngine;

public class FreezeEffectTask : TaskBase
{
    class SnowEffect
    {
        /// <summary>
        /// Lifetime of each particle in seconds.
        /// </summary>
        private const float cSetTimeToLive = 0.5f;

        /// <summary>
        /// Turn step in degrees per 1/60 s frame, scaled by frame time so turning speed does not
        /// depend on frame rate.
        /// </summary>
        private const float cSetDiffAngle = 4.3945312f;

        private AnimSprite EffectSprite;

        public SnowEffect(SpritePrefab.PrefabInfo inPrefabInfo)
        {
            EffectSprite = new AnimSprite(inPrefabInfo.CreateSprite(Vector2.zero));
            EffectSprite.SetActive(false);

            BattleUtility.AddTimeStopSprite(EffectSprite.Sprite);

            IsIdleProcess = true;
        }

        public bool IsIdleProcess { get; set; }

        private Vector2 ScreenPosition { get; set; }

        private Vector2 Vector { get; set; }
        private float Speed { get; set; }
        private float TimeToLive { get; set; }

        public void ReleaseTexture()
        {
            BattleUtility.RemoveTimeStopSprite(EffectSprite.Sprite);
            EffectSprite.DeleteSprite();
            EffectSprite = null;
        }

        public void EntrySnow(int inAnimID, Vector2 inPosition, Vector2 inVector, float inSpeed)
        {
            ScreenPosition = inPosition;

            // Motion is cleared while the sprite is placed at its start point, and the real
            // heading and speed are stored only after that.
            Vector = Vector2.zero;

            EffectSprite.SetActive(true);
            EffectSprite.SetShow(true);
            EffectSprite.PlayAnimation(inAnimID, true);

            UpdatePosition();

            Vector = inVector;
            Speed = inSpeed;

            TimeToLive = cSetTimeToLive;

            IsIdleProcess = false;
        }

        public void RemoveSnow()
        {
            IsIdleProcess = true;

            EffectSprite.Hide(true);
            EffectSprite.SetActive(false);
        }

        public void UpdateState()
        {
            TimeToLive -= Time.deltaTime;

            if (TimeToLive <= 0)
            {
                RemoveSnow();
            }
            else
            {
                //移動
                UpdateVector();

                //位置
                UpdatePosition();
            }
        }

        private void UpdateVector()
        {
            //60fps時の移動補間
            float vAdjustRate = 60.0f * Time.deltaTime;

            //60fps時の角度補間
            float vAdjustAngle = (cSetDiffAngle * Time.deltaTime) * 60.0f;

            ScreenPosition += Vector * Speed * vAdjustRate;

            float tDiffAngle = Vector2.Angle(new Vector2(0, 1.0f), Vector);

            // Once the gap to (0,1) is smaller than one step, the heading snaps to (0,1) so it
            // does not overshoot and swing back and forth. The sign of x picks the side to rotate.
            if (tDiffAngle < vAdjustAngle)
            {
                Vector = new Vector2(0, 1.0f);
            }
            else if (Vector.x > 0)
            {
                Vector = Utility.Vector2AddRotate(Vector, vAdjustAngle);
            }
            else
            {
                Vector = Utility.Vector2AddRotate(Vector, -vAdjustAngle);
            }
        }

        private void UpdatePosition()
        {
            Vector2 vWindowPos = ScreenPosition;

            // Particles use one fixed depth value instead of following any object's priority.
            EffectSprite.transform.position = CalcCamera.ScreenToGlobal(vWindowPos, 46.9f);
        }
    }

    private SnowEffect[] mSnowEffectList;

    private BattleManager BattleManagerObject { get; set; }

    /// <summary>
    /// Set by RemoveRequestTask and cleared on re-registration. UpdateTask removes the task only
    /// when this is set and no particle is live.
    /// </summary>
    private bool IsRemoveReserve { get; set; }

    private int EffectNum { get; set; }

    public FreezeEffectTask(SpritePrefab.PrefabInfo inPrefabInfo, int inEffectNum)
        : base("FreezeEffectTask")
    {
        BattleManagerObject = BattleManager.GetBattleManager;

        EffectNum = inEffectNum;
        mSnowEffectList = new SnowEffect[EffectNum];

        for (int i = 0; i < EffectNum; i++)
        {
            mSnowEffectList[i] = new SnowEffect(inPrefabInfo);
        }

        IsRemoveReserve = false;
    }

    public void ReleaseTexture()
    {
        foreach (SnowEffect tData in mSnowEffectList)
        {
            tData.ReleaseTexture();
        }

        mSnowEffectList = null;
    }

    public bool EntrySnowEffect(int inAnimID, Vector2 inScreenPosition, float inSpeed)
    {
        bool IsEntry = false;

        foreach (SnowEffect tData in mSnowEffectList)
        {
            // Only the first idle particle is used. When all are live, nothing spawns and false is
            // returned.
            if (tData.IsIdleProcess == true)
            {
                // The angle ranges from 123.75 to 236.25 degrees, and (sin, -cos) turns it into a
                // unit vector with positive y. For example, 180 gives (0, 1) and 123.75 gives
                // about (0.83, 0.56).
                float tDir = 90.0f + UnityEngine.Random.Range(135.0f / 4.0f, 146.25f);

                Vector2 tVector = new Vector2(Mathf.Sin(tDir * Mathf.Deg2Rad), -Mathf.Cos(tDir * Mathf.Deg2Rad));

                tData.EntrySnow(inAnimID, inScreenPosition, tVector, inSpeed);

                IsEntry = true;
                break;
            }
        }

        return IsEntry;
    }

    public void EntryRequestTask()
    {
        // A task that is already registered is not added again.
        if (IsAddTaskManager == false)
        {
            this.IsRemoveReserve = false;
            BattleManagerObject.PsychicsTaskManager.AddTask(this);
        }
    }

    // 待機状態になったら撤去
    public void RemoveRequestTask()
    {
        // Reserving removal on a task that has already finished is skipped.
        if (IsFinish == false)
        {
            IsRemoveReserve = true;
        }
    }


    public override void UpdateTask()
    {
        // Stays true only if every particle is idle, so removal waits for the last live one to
        // expire.
        bool tIsFinish = true;

        foreach (SnowEffect tData in mSnowEffectList)
        {
            if (tData.IsIdleProcess == false)
            {
                tData.UpdateState();

                tIsFinish = false;
            }
        }

        if (tIsFinish == true && IsRemoveReserve == true)
        {
            RemoveTask();
        }
    }

    public override void DoFinishTask()
    {
        RemoveEffect();
    }

    public void RemoveEffect()
    {
        foreach (SnowEffect tData in mSnowEffectList)
        {
            if (tData.IsIdleProcess == false)
            {
                tData.RemoveSnow();
            }
        }
    }
}
