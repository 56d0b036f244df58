/*
 * Charges an ice bind while the player drags across an enemy. GetIsBootPsychic accepts only a
 * fresh drag that starts and stays on an enemy that is not already element-bound, and it records
 * that enemy when booting. During the half-second charge, UpdateTask spawns snow particles at the
 * touch point, more often early on, and cancels if the drag ends or leaves the target. When the
 * charge runs out, the first idle slot of eight pooled BindChildTask instances is started on the
 * target. Snow particles come from one shared FreezeEffectTask, which is told to finish when this
 * task ends.
 */
using System;

public class Freeze : PsychicsBase
{
    private BattleObject TargetObject { get; set; }

    private enum eAnimID
    {
        EffectStart = 10,
        EffectEnd = 12,
    };

    /// <summary>
    /// Size of the snow particle pool handed to FreezeEffectTask, which is the most particles that
    /// can be alive at once.
    /// </summary>
    private const int ConvergentEffectNum = 16;

    private float CheckFrame { get; set; }
    private float ConvergentDelay { get; set; }

    /// <summary>
    /// Charge time of 0.5 s. Its quarter marks also set how fast snow spawns.
    /// </summary>
    private const float cSetCheckFrame = 30.0f / 60.0f;
    private const float cSnowSpeed = 3.0f;

    private FreezeEffectTask SnowTask { get; set; }

    /// <summary>
    /// Size of the bind pool. If all eight are busy when a charge completes, no bind starts, yet
    /// the charge still ends.
    /// </summary>
    private const int cBindChildTask = 8;
    private BindChildTask[] BindChildTaskList { get; set; }

    public Freeze(BattleBadge inParentBadge)
        : base("Freeze", inParentBadge)
    {
        PsychicAction = BattleBadge.eActionType.PSYCHICS_FLOAT;

        SpritePrefab SpriteBase = BattleManager.GetBattleManager.BattlePrefab;

        SpritePrefab.PrefabInfo tPrefabBase = SpriteBase.AddSpritePrefab("Bind", "Player/psychics/BtlPsy_ElementBind");
        ParentBadge.CreateBadgeSprite(tPrefabBase);

        SnowTask = new FreezeEffectTask(tPrefabBase, ConvergentEffectNum);

        // All binds share the one sprite prefab registered above, which also serves the snow
        // effect.
        BindChildTaskList = new BindChildTask[cBindChildTask];
        for (int i = 0; i < cBindChildTask; ++i)
        {
            BindChildTaskList[i] = new BindChildTask(this, tPrefabBase);
        }
    }

    public override void ReleaseTexture()
    {
        foreach (BindChildTask tData in BindChildTaskList)
        {
            tData.ReleaseTexture();
        }
        BindChildTaskList = null;

        SnowTask.ReleaseTexture();
        SnowTask = null;
    }

    private bool CheckCancelPsychics()
    {
        //バッジ波動の強制キャンセル
        if (GetIsCancelPsychics() == true)
        {
            return true;
        }

        //タッチ済か
        if (PlayerObject.BattleTouch.TouchCommand != BattleTouch.eTouchCommand.DRAG)
        {
            return true;
        }

        //タップしてる場所が効果ターゲット位置か
        if (PlayerObject.BattleTouch.TouchCurrentObject != TargetObject)
        {
            return true;
        }

        return false;
    }

    public override void UpdateTask()
    {
        if (CheckCancelPsychics() == true)
        {
            RemoveTask();
            return;
        }

        //効果時間
        CheckFrame -= UnityEngine.Time.deltaTime;

        if (CheckFrame <= 0)
        {
            //ダメージ判定エフェクト表示
            //タッチオブジェクトの吸着
            foreach (BindChildTask tData in BindChildTaskList)
            {
                // A slot still binding another object is skipped, and only the first idle one is
                // started.
                if (tData.IsProcessIdle == false)
                {
                    continue;
                }

                // Damage ID is the first freeze entry shifted by the badge rank, so each rank maps
                // to the next ID in order.
                DamageParam.eDamageID DamageId = ((DamageParam.eDamageID)((int)DamageParam.eDamageID.FREEZE_SET_FIRST + (int)ParentBadge.Param.PsychicsRank));

                tData.ProcessStart(TargetObject, DamageId);

                //バッジフラッシュ
                ParentBadge.UseFlash();

                //チャンス波動開始等
                ParentBadge.UsePsychics();

                break;
            }

            // The charge task ends whether or not a slot was free.
            RemoveTask();
            return;
        }

        //エフェクト下生成
        ConvergentDelay -= UnityEngine.Time.deltaTime;

        if (ConvergentDelay <= 0)
        {
            // Spawn interval grows as the charge drains. Above 0.375 s left a particle spawns
            // every 1/60 s, above 0.25 s every 2/60 s, and below that every 3/60 s.
            if (CheckFrame > cSetCheckFrame * (3.0f / 4.0f))
            {
                ConvergentDelay = 1.0f / 60.0f;
            }
            else if (CheckFrame > cSetCheckFrame * (2.0f / 4.0f))
            {
                ConvergentDelay = 2.0f / 60.0f;
            }
            else
            {
                ConvergentDelay = 3.0f / 60.0f;
            }

            UnityEngine.Vector2 vTouchPos = PlayerObject.BattleTouch.TouchToScreenPos;
            // Unity's integer Random.Range excludes its upper bound, so this picks animation 10 or
            // 11.
            SnowTask.EntrySnowEffect(UnityEngine.Random.Range((int)eAnimID.EffectStart, (int)eAnimID.EffectEnd), vTouchPos, cSnowSpeed);

        }

        //プレイヤーの向きをタッチ位置に合わせる--対象位置に修正
        PlayerObject.SetLookDir(TargetObject.DrawPosition);
    }

    public override void DoInitTask()
    {
        PsychicsHandle = PlayerObject.SetUsePsychics();

        SnowTask.EntryRequestTask();

        CheckFrame = cSetCheckFrame;

        // Starting at zero makes the first snow particle spawn on the first update.
        ConvergentDelay = 0;
    }

    public override void DoFinishTask()
    {
        PlayerObject.UnSetUsePsychics(PsychicsHandle);

        TargetObject = null;

        // Snow is not cut off here. The effect task removes itself once its live particles have
        // faded.
        SnowTask.RemoveRequestTask();
    }

    public override bool GetIsBootPsychic(bool inIsBoot)
    {
        if (PlayerObject.BattleTouch.TouchCommand != BattleTouch.eTouchCommand.DRAG)
        {
            return false;
        }

        //ドラッグ開始位置がプレイヤー上ならダメ
        if (PlayerObject.BattleTouch.GetIsTouchPlayer() == true)
        {
            return false;
        }

        BattleObject tTouchObject = PlayerObject.BattleTouch.TouchCurrentObject;
        if (tTouchObject == null)
        {
            return false;
        }

        // The object under the finger must be the one the drag started on, so a drag that slides
        // onto an enemy does not boot.
        if (tTouchObject != PlayerObject.BattleTouch.TouchTriggerObject)
        {
            return false;
        }

        if (tTouchObject.IsFlag(BattleObject.eFlag.IGNORE) == true)
        {
            return false;
        }

        if (tTouchObject.Type != BattleObject.eBattleObjectType.ENEMY)
        {
            return false;
        }

        if (PsychicUtility.IsCatchObject(tTouchObject, PsychicUtility.ePsychicCatchPriority.ELEMENTBIND) == true)
        {
            return false;
        }

        // Checks with inIsBoot false only test the conditions and leave TargetObject unchanged.
        if (inIsBoot == true)
        {
            TargetObject = tTouchObject;
        }

        return true;
    }
}
