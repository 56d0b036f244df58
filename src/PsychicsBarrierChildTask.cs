/*
 * Shows and runs one active elemental barrier around the player, in fire, water or dark form.
 * SetTypeParam must run first, because it picks the animation ID bases, the damage ID and the
 * per-frame delegate, and it creates the recovery effect for water and dark. ProcessStart plays
 * the ring's appear animation and boot sound. Func_RingStart then brings up the upper, under and
 * direction sprites, after which Func_Loop keeps replaying their animations. Each UpdateTask first
 * re-anchors all four sprites to the player. It then runs the type's update, which damages nearby
 * objects for fire and dark, heals on a timer for water, and heals on a hit for dark. ProcessEnd
 * removes the task, and DoFinishTask hides the sprites and marks the instance idle again.
 */
using UnityEngine;

public class PsychicsBarrierChildTask : TaskBase
{
    private delegate void BarrierChildDelegateFunc();

    public bool IsProcessIdle { get; set; }

    private BarrierBase.PsychicsBarrier ParentPsychics { get; set; }
    private BattlePlayer PlayerObject { get; set; }

    /// <summary>
    /// Base IDs in the shared sprite animation table. eBarrierAnimID and eRingAnimID values are
    /// added to them, so fire uses ring animations 8 and 9 (base 7), water 18 and 19, and dark 28
    /// and 29 or 38 and 39.
    /// </summary>
    private int AnimBaseID { get; set; }
    private int RingBaseID { get; set; }

    private DamageParam.eDamageID DamageID { get; set; }

    /// <summary>
    /// Seconds until the next water heal. ProcessStart sets it to 0, so the first heal happens on
    /// the first update.
    /// </summary>
    private float RecoveryDelay { get; set; }
    /// <summary>
    /// Stays false during the ring's appear phase so guard animations cannot take over sprites that
    /// are not shown yet.
    /// </summary>
    private bool IsRingLoop { get; set; }

    private AnimSprite UpperEffect { get; set; }
    private AnimSprite UnderEffect { get; set; }

    private AnimSprite RingEffect { get; set; }
    private AnimSprite DirEffect { get; set; }

    private AttachEffect AttachEffectTask { get; set; }

    /// <summary>
    /// Type-specific per-frame action chosen by SetTypeParam. UpdateTask calls it without a null
    /// check, so SetTypeParam must be called before the task runs.
    /// </summary>
    private BarrierChildDelegateFunc UpdateDelegate { get; set; }

    private enum eBarrierAnimID
    {
        Hide = 0,
        UpperAlways,        //í èÌï¨éÀÉAÉjÉÅ
        UpperGuard,         //ñhå‰éûï¨éÀÉAÉjÉÅ
        UnderAlways,        //í èÌé˚ë©ÉAÉjÉÅ
        UnderGuard,         //ñhå‰éûé˚ë©ÉAÉjÉÅ
        DirAlways,          //í èÌï˚å¸ìÆÉAÉjÉÅ
        DirGuard,           //ñhå‰éûï˚å¸ìÆÉAÉjÉÅ
    };

    private enum eRingAnimID
    {
        Hide = 0,
        Appear,
        Loop
    };

    public PsychicsBarrierChildTask(BarrierBase.PsychicsBarrier inParentPsychics, SpritePrefab.PrefabInfo inPrefabInfo)
        : base("Barrier")
    {
        IsProcessIdle = true;
        ParentPsychics = inParentPsychics;
        PlayerObject = ParentPsychics.PlayerObject;
        AttachEffectTask = null;

        UpperEffect = new AnimSprite(inPrefabInfo.CreateSprite(Vector2.zero));
        UpperEffect.Hide(true);

        UnderEffect = new AnimSprite(inPrefabInfo.CreateSprite(Vector2.zero));
        UnderEffect.Hide(true);

        RingEffect = new AnimSprite(inPrefabInfo.CreateSprite(Vector2.zero));
        RingEffect.Hide(true);

        DirEffect = new AnimSprite(inPrefabInfo.CreateSprite(Vector2.zero));
        DirEffect.Hide(true);

        BattleUtility.AddTimeStopSprite(UpperEffect.Sprite);
        BattleUtility.AddTimeStopSprite(UnderEffect.Sprite);
        BattleUtility.AddTimeStopSprite(RingEffect.Sprite);
        BattleUtility.AddTimeStopSprite(DirEffect.Sprite);

        //â∫äiÇÃéÀãÖÇÕìßâﬂ
        UpperEffect.Sprite.Color = new Color(1, 1, 1, 0.5f);
        // Upper and under layers are drawn at half opacity.
        UnderEffect.Sprite.Color = new Color(1, 1, 1, 0.5f);

        UpperEffect.SetActive(false);
        UnderEffect.SetActive(false);
        RingEffect.SetActive(false);
        DirEffect.SetActive(false);

        State.Add(new StateFuncs.StateFuncBase("RingStart", Func_RingStart));
        State.Add(new StateFuncs.StateFuncBase("Loop", Func_Loop));
    }

    public void ReleaseTexture()
    {
        BattleUtility.RemoveTimeStopSprite(UpperEffect.Sprite);
        BattleUtility.RemoveTimeStopSprite(UnderEffect.Sprite);
        BattleUtility.RemoveTimeStopSprite(RingEffect.Sprite);
        BattleUtility.RemoveTimeStopSprite(DirEffect.Sprite);

        UpperEffect.DeleteSprite();
        UpperEffect = null;

        UnderEffect.DeleteSprite();
        UnderEffect = null;

        RingEffect.DeleteSprite();
        RingEffect = null;

        DirEffect.DeleteSprite();
        DirEffect = null;

        // The recovery effect exists only for water and dark barriers, so it may be null here.
        if (AttachEffectTask != null)
        {
            AttachEffectTask.ReleaseTexture();
        }

        AttachEffectTask = null;
    }

    public void SetTypeParam(BarrierBase.eBarrierType inType)
    {
        switch (inType)
        {
            //Ç¢Ç∑Éoé¿ï îò
            case BarrierBase.eBarrierType.Fire:
                AnimBaseID = (int)eBarrierAnimID.Hide;
                // The Loop value plus 5 gives a ring base of 7 for fire. Water leaves DamageID
                // unset because its update never deals damage.
                RingBaseID = (int)eRingAnimID.Loop + 5;
                UpdateDelegate = FireChildUpdate;
                DamageID = DamageParam.eDamageID.FIREBARRIER;
                break;
            
            //Ç¢Ç∑Éoé¿ò‚îò
            case BarrierBase.eBarrierType.Water:
                AnimBaseID = 10;
                RingBaseID = 17;
                UpdateDelegate = AquaChildUpdate;

                {
                    SpritePrefab SpriteBase = BattleManager.GetBattleManager.BattlePrefab;

                    SpritePrefab.PrefabInfo tPrefabBase = SpriteBase.AddSpritePrefab("Recovery", "Player/psychics/BtlPsy_Recover");
                    AttachEffectTask = new AttachEffect(tPrefabBase);
                }
                break;

            //Ç¢Ç∑Éoé¿àÍì™
            case BarrierBase.eBarrierType.Dark:
                UpdateDelegate = NegativeChildUpdate;

                // Rank B uses a separate animation set and damage ID, and every other rank uses
                // the standard dark set.
                if (ParentPsychics.ParentBadge.Param.PsychicsRank == BadgeParam.ePsychicsRank.B)
                {
                    AnimBaseID = 30;
                    RingBaseID = 37;
                    DamageID = DamageParam.eDamageID.DARKBARRIER_BLACK;
                }
                else
                {
                    AnimBaseID = 20;
                    RingBaseID = 27;
                    DamageID = DamageParam.eDamageID.DARKBARRIER;
                }

                {
                    SpritePrefab SpriteBase = BattleManager.GetBattleManager.BattlePrefab;

                    SpritePrefab.PrefabInfo tPrefabBase = SpriteBase.AddSpritePrefab("Recovery", "Player/psychics/BtlPsy_Recover");
                    AttachEffectTask = new AttachEffect(tPrefabBase);
                }
                break;
        }
    }

    private void FireChildUpdate()
    {
        BattleDamage.eResult tDamageResult;

        // Damage is centred on the player's ground position and height. A hit plays the guard
        // animation and does not heal.
        tDamageResult = PsychicUtility.DamageLocate(ParentPsychics, DamageID, PlayerObject.ScreenPosition, PlayerObject.ZOffset);

        if (tDamageResult == BattleDamage.eResult.HIT)
        {
            SetGuardAnimBarrier();
        }
    }

    private void AquaChildUpdate()
    {
        RecoveryDelay -= Time.deltaTime;
        if (RecoveryDelay <= 0)
        {
            // Resets the timer from the rank's SIGN_UP value in frames. For example, 90 means a
            // heal every 1.5 s.
            RecoveryDelay = ParentPsychics.RankParam.RankValue[(int)BadgeParam.ePsychicsRankValue.SIGN_UP] / 60.0f;

            HealBarrier(ParentPsychics.RankParam.RankValue[(int)BadgeParam.ePsychicsRankValue.BARRIER_VALUE]);
        }
    }

    private void NegativeChildUpdate()
    {
        //Damage
        BattleDamage.eResult tDamageResult;

        DamageParam.eDamageID DamageId = DamageID;
        // The rank-B damage is raised to its stronger ID only while the battle's IsBadgeBlackSix
        // flag is set, and the stored DamageID is not changed.
        if (DamageId == DamageParam.eDamageID.DARKBARRIER_BLACK && BattleParam.GetBattleParam.IsBadgeBlackSix == true)
        {
            DamageId = DamageParam.eDamageID.DARKBARRIER_BLACK_TRUE;
        }

        tDamageResult = PsychicUtility.DamageLocate(ParentPsychics, DamageId,
                                                    PlayerObject.ScreenPosition, PlayerObject.ZOffset);

        if (tDamageResult == BattleDamage.eResult.HIT)
        {
            SetGuardAnimBarrier();
            // Dark heals once for each frame whose damage call reports a hit.
            HealBarrier(ParentPsychics.RankParam.RankValue[(int)BadgeParam.ePsychicsRankValue.BARRIER_VALUE]);
        }
    }

    public void ProcessStart()
    {
        IsProcessIdle = false;

        IsRingLoop = false;

        RecoveryDelay = 0;

        RingEffect.SetActive(true);
        RingEffect.SetShow(true);
        // The appear animation plays first, and Func_RingStart waits for it to finish before
        // showing the other sprites.
        RingEffect.PlayAnimation(RingBaseID + (int)eRingAnimID.Appear, true);

        UpdateBarrierPosition();

        switch (ParentPsychics.BarrierType)
        {
            case BarrierBase.eBarrierType.Fire:
                BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_firebarrier_boot01, PlayerObject.NekuSprite.Position);
                break;

            case BarrierBase.eBarrierType.Water:
                BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_waterbarrier_boot01, PlayerObject.NekuSprite.Position);
                break;

            case BarrierBase.eBarrierType.Dark:
                BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_darkseald_boot01_01, PlayerObject.NekuSprite.Position);
                break;
        }

        State.SetState("RingStart");
    }

    private void Func_RingStart()
    {
        if (RingEffect.IsAnimating() == false)
        {
            // The ring switches to its looping animation and the three other layers appear
            // together, starting with their idle animations.
            RingEffect.PlayAnimation(RingBaseID + (int)eRingAnimID.Loop);

            UpperEffect.SetActive(true);
            UpperEffect.PlayAnimation(AnimBaseID + (int)eBarrierAnimID.UpperAlways);
            UpperEffect.SetShow(true);

            UnderEffect.SetActive(true);
            UnderEffect.PlayAnimation(AnimBaseID + (int)eBarrierAnimID.UnderAlways);
            UnderEffect.SetShow(true);

            DirEffect.SetActive(true);
            DirEffect.PlayAnimation(AnimBaseID + (int)eBarrierAnimID.DirAlways);
            DirEffect.SetShow(true);

            State.SetState("Loop");

            IsRingLoop = true;
        }
    }

    private void Func_Loop()
    {
        // Any layer whose animation has ended, whether idle or guard, goes back to its idle
        // animation, so a guard animation plays once and then returns to idle.
        if (UpperEffect.IsAnimating() == false)
        {
            UpperEffect.PlayAnimation(AnimBaseID + (int)eBarrierAnimID.UpperAlways);
        }

        if (UnderEffect.IsAnimating() == false)
        {
            UnderEffect.PlayAnimation(AnimBaseID + (int)eBarrierAnimID.UnderAlways);
        }

        // The direction layer's cycle also sets the timing of the looping type sound, which plays
        // once each time that animation restarts.
        if (DirEffect.IsAnimating() == false)
        {
            DirEffect.PlayAnimation(AnimBaseID + (int)eBarrierAnimID.DirAlways);

            switch (ParentPsychics.BarrierType)
            {
                case BarrierBase.eBarrierType.Fire:
                    BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_firebarrier_fx01, PlayerObject.NekuSprite.Position);
                    break;
                case BarrierBase.eBarrierType.Water:
                    BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_waterbarrier_fx01, PlayerObject.NekuSprite.Position);
                    break;
                case BarrierBase.eBarrierType.Dark:
                    BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_darkseald_dark01_01, PlayerObject.NekuSprite.Position);
                    break;
            }
        }
    }

    private void UpdateBarrierPosition()
    {
        Vector2 vDrawPos = ParentPsychics.PlayerObject.DrawPosition;
        float vAngleY = 0.0f;

        // The three body layers face 180 degrees when the player is not facing front. The ring
        // uses the opposite rotation below.
        if ((int)ParentPsychics.PlayerObject.Dir != (int)BattlePlayer.eDirID.FRONT)
        {
            vAngleY = 180.0f;
        }

        Quaternion AngleBase = Quaternion.Euler(0, vAngleY, 0);

        //Priority
        float PriorityBase = PlayerObject.Priority;

        // Small negative offsets from the player's priority stack the layers in a fixed order:
        // under (-0.0001), ring (-0.0002), upper (-0.0003), then direction (-0.0004).
        UnderEffect.Priority = PriorityBase - 0.0001f;
        UnderEffect.transform.position = CalcCamera.ScreenToGlobal(vDrawPos, UnderEffect.Priority);
        UnderEffect.transform.rotation = AngleBase;

        UpperEffect.Priority = PriorityBase - 0.0003f;
        UpperEffect.transform.position = CalcCamera.ScreenToGlobal(vDrawPos, UpperEffect.Priority);
        UpperEffect.transform.rotation = AngleBase;

        DirEffect.Priority = PriorityBase - 0.0004f;
        DirEffect.transform.position = CalcCamera.ScreenToGlobal(vDrawPos, DirEffect.Priority);
        DirEffect.transform.rotation = AngleBase;

        RingEffect.Priority = PriorityBase - 0.0002f;
        RingEffect.transform.position = CalcCamera.ScreenToGlobal(vDrawPos, RingEffect.Priority);

        vAngleY = 0.0f;

        if ((int)ParentPsychics.PlayerObject.Dir == (int)BattlePlayer.eDirID.FRONT)
        {
            vAngleY = 180.0f;
        }

        AngleBase = Quaternion.Euler(0, vAngleY, 0);
        RingEffect.transform.rotation = AngleBase;
    }

    private void SetGuardAnimBarrier()
    {
        if (IsRingLoop == false)
        {
            return;
        }

        UpperEffect.PlayAnimation(AnimBaseID + (int)eBarrierAnimID.UpperGuard, true);
        UnderEffect.PlayAnimation(AnimBaseID + (int)eBarrierAnimID.UnderGuard, true);
        DirEffect.PlayAnimation(AnimBaseID + (int)eBarrierAnimID.DirGuard, true);
    }

    private void HealBarrier(float inHealValue)
    {
        BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_boy_recover_drink, PlayerObject.NekuSprite.Position);

        // âÒïúéûÇÃÉGÉtÉFÉNÉgÇÃäJén 0f, I^ 0.09999f(è≠ÇµìÆÇ¢ÇΩéûÇ…çƒê∂dÇÌÇ»Ç¢ÇÊÇ§Ç…)
        AttachEffect.EntryAttachEffect(PlayerObject, AttachEffectTask, 0f, 0.09999f);

        // The heal is a percentage of max HP, truncated to an int. For example, MaxHP 500 with
        // value 3 heals 15.
        int tHealValue = (int)(PlayerObject.MaxHP * inHealValue / 100.0f);
        BattleManager.GetBattleManager.GainPlayerHP(tHealValue);

        PopNumberTask.EntryPlayerRecovery(PlayerObject, tHealValue);
    }

    public void ProcessEnd()
    {
        // Cleanup happens in DoFinishTask when the task manager finishes the task.
        RemoveTask();
    }

    public override void UpdateTask()
    {
        // Sprites are re-anchored before the type update so damage and guard animations use this
        // frame's player position, and state advances last.
        UpdateBarrierPosition();
        UpdateDelegate();
        State.Update();
    }

    public override void DoFinishTask()
    {
        // Marks this instance reusable for the next ProcessStart once the barrier ends.
        IsProcessIdle = true;

        UpperEffect.SetActive(false);
        UnderEffect.SetActive(false);
        RingEffect.SetActive(false);
        DirEffect.SetActive(false);
    }
}
