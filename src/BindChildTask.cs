/*
 * Runs one bind effect that clings to a single battle object, using either the rock or the ice
 * look depending on the owning badge's psychic type. A caller keeps several of these and reuses
 * them, checking IsProcessIdle and then calling ProcessStart, which attaches the object, plays the
 * first sound and registers the task. Each frame the state machine moves from Appear to Cling to
 * Release. Cling counts down the hold time, releases the object, and falls back to the object's
 * last screen position. DoFinishTask sets the idle flag again so the slot can be reused, and
 * ReleaseTexture frees the sprite when the owner is torn down.
 */
using UnityEngine;

public class BindChildTask : TaskBase
{
    private enum eAnimID
    {
        Appear = 0,
        Cling,
        Releaes,
    };

    private enum eElement
    {
        Rock = 0,
        Freeze,
    };

    private BattleManager BattleManagerObject { get; set; }

    const float cDelayFreeze = (25.0f / 60.0f);
    const float cDelayRockBind = (21.0f / 60.0f);

    private const int cFreezeAnimBase = 3;
    private const int cRockBindAnimBase = 0;

    public bool IsProcessIdle { get; set; }

    private PsychicsBase ParentPsychics { get; set; }

    private BattleObject TargetObject { get; set; }

    private Vector2 ScreenPosition { get; set; }
    private float ZOffset { get; set; }
    private float MarkOffsetY { get; set; }

    /// <summary>
    /// Sound table with rows indexed by eElement (0 rock, 1 ice) and columns by phase: 0 when the
    /// bind starts, 1 during Appear after the delay, 2 on release.
    /// </summary>
    private SoundManager.eSELabel[,] cBindSE = new SoundManager.eSELabel[,] { { SoundManager.eSELabel.SE_psy_rockbind01, SoundManager.eSELabel.SE_psy_rockbind02, SoundManager.eSELabel.SE_psy_rockbind03 },
                                                                              { SoundManager.eSELabel.SE_psy_icebind01, SoundManager.eSELabel.SE_psy_icebind02, SoundManager.eSELabel.SE_psy_icebind03 }};

    /// <summary>
    /// Indexed by eElement, so the Appear sound waits 21/60 s (about 0.35 s) for rock and 25/60 s
    /// (about 0.42 s) for ice, measured against State.Timer.
    /// </summary>
    private float[] cSEDelayTable = new float[] { cDelayRockBind, cDelayFreeze };

    private eElement BindElement { get; set; }

    /// <summary>
    /// Remaining hold time in seconds, taken from the rank's HOLD_TIME divided by 60; for example,
    /// 120 gives 2.0.
    /// </summary>
    private float LimitFrame { get; set; }
    private float DelayFrame { get; set; }

    /// <summary>
    /// First of three consecutive animation IDs: base is Appear, base+1 is Cling and base+2 is
    /// release. Ice uses 3, 4 and 5; rock uses 0, 1 and 2.
    /// </summary>
    private int BaseAnimID { get; set; }
    private DamageParam.eDamageID DamageID { get; set; }

    private AnimSprite BindSprite { get; set; }

    private bool IsPlaySE { get; set; }

    public BindChildTask(PsychicsBase inParentPsychics, SpritePrefab.PrefabInfo inPrefabInfo)
        : base("BindChildTask")
    {
        BattleManagerObject = BattleManager.GetBattleManager;

        IsProcessIdle = true;

        ParentPsychics = inParentPsychics;

        BindSprite = new AnimSprite(inPrefabInfo.CreateSprite(Vector2.zero));
        BindSprite.Hide(true);
        BindSprite.SetActive(false);

        BattleUtility.AddTimeStopSprite(BindSprite.Sprite);

        // Any other psychic type keeps the defaults: zero delay, base animation 0 and the rock
        // element.
        switch (inParentPsychics.ParentBadge.Param.PsychicsID)
        {
            //凍てつく波動
            case BadgeParam.ePsychicsType.ICEBIND_P:
                DelayFrame = cDelayFreeze;
                BaseAnimID = (int)eAnimID.Cling * 3;
                BindElement = eElement.Freeze;
                break;

            //落石波動
            case BadgeParam.ePsychicsType.ROCKBIND_T:
                DelayFrame = cDelayRockBind;
                BaseAnimID = (int)eAnimID.Appear;
                BindElement = eElement.Rock;
                break;
        }

        State.Add(new StateFuncs.StateFuncBase("Appear", Func_Appear));
        State.Add(new StateFuncs.StateFuncBase("Cling", Func_Cling));
        State.Add(new StateFuncs.StateFuncBase("Release", Func_Release));
    }

    public void ReleaseTexture()
    {
        BattleUtility.RemoveTimeStopSprite(BindSprite.Sprite);
        BindSprite.DeleteSprite();
        BindSprite = null;
    }

    private void Func_Appear()
    {
        // IsPlaySE makes the second sound play once per bind, and ProcessStart clears it for the
        // next use.
        if(IsPlaySE == false && State.Timer >= cSEDelayTable[(int)BindElement])
        {
            BattleUtility.BattlePlaySE3D(cBindSE[(int)BindElement, 1], BindSprite.Position);
            IsPlaySE = true;
        }

        // The sprite switches to its clinging loop only after the appear animation has ended.
        if (BindSprite.IsAnimating() == false)
        {
            BindSprite.PlayAnimation(BaseAnimID + (int)eAnimID.Cling);

            State.SetState("Cling");
        }
    }

    private void Func_Cling()
    {
        bool IsRelease = false;

        // The object still being held at ELEMENTBIND priority is what keeps the bind alive, so the
        // hold timer only runs while that is true.
        if (PsychicUtility.IsCatchObject(TargetObject, PsychicUtility.ePsychicCatchPriority.ELEMENTBIND) == true)
        {
            LimitFrame -= Time.deltaTime;

            if (LimitFrame <= 0)
            {
                PsychicUtility.ReleaseCatchObject(TargetObject, PsychicUtility.ePsychicCatchPriority.ELEMENTBIND);
                IsRelease = true;
            }
        }
        else
        {
            // Another grab has taken the object. The object keeps taking physics damage from this
            // psychic each frame while it is caught by psychokinesis, and any other loss of the
            // catch ends the bind.
            if (TargetObject.IsFlag(BattleObject.eFlag.CATCH) == true && TargetObject.PsychicCatchPriority == PsychicUtility.ePsychicCatchPriority.PSYCHOKINESIS)
            {
                PsychicUtility.DamagePhysics(ParentPsychics, TargetObject, DamageID);
            }
            else
            {
                //エネミーの死亡時
                IsRelease = true;
            }
        }

        if (IsRelease == true)
        {
            // The last position is stored before TargetObject is cleared, so UpdatePosition keeps
            // drawing the release animation where the object was.
            ScreenPosition = TargetObject.ScreenPosition;
            ZOffset = TargetObject.ZOffset;
            TargetObject = null;

            BattleUtility.BattlePlaySE3D(cBindSE[(int)BindElement, 2], BindSprite.Position);

            BindSprite.PlayAnimation(BaseAnimID + (int)eAnimID.Releaes);
            State.SetState("Release");
        }
    }

    private void Func_Release()
    {
        if(BindSprite.IsActive() == false)
        {
            RemoveTask();
        }
    }

    private void UpdatePosition()
    {
        if (TargetObject != null)
        {
            // The small priority offset keeps the sprite layered next to the object instead of at
            // the same depth.
            BindSprite.Priority = TargetObject.Priority - 0.0001f;

            if (State.GetStateName() != "Release")
            {
                ScreenPosition = TargetObject.ScreenPosition;
                ZOffset = TargetObject.ZOffset;
            }
        }

        Vector2 vDrawPosition = ScreenPosition;
        // Draw height is the ground position raised by ZOffset and shifted by the object's mark
        // offset, which is captured once per bind.
        vDrawPosition.y -= ZOffset;
        vDrawPosition.y += MarkOffsetY;

        BindSprite.transform.position = CalcCamera.ScreenToGlobal(vDrawPosition, BindSprite.Priority);
    }

    public void ProcessStart(BattleObject inTargetObject, DamageParam.eDamageID inDamageID)
    {
        // Marked busy before anything else so the owner's scan for idle slots skips this instance
        // from now on.
        IsProcessIdle = false;

        IsPlaySE = false;

        TargetObject = inTargetObject;
        DamageID = inDamageID;

        LimitFrame = ParentPsychics.RankParam.RankValue[(int)BadgeParam.ePsychicsRankValue.HOLD_TIME] / 60.0f;

        // The catch is set before the first UpdateTask, because Func_Cling and the clamp in
        // UpdateTask both test this ELEMENTBIND catch.
        PsychicUtility.SetCatchObject(TargetObject, PsychicUtility.ePsychicCatchPriority.ELEMENTBIND);

        ScreenPosition = TargetObject.ScreenPosition;
        ZOffset = TargetObject.ZOffset;
        MarkOffsetY = TargetObject.MarkOffset.y;

        BindSprite.SetActive(true);
        BindSprite.SetShow(true);
        BindSprite.PlayAnimation(BaseAnimID, true);

        // The sprite is positioned before the sound so the 3D sound comes from the object's
        // location instead of the origin.
        UpdatePosition();

        BattleUtility.BattlePlaySE3D(cBindSE[(int)BindElement, 0], BindSprite.Position);

        State.SetState("Appear");

        BattleManagerObject.PsychicsTaskManager.AddTask(this);
    }

    public override void UpdateTask()
    {
        State.Update();

        UpdatePosition();

        if (TargetObject != null)
        {
            if (PsychicUtility.IsCatchObject(TargetObject, PsychicUtility.ePsychicCatchPriority.ELEMENTBIND) == true)
            {
                // While bound, the object's screen position is kept inside the battlefield, with
                // the object's thickness and half of it as the clip extents.
                TargetObject.ScreenPosition = BattleField.GetBattleField.ClipObjectPosition(TargetObject.ScreenPosition, new Vector2(TargetObject.Thick, TargetObject.Thick / 2.0f));
            }
        }
    }

    public override void DoFinishTask()
    {
        // Called when the task leaves the manager after Func_Release, which lets the owner hand
        // this slot to a new target.
        IsProcessIdle = true;


    }
}
