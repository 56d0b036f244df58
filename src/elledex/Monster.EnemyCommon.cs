/*
 * Shared enemy-side battle routines for the Monster partial class, in four groups. Per-frame state
 * machines (death explosion, guard, special pose, human walk) keep their progress in phase,
 * counter and limit fields and return true while still running. Enemy-list queries and callbacks
 * read BattleManager's EnemyList. Small setters toggle gravity, damage and collision and apply HP
 * recovery. Shot helpers fill a BTLENMSHOT-style record, pack it with extra parameters into a
 * SHOT_* struct and spawn a shot object with this monster as owner, while a shared end test
 * decides from the record's status bits when a shot stops. A state machine does its setup only
 * while its counter reads zero, so that counter must be zero when a run starts.
 */
namespace elledex
{
    using UnityEngine;

    public abstract partial class Monster : Rigidbody
    {
        /// <summary>
        /// Runs one frame of the boss death explosion and returns BossExp1_Proc's live state, so
        /// the caller keeps calling while it returns true. It also returns false on the first frame
        /// for any kind not listed in the switch. _exp1_isFirst is set true on entry to every call
        /// and cleared below only while the effect reports active.
        /// </summary>
        public bool BtlEnm_ProcDeadExp1()
        {
            // DeadExp1の種族共通処理
            this._exp1_isFirst = true;

            // Setup runs only while _BtlEnm_cnt is zero; bumping it to 1 straight away makes every
            // later call skip to the per-frame part.
            if (this._BtlEnm_cnt == 0.0f)
            {
                this._BtlEnm_cnt += 1.0f;

                this.BattleMonster.ClearStatusAilments();

                DeadExp1Data data;
                // The enemy kind picks a row of S_DeadExp1Data, and that row gives the prefab
                // name, death animation id and X/Y offsets used below.
                switch ((EnemyData.EnemyKind)mParamID)
                {
                    // ボスの場合
                    case EnemyData.EnemyKind.GKO_RYG: data = S_DeadExp1Data[0]; break;
                    case EnemyData.EnemyKind.BOS_ARO: data = S_DeadExp1Data[1]; break;
                    case EnemyData.EnemyKind.BOS_DSM: data = S_DeadExp1Data[2]; break;
                    case EnemyData.EnemyKind.BOS_FLY: data = S_DeadExp1Data[3]; break;
                    case EnemyData.EnemyKind.BOS_ICE: data = S_DeadExp1Data[4]; break;
                    case EnemyData.EnemyKind.BOS_KKR: data = S_DeadExp1Data[5]; break;
                    case EnemyData.EnemyKind.BOS_LSP: data = S_DeadExp1Data[6]; break;
                    case EnemyData.EnemyKind.BOS_MAZ: data = S_DeadExp1Data[7]; break;
                    case EnemyData.EnemyKind.BOS_MK1: data = S_DeadExp1Data[8]; break;
                    case EnemyData.EnemyKind.BOS_MK2: data = S_DeadExp1Data[9]; break;
                    case EnemyData.EnemyKind.BOS_MK3: data = S_DeadExp1Data[10]; break;
                    case EnemyData.EnemyKind.BOS_MK4: data = S_DeadExp1Data[11]; break;
                    case EnemyData.EnemyKind.BOS_MK5: data = S_DeadExp1Data[12]; break;
                    case EnemyData.EnemyKind.BOS_MK6: data = S_DeadExp1Data[13]; break;
                    case EnemyData.EnemyKind.BOS_N01: data = S_DeadExp1Data[14]; break;
                    case EnemyData.EnemyKind.BON_NOR: data = S_DeadExp1Data[15]; break;
                    case EnemyData.EnemyKind.BOS_N02: data = S_DeadExp1Data[16]; break;
                    case EnemyData.EnemyKind.BOS_N03: data = S_DeadExp1Data[17]; break;
                    case EnemyData.EnemyKind.BOS_N04: data = S_DeadExp1Data[18]; break;
                    case EnemyData.EnemyKind.BOS_N05: data = S_DeadExp1Data[19]; break;
                    case EnemyData.EnemyKind.BOS_N06: data = S_DeadExp1Data[20]; break;
                    case EnemyData.EnemyKind.BOS_N07: data = S_DeadExp1Data[21]; break;
                    case EnemyData.EnemyKind.BOS_N08: data = S_DeadExp1Data[22]; break;
                    case EnemyData.EnemyKind.BOS_N09: data = S_DeadExp1Data[23]; break;
                    case EnemyData.EnemyKind.BOS_N10: data = S_DeadExp1Data[24]; break;
                    case EnemyData.EnemyKind.BOS_N11: data = S_DeadExp1Data[25]; break;
                    case EnemyData.EnemyKind.BOS_N12: data = S_DeadExp1Data[26]; break;
                    case EnemyData.EnemyKind.BOS_N13: data = S_DeadExp1Data[27]; break;
                    case EnemyData.EnemyKind.BOS_N14: data = S_DeadExp1Data[28]; break;
                    case EnemyData.EnemyKind.BOS_N15: data = S_DeadExp1Data[29]; break;
                    case EnemyData.EnemyKind.BOS_N16: data = S_DeadExp1Data[30]; break;
                    case EnemyData.EnemyKind.BOS_PLA: data = S_DeadExp1Data[31]; break;
                    case EnemyData.EnemyKind.BOS_REX: data = S_DeadExp1Data[32]; break;
                    case EnemyData.EnemyKind.BOS_RYG: data = S_DeadExp1Data[33]; break;
                    case EnemyData.EnemyKind.BOS_MOX: data = S_DeadExp1Data[34]; break;
                    case EnemyData.EnemyKind.BOS_MOX2: data = S_DeadExp1Data[35]; break;
                    case EnemyData.EnemyKind.BOS_15_16: data = S_DeadExp1Data[36]; break;
                    case EnemyData.EnemyKind.BOS_15_16_3: data = S_DeadExp1Data[37]; break;
                    case EnemyData.EnemyKind.BOS_SBS: data = S_DeadExp1Data[38]; break;
                    case EnemyData.EnemyKind.BOS_N06_2: data = S_DeadExp1Data[39]; break;
                    case EnemyData.EnemyKind.BOS_MAZ_2: data = S_DeadExp1Data[40]; break;
                    // ボスじゃない場合
                    default:
                        // The counter has already been moved to 1 at this point, so a second call
                        // would not come back through this switch.
                        return false;
                }

                // 式神ボスの場合
                switch (BtlMgr_GetMonsterSet())
                {
                    // A monster-set match overrides the kind-based row: both set cases build two
                    // effects from fixed table rows and fixed X offsets, and keep only each row's
                    // Y offset.
                    case EMonsterSet.BOS_15_16:
                    case EMonsterSet.BOS_15_16_2:
                        {
                            // Row 34 is placed at X -48 unflipped and row 37 at X 54 flipped, so
                            // the two effects face each other.
                            data = S_DeadExp1Data[34];
                            BossDeadEffect.BossExp1Arg aTemp1 = new BossDeadEffect.BossExp1Arg(data.exp1_PrefabName, data.exp1_DeadAnimID, new Vector2(-48.0f, data.exp1_OffsetY));
                            aTemp1.mDeadDirType = BossDeadEffect.eDeadDirectionType.SELF;
                            aTemp1.mIsFlip = false;

                            data = S_DeadExp1Data[37];
                            BossDeadEffect.BossExp1Arg aTemp2 = new BossDeadEffect.BossExp1Arg(data.exp1_PrefabName, data.exp1_DeadAnimID, new Vector2(54.0f, data.exp1_OffsetY));
                            aTemp2.mDeadDirType = BossDeadEffect.eDeadDirectionType.SELF;
                            aTemp2.mIsFlip = true;

                            BossExp1_Init(aTemp1, aTemp2);
                            break;
                        }
                    // Same two-effect layout, with rows 22 and 15 placed symmetrically at X -100
                    // and X 100 and the right one flipped.
                    case EMonsterSet.BOS_SEC:
                        {
                            data = S_DeadExp1Data[22];
                            BossDeadEffect.BossExp1Arg aTemp1 = new BossDeadEffect.BossExp1Arg(data.exp1_PrefabName, data.exp1_DeadAnimID, new Vector2(-100.0f, data.exp1_OffsetY));
                            aTemp1.mDeadDirType = BossDeadEffect.eDeadDirectionType.SELF;
                            aTemp1.mIsFlip = false;

                            data = S_DeadExp1Data[15];
                            BossDeadEffect.BossExp1Arg aTemp2 = new BossDeadEffect.BossExp1Arg(data.exp1_PrefabName, data.exp1_DeadAnimID, new Vector2(100.0f, data.exp1_OffsetY));
                            aTemp2.mDeadDirType = BossDeadEffect.eDeadDirectionType.SELF;
                            aTemp2.mIsFlip = true;

                            BossExp1_Init(aTemp1, aTemp2);
                            break;
                        }
                    // Only here is the kind-based row used, with both of its own offsets and the
                    // single-effect init.
                    default:
                        {
                            BossDeadEffect.BossExp1Arg aTemp = new BossDeadEffect.BossExp1Arg(data.exp1_PrefabName, data.exp1_DeadAnimID, new Vector2(data.exp1_OffsetX, data.exp1_OffsetY));
                            BossExp1_Init1(aTemp);
                            break;
                        }
                }

                this._exp1_isFirst = true;
            }

            // 退場エフェクトを動かします
            bool isLive = BossExp1_Proc();

            // After this, the flag is false while the effect is active and stays true otherwise.
            if (BossExp1_IsActive() && this._exp1_isFirst == true)
            {
                this._exp1_isFirst = false;
            }

            // 退場エフェクト動作中はモンスターは消さない
            if (!isLive)
            {
                // The monster is hidden, its shadow and collision removed and enemy flag bit 0 set
                // only once the effect reports not live, so the body stays visible for the whole
                // explosion.
                BtlEnm_DeadAll();
                BtlAnm_Hide(this.mSprite);
                this.BattleMonster.HideShadow();
                this.BattleMonster.CollisionInfo.DisableCollision();
                BtlEnm_SetFlag((uint)(1 << 0));
                BtlCol_Sleep(true);
            }

            // True means the explosion is still playing and the method must be called again next
            // frame.
            return isLive;
        }

        /// <summary>
        /// Three-phase guard: phase 0 plays animation id once, phase 1 loops id+1 until `limit`
        /// time has passed, phase 2 plays id+2 and returns false when it ends. It returns true
        /// while running, and false at once if no animation is set.
        /// </summary>
        public bool BtlEnm_ProcGuard(int limit, int id)
        {
            // Without an animation set, BtlAnm_IsEnd and the phase steps have nothing to follow,
            // so the guard exits before touching any state.
            if (!this._BtlAnm_IsSetAnm())
            {
                return false;
            }

            switch (this._BtlEnm_phase)
            {
                case 0:
                    if (this._BtlEnm_cnt == 0.0f)
                    {
                        this._BtlEnm_limit = limit;
                        this._BtlEnm_cnt += 1.0f;
                        this.BtlAnm_SetAnm(id, 1);

                        // A damage source X of exactly 0 is treated as no source, and the enemy
                        // turns to the player instead of toward the hit position.
                        if (this.BattleMonster.DamageSrcPos.x == 0.0f)
                        {
                            this.BtlEnm_Flip2Ply();
                        }
                        else
                        {
                            this.BtlObj_LookPos(this.BattleMonster.DamageSrcPos);
                        }

                        this.BtlObj_SetFlag((uint)(1 << 3));
                    }
                    // The phase moves on only when the opening animation ends; resetting the
                    // counter to 0 makes the next phase run its own setup.
                    if (this.BtlAnm_IsEnd())
                    {
                        this._BtlEnm_phase++;
                        this._BtlEnm_cnt = 0.0f;
                    }
                    break;

                // In this phase the counter measures elapsed time via GetDeltaTime; the loop
                // animation restarts whenever it ends, so it keeps playing until the limit is
                // passed.
                case 1:
                    {
                        if (this._BtlEnm_cnt == 0.0f)
                        {
                            this.BtlAnm_SetAnm(id + 1, 0);
                        }

                        if (this.BtlAnm_IsEnd())
                        {
                            this.BtlAnm_Reboot();
                        }

                        // The test is strictly greater: with limit 30 the phase ends on the first
                        // frame after the counter passes 30.
                        if (this._BtlEnm_cnt > this._BtlEnm_limit)
                        {
                            this._BtlEnm_phase++;
                            this._BtlEnm_cnt = 0.0f;
                        }
                        else
                        {
                            this._BtlEnm_cnt += this.GetDeltaTime;
                        }
                    }
                    break;

                // Object flag bit 3, set when the guard began, is cleared as the closing animation
                // starts, so it stays set for the whole hold.
                case 2:
                    if (this._BtlEnm_cnt == 0.0f)
                    {
                        this._BtlEnm_cnt += 1.0f;
                        this.BtlAnm_SetAnm(id + 2, 1);
                        this.BtlObj_ResFlag((uint)(1 << 3));
                    }
                    if (this.BtlAnm_IsEnd())
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Puts the enemy into the special state: visible, some flags cleared, effect 0 set,
        /// gravity and inertia zeroed and air resistance set to 0.3.
        /// </summary>
        private void S_InitSpecial()
        {
            // Only the sign of the Height parameter matters below; int.Parse throws if the
            // parameter text is not an integer.
            int height = int.Parse(this.mParam[Params.Member.Height]) * 3;
            this.BtlEnm_SetDisp(true);
            this.BtlEnm_ResFlag((uint)(1 << 4));
            this.BtlAnm_SetEff(0);
            this.BtlObj_ResFlag((uint)(1 << 4));
            this.BtlObj_ResFlag(1u << 0x1f);
            this.BattleMonster.Gravity = 0.0f;

            // A positive height also zeroes the gravity coefficient; a height of 0 keeps the
            // coefficient it already had.
            if (height > 0)
            {
                this.BattleMonster.GravityCof = 0.0f;
            }
            this.BattleMonster.InertiaVector = Vector2.zero;
            this.BattleMonster.AirRes = 0.3f;
        }

        /// <summary>
        /// Special-state step: on the first call it picks the idle or catch animation from the
        /// special noise state and applies S_InitSpecial. It returns true while manager flag 2 is
        /// set, and false otherwise.
        /// </summary>
        public bool BtlEnm_ProcSpecial(int idIdle, int idCatch)
        {
            if (!this._BtlAnm_IsSetAnm())
            {
                return false;
            }

            if (this._BtlEnm_cnt == 0.0f)
            {
                this._BtlEnm_cnt += 1.0f;
                // Any noise state other than CATCH, including ones not named here, falls back to
                // the idle animation.
                switch (SPBattleFeatSub.getInstance().GetSpclNoiseStat())
                {
                    case SPBattleFeatSub.BTLSPCL_NOISE_STAT.BTLSPL_NOISE_IDLE: this.BtlAnm_SetAnm(idIdle, 0); break;
                    case SPBattleFeatSub.BTLSPCL_NOISE_STAT.BTLSPL_NOISE_CATCH: this.BtlAnm_SetAnm(idCatch, 0); break;
                    default: this.BtlAnm_SetAnm(idIdle, 0); break;
                }
                this.S_InitSpecial();
            }
            // While the manager flag is off, the special setup is applied again and the enemy
            // faces the player on every call, so the state is held until the flag turns on.
            if (!this.BtlMgr_GetFlag(2))
            {
                this.S_InitSpecial();
                this.BtlEnm_Flip2Ply();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counts every entry in EnemyList, including entries whose Monster is null, unlike the
        /// ByType queries below.
        /// </summary>
        public int BtlEnm_GetEntryNum()
        {
            return BattleManager.GetBattleManager.EnemyList.Count;
        }

        /// <summary>
        /// Indexes the raw list, so idx includes null-Monster entries; `as` yields null for an
        /// element that is not a BattleMonster.
        /// </summary>
        public BattleMonster BtlEnm_GetEntry(int idx)
        {
            return BattleManager.GetBattleManager.EnemyList[idx] as BattleMonster;
        }

        /// <summary>
        /// Passing -1 as the type runs the callback over all enemies that have a Monster.
        /// </summary>
        public int BtlEnm_CallBackEnm(System.Func<int, BattleMonster, bool> pfunc)
        {
            return this.BtlEnm_CallBackEnmByType(-1, pfunc);
        }

        /// <summary>
        /// Counts enemies whose grouped monster id equals the grouped enmID, skipping entries with
        /// no Monster.
        /// </summary>
        public int BtlEnm_GetEntryNumByType(int enmID)
        {
            int cnt = 0;
            enmID = GetMonsterIdGroup(enmID);

            var battleMgr = BattleManager.GetBattleManager;
            foreach (BattleMonster i in battleMgr.EnemyList)
            {
                if (i.Monster == null)
                {
                    continue;
                }
                // The -1 test is made on the value returned by GetMonsterIdGroup, not on the raw
                // argument.
                if ((enmID == -1) || (enmID == GetMonsterIdGroup((int)(i.MonsterId))))
                {
                    cnt += 1;
                }
            }

            return cnt;
        }

        /// <summary>
        /// Returns the idx-th matching enemy, counting only entries that have a Monster and match
        /// the group, or null when fewer than idx+1 match.
        /// </summary>
        public BattleMonster BtlEnm_GetEntryByType(int enmID, int idx)
        {
            int cnt = 0;
            enmID = GetMonsterIdGroup(enmID);

            var battleMgr = BattleManager.GetBattleManager;
            foreach (BattleMonster i in battleMgr.EnemyList)
            {
                if (i.Monster == null)
                {
                    continue;
                }
                if ((enmID == -1) || (enmID == GetMonsterIdGroup((int)(i.MonsterId))))
                {
                    // With three matches, idx 0 to 2 return them in list order and idx 3 falls
                    // through to return null.
                    if (cnt == idx)
                    {
                        return i;
                    }
                    cnt += 1;
                }
            }

            return null;
        }

        /// <summary>
        /// Calls pfunc on each matching enemy, passing the number of enemies accepted so far, and
        /// returns that number.
        /// </summary>
        public int BtlEnm_CallBackEnmByType(int enmID, System.Func<int, BattleMonster, bool> pfunc)
        {
            int cnt = 0;
            enmID = GetMonsterIdGroup(enmID);

            var battleMgr = BattleManager.GetBattleManager;
            foreach (BattleMonster i in battleMgr.EnemyList)
            {
                if (i.Monster == null)
                {
                    continue;
                }
                if ((enmID == -1) || (enmID == GetMonsterIdGroup((int)(i.MonsterId))))
                {
                    // The count grows only when the callback returns true, so after rejections the
                    // first argument can stay the same across calls, for example 0, 0, 1.
                    if (pfunc.Invoke(cnt, i))
                    {
                        cnt += 1;
                    }
                }
            }

            return cnt;
        }

        /// <summary>
        /// Enabling restores the standard coefficient BTLENM_GVA rather than any earlier value.
        /// </summary>
        public void BtlEnm_SetGvaEnable(bool isEnable)
        {
            if (isEnable)
            {
                this.BattleMonster.GravityCof = Monster.BTLENM_GVA;
            }
            else
            {
                this.BattleMonster.GravityCof = 0.0f;
            }
        }

        public void BtlEnm_SetGva(bool isInf)
        {
            this.BtlEnm_SetGvaEnable(isInf);
        }

        /// <summary>
        /// True makes the enemy targetable and damageable by clearing TARGET_OFF and IGNORE; false
        /// sets both flags.
        /// </summary>
        public void BtlEnm_SetDmgIgnore(bool isDmg)
        {
            if (isDmg)
            {
                this.BattleMonster.DeleteFlag(BattleObject.eFlag.TARGET_OFF);
                this.BattleMonster.DeleteFlag(BattleObject.eFlag.IGNORE);
            }
            else
            {
                this.BattleMonster.SetFlag(BattleObject.eFlag.TARGET_OFF);
                this.BattleMonster.SetFlag(BattleObject.eFlag.IGNORE);
            }
        }

        /// <summary>
        /// The argument is inverted: hittable means collision not asleep.
        /// </summary>
        public void BtlEnm_SetHitIgnore(bool isHit)
        {
            BtlCol_Sleep(!isHit);
        }

        /// <summary>
        /// Shows the recovery popup, then adds HP either through the manager's enemy gauge or
        /// directly on BattleMonster.
        /// </summary>
        public void BtlEnm_SetRecover(int Recover, bool isGauge)
        {
            this.BtlPop_Recover(Recover);
            if (isGauge)
            {
                this.BtlMgr_GainEnmHP(Recover);
            }
            else
            {
                // Direct path clamps at MaxHP: HP 90 of 100 plus 30 ends at 100; the gauge path
                // does no clamping here.
                this.BattleMonster.HP += Recover;
                if (this.BattleMonster.HP > this.BattleMonster.MaxHP)
                {
                    this.BattleMonster.HP = this.BattleMonster.MaxHP;
                }
            }
        }

        /// <summary>
        /// Compares remaining HP as a percentage of MaxHP: HP 30 of 120 gives 25, so Percent 25
        /// returns true and 24 returns false.
        /// </summary>
        public bool BtlEnm_IsRestHpPercent(int Percent)
        {
            return (((this.BattleMonster.HP * 100) / this.BattleMonster.MaxHP) <= Percent);
        }

        /// <summary>
        /// The two monsters must be stored in _btlEnmAura before the Aura is created from this.
        /// </summary>
        public void BtlEnmAura_Entry(Monster ug, Monster rg)
        {
            this._btlEnmAura.enmUG = ug;
            this._btlEnmAura.enmRG = rg;
            new Aura(this);
        }

        /// <summary>
        /// The pass flag is raised only while the ball pass timer is exactly zero; requests made at
        /// any other time are ignored.
        /// </summary>
        public void BtlEnmAura_Pass()
        {
            if (this._btlEnmAura.ballPassTime == 0.0f)
            {
                this._btlEnmAura.ballPassFlag = true;
            }
        }

        public int BtlEnmHuman_GetPhase()
        {
            return this._BtlEnmHuman_phase;
        }

        /// <summary>
        /// The float counter is truncated toward zero, so 2.9 reads as 2.
        /// </summary>
        public int BtlEnmHuman_GetCnt()
        {
            return (int)this._BtlEnmHuman_cnt;
        }

        public void BtlEnmHuman_Init()
        {
            this._BtlEnmHuman_phase = 0;
            this._BtlEnmHuman_limit = 0;
            this._BtlEnmHuman_cnt = 0.0f;
        }

        /// <summary>
        /// Runs the common enemy init, clears enemy flag bit 7 and object flag bit 4, restores
        /// standard gravity and resets the human walk state, so ProcMove starts again at phase 0.
        /// </summary>
        public void BtlEnmHuman_InitProc()
        {
            this.BtlEnm_InitProc();

            this.BtlEnm_ResFlag(1 << 7);
            this.BtlObj_ResFlag(1 << 4);
            this.BattleMonster.GravityCof = Monster.BTLENM_GVA;
            this._BtlEnmHuman_phase = 0;
            this._BtlEnmHuman_limit = 0;
            this._BtlEnmHuman_cnt = 0.0f;
        }

        /// <summary>
        /// True only when the enemy is within SIDE of a clip edge and the player is within SIDE_PLY
        /// of that same edge, meaning both are pressed into one side.
        /// </summary>
        public bool BtlEnmHuman_IsMove()
        {
            var field = BattleField.GetBattleField.GetClipField();

            if (this._obj_x < (field.ClipLeft + SIDE))
            {
                if (this._ply_x < (field.ClipLeft + SIDE_PLY))
                {
                    return true;
                }
            }
            else if ((this._obj_x > (field.ClipRight - SIDE)) && (this._ply_x > (field.ClipRight - SIDE_PLY)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Three-phase walk to pos: start animation, move along a velocity from
        /// BtlMath_LimitMoveByP2Speed_3D for the returned limit, then an end animation. It returns
        /// false when that end animation finishes.
        /// </summary>
        public bool BtlEnmHuman_ProcMove(int anmID, Vector3 pos, float speed)
        {
            int rightWalk = anmID;
            int rightStopWalk = anmID + 1;
            int rightMoveWalk = anmID + 2;
            int leftWalk = anmID + 3;
            int leftStopWalk = anmID + 4;
            int leftMoveWalk = anmID + 5;

            switch (this._BtlEnmHuman_phase)
            {
                case 0:
                    if (this._BtlEnmHuman_cnt == 0.0f)
                    {
                        this._BtlEnmHuman_cnt += 1.0f;

                        // Each phase repeats the same Orient and target-side test to choose the
                        // anmID..anmID+2 group or the anmID+3..+5 group, so a change of Orient or
                        // position between phases can switch groups.
                        int orientType = (int)this.Orient;
                        if (((orientType == 0) && (this._obj_x >= pos.x)) || ((this.Orient == Rigidbody.ORIENT.R) && (this._obj_x <= pos.x)))
                        {
                            this.BtlAnm_SetAnm(rightWalk, 1);
                        }
                        else
                        {
                            this.BtlAnm_SetAnm(leftWalk, 1);
                        }
                    }
                    if (this.BtlAnm_IsEnd())
                    {
                        this._BtlEnmHuman_phase++;
                        this._BtlEnmHuman_cnt = 0.0f;
                    }
                    break;

                case 1:
                    {
                        if (this._BtlEnmHuman_cnt == 0.0f)
                        {
                            int orientType = (int)this.Orient;
                            if (((orientType == 0) && (this._obj_x >= pos.x)) || ((this.Orient == Rigidbody.ORIENT.R) && (this._obj_x <= pos.x)))
                            {
                                this.BtlAnm_SetAnm(rightStopWalk, 0);
                            }
                            else
                            {
                                this.BtlAnm_SetAnm(leftStopWalk, 0);
                            }

                            // The helper fills _BtlEnmHuman_v through ref and returns the limit
                            // that ends the move phase.
                            this._BtlEnmHuman_limit = this.BtlMath_LimitMoveByP2Speed_3D(ref this._BtlEnmHuman_v, this._obj, pos, speed);
                        }

                        // Position moves by the full velocity each frame, while the counter
                        // advances by delta time.
                        this._obj += this._BtlEnmHuman_v;

                        if (this._BtlEnmHuman_cnt >= this._BtlEnmHuman_limit)
                        {
                            this._BtlEnmHuman_phase++;
                            this._BtlEnmHuman_cnt = 0.0f;
                        }
                        else
                        {
                            this._BtlEnmHuman_cnt += this.GetDeltaTime;
                        }
                    }
                    break;

                case 2:
                    if (this._BtlEnmHuman_cnt == 0.0f)
                    {
                        this._BtlEnmHuman_cnt += 1.0f;

                        int orientType = (int)this.Orient;
                        if (((orientType == 0) && (this._obj_x >= pos.x)) || ((this.Orient == Rigidbody.ORIENT.R) && (this._obj_x <= pos.x)))
                        {
                            this.BtlAnm_SetAnm(rightMoveWalk, 1);
                        }
                        else
                        {
                            this.BtlAnm_SetAnm(leftMoveWalk, 1);
                        }
                    }
                    if (this.BtlAnm_IsEnd())
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Walk to avoid the player: the X direction is chosen once, with edges first, and Y speed
        /// is random. The move lasts up to 90 time units (0x5a) or stops at random near the
        /// destination edge, and the enemy turns to the player when done.
        /// </summary>
        public bool BtlEnmHuman_ProcMove(int anmID, float speedx, float speedy)
        {
            var field = BattleField.GetBattleField.GetClipField();

            int rightWalk = anmID;
            int rightStopWalk = anmID + 1;
            int rightMoveWalk = anmID + 2;
            int leftWalk = anmID + 3;
            int leftStopWalk = anmID + 4;
            int leftMoveWalk = anmID + 5;

            switch (this._BtlEnmHuman_phase)
            {
                case 0:
                    if (this._BtlEnmHuman_cnt == 0.0f)
                    {
                        this._BtlEnmHuman_cnt += 1.0f;
                        this.BtlEnm_Flip2Ply();

                        // Near the left clip edge the enemy always moves right, and near the right
                        // edge it always moves left, whatever the player's position.
                        if (this._obj_x < (field.ClipLeft + SIDE))
                        {
                            this._BtlEnmHuman_v.x = speedx;
                        }
                        else if (this._obj_x > (field.ClipRight - SIDE))
                        {
                            this._BtlEnmHuman_v.x = -speedx;
                        }
                        else if (this._obj_x < this._ply_x)
                        {
                            // Away from the edges the sign makes X move away from the player: an
                            // enemy left of the player gets a negative X speed.
                            this._BtlEnmHuman_v.x = -speedx;
                        }
                        else
                        {
                            this._BtlEnmHuman_v.x = speedx;
                        }
                        // Vertical speed is a random value between -speedy and speedy, and Z stays
                        // 0, so the move stays in the plane.
                        this._BtlEnmHuman_v.y = this.Randf(-speedy, speedy);
                        this._BtlEnmHuman_v.z = 0.0f;

                        int orientType = (int)this.Orient;
                        // Unlike the pos overload, the animation group here depends on Orient and
                        // the sign of the X velocity.
                        if (((orientType == 0) && (this._BtlEnmHuman_v.x < 0.0f)) || ((this.Orient == Rigidbody.ORIENT.R) && (this._BtlEnmHuman_v.x > 0.0f)))
                        {
                            this.BtlAnm_SetAnm(rightWalk, 1);
                        }
                        else
                        {
                            this.BtlAnm_SetAnm(leftWalk, 1);
                        }
                    }
                    if (this.BtlAnm_IsEnd())
                    {
                        this._BtlEnmHuman_phase++;
                        this._BtlEnmHuman_cnt = 0.0f;
                    }
                    break;

                case 1:
                    {
                        if (this._BtlEnmHuman_cnt == 0.0f)
                        {
                            int orientType = (int)this.Orient;
                            if (((orientType == 0) && (this._BtlEnmHuman_v.x < 0.0f)) || ((this.Orient == Rigidbody.ORIENT.R) && (this._BtlEnmHuman_v.x > 0.0f)))
                            {
                                this.BtlAnm_SetAnm(rightStopWalk, 0);
                            }
                            else
                            {
                                this.BtlAnm_SetAnm(leftStopWalk, 0);
                            }
                            // Fixed cap of 90 time units on this phase's counter.
                            this._BtlEnmHuman_limit = 0x5a;
                        }

                        // Position moves by the full velocity each frame, while the counter
                        // advances by delta time.
                        this._obj += this._BtlEnmHuman_v;

                        bool isStop = false;
                        // Inside the SIDE band and moving toward that edge, each frame rolls
                        // Randi(stopRange) and stops on zero: if SIDE minus Thick is 40 and speedx
                        // is 4, stopRange is 40/4/2 = 5.
                        if ((this._BtlEnmHuman_v.x < 0.0f) && (this._obj_x <= (field.ClipLeft + SIDE)))
                        {
                            float stopRange = ((SIDE - this.BattleMonster.Thick) / speedx) / 2f;
                            if ((this.Randi((int)stopRange)) == 0)
                            {
                                isStop = true;
                            }
                        }
                        else if ((this._BtlEnmHuman_v.x > 0.0f) && (this._obj_x >= (field.ClipRight - SIDE)))
                        {
                            float stopRange = ((SIDE - this.BattleMonster.Thick) / speedx) / 2f;
                            if ((this.Randi((int)stopRange) == 0))
                            {
                                isStop = true;
                            }
                        }

                        // Either the time cap or the random edge stop ends the move phase.
                        if ((this._BtlEnmHuman_cnt > this._BtlEnmHuman_limit) || isStop)
                        {
                            this._BtlEnmHuman_phase++;
                            this._BtlEnmHuman_cnt = 0.0f;
                        }
                        else
                        {
                            this._BtlEnmHuman_cnt += this.GetDeltaTime;
                        }
                    }
                    break;

                case 2:
                    if (this._BtlEnmHuman_cnt == 0.0f)
                    {
                        int orientType = (int)this.Orient;
                        this._BtlEnmHuman_cnt += 1.0f;
                        if (((orientType == 0) && (this._BtlEnmHuman_v.x < 0.0f)) || ((this.Orient == Rigidbody.ORIENT.R) && (this._BtlEnmHuman_v.x > 0.0f)))
                        {
                            this.BtlAnm_SetAnm(rightMoveWalk, 1);
                        }
                        else
                        {
                            this.BtlAnm_SetAnm(leftMoveWalk, 1);
                        }
                    }
                    if (this.BtlAnm_IsEnd())
                    {
                        // Facing the player again here undoes the facing the move animations may
                        // have left.
                        this.BtlEnm_Flip2Ply();
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Status and end flags share the single `status` field: the Clr pair both zero it, and the
        /// Set, Res and Get pairs OR in, mask out and test the same bits.
        /// </summary>
        protected void BtlEnmShot_ClrStatus(ref BTLENMSHOT shot)
        {
            shot.status = 0;
        }

        protected void BtlEnmShot_SetStatus(ref BTLENMSHOT shot, int stat)
        {
            shot.status |= stat;
        }

        protected void BtlEnmShot_ResStatus(ref BTLENMSHOT shot, int stat)
        {
            shot.status &= ~stat;
        }

        protected bool BtlEnmShot_GetStatus(ref BTLENMSHOT shot, int stat)
        {
            return ((shot.status & stat) == 0) ? false : true;
        }

        protected void BtlEnmShot_ClrEndFlg(ref BTLENMSHOT shot)
        {
            shot.status = 0;
        }

        protected void BtlEnmShot_SetEndFlg(ref BTLENMSHOT shot, int stat)
        {
            shot.status |= stat;
        }

        protected void BtlEnmShot_ResEndFlg(ref BTLENMSHOT shot, int stat)
        {
            shot.status &= ~stat;
        }

        /// <summary>
        /// Unlike the other helpers, this one takes the shot by value, since it only reads it.
        /// </summary>
        protected bool BtlEnmShot_GetEndFlg(BTLENMSHOT shot, int stat)
        {
            return ((shot.status & stat) == 0) ? false : true;
        }

        /// <summary>
        /// Resets the shot and starts it at the owner's screen position with Z taken from ZOffset.
        /// It sets end flag 1, which lets the shared end test stop it when it leaves the field and
        /// screen.
        /// </summary>
        protected void BtlEnmShot_Init(ref BTLENMSHOT shot, string dat, int seq, DamageParam.eDamageID dmgID)
        {
            shot.Clear();
            shot.enm = this;
            shot.dmgID = (int)dmgID;
            shot.pos = shot.enm.BattleMonster.ScreenPosition;
            shot.pos.z = shot.enm.BattleMonster.ZOffset;

            shot.dat = dat;
            shot.seq = seq;
            // -1 marks the shot as having no sound; BtlEnmShot_PlaySESetPan skips such shots.
            shot.sndIdx = -1;
            this.BtlEnmShot_SetEndFlg(ref shot, 1);
        }

        /// <summary>
        /// Copies owner, hit, damage id, position, counter and status into the smaller record,
        /// after clearing it.
        /// </summary>
        protected void BtlEnmShotTiny_SetParam(ref BTLENMSHOTTINY tiny, BTLENMSHOT shot)
        {
            tiny.Clear();
            tiny.enm = shot.enm;
            tiny.hit = shot.hit;
            tiny.dmgID = shot.dmgID;
            tiny.pos = shot.pos;
            tiny.cnt = shot.cnt;
            tiny.status = shot.status;
        }

        /// <summary>
        /// Shared end test for full and tiny shots, checked in order. Any true condition ends the
        /// shot: effects off, no enemy entries left, then each status bit's condition. It also
        /// advances `cnt` through ref on every call that gets past the first two checks.
        /// </summary>
        private bool S_BtlEnmShot_IsEnd(int status, Vector3 p, int wide, int depth, Monster enm, AnimSprite anm, int hit, ref float cnt)
        {
            if (this.BtlEnm_IsEffOff())
            {
                return true;
            }
            if (!this.Hor_IsEnmLive())
            {
                return true;
            }
            // With bit 1 or DISPOUT set, a shot ends below Z 0, or only when it is outside both
            // the field rectangle and the camera rectangle.
            if ((status & 1) != 0 || ((status & BTLENMSHOT_ENDFLG_DISPOUT) != 0))
            {
                if (p.z < 0.0f)
                {
                    return true;
                }
                if (this.Hor_IsFldOut(p, (float)wide, (float)depth) && this.Hor_IsDispOut(p, (float)wide, (float)depth))
                {
                    return true;
                }
            }
            // With the CNT flag, cnt is remaining time counting down: 0.5 left with a 0.6 step
            // gives -0.1 and the shot ends. Without it, cnt counts elapsed time upward.
            if ((status & BTLENMSHOT_ENDFLG_CNT) != 0)
            {
                cnt = cnt - this.GetDeltaTime;
                if (cnt < 0.0f)
                {
                    return true;
                }
            }
            else
            {
                cnt = cnt + this.GetDeltaTime;
            }
            // Bit 2 ends the shot when the passed animation ends, bit 4 on any nonzero hit, and
            // bit 8 when the owner is damaged, blown or caught.
            if (((status & 2) != 0) && this.BtlAnm_IsEnd(anm))
            {
                return true;
            }
            if (((status & 4) != 0) && (hit != 0))
            {
                return true;
            }
            if ((status & 8) != 0)
            {
                if ((enm.BattleMonster.IsFlag(BattleObject.eFlag.DAMAGE) || enm.BattleMonster.IsFlag(BattleObject.eFlag.DMG_BLOW)) || enm.BattleMonster.IsFlag(BattleObject.eFlag.CATCH))
                {
                    return true;
                }
            }
            // Last check: the ENMDEAD flag ends the shot only when the owner's DEAD flag is set.
            return ((((status & BTLENMSHOT_ENDFLG_ENMDEAD) != 0) && enm.BattleMonster.IsFlag(BattleObject.eFlag.DEAD)) ? true : false);
        }

        protected bool BtlEnmShot_IsEnd(ref BTLENMSHOT shot, AnimSprite anm)
        {
            return this.S_BtlEnmShot_IsEnd(shot.status, shot.pos, (int)shot.wide, (int)shot.depth, shot.enm, anm, shot.hit, ref shot.cnt);
        }

        protected bool BtlEnmShotTiny_IsEnd(ref BTLENMSHOTTINY tiny, AnimSprite anm)
        {
            // Tiny shots carry no size, so a fixed 8 by 8 margin is used for the field and screen
            // tests.
            return this.S_BtlEnmShot_IsEnd(tiny.status, tiny.pos, 8, 8, tiny.enm, anm, tiny.hit, ref tiny.cnt);
        }

        protected int BtlEnmShot_isHit(BTLENMSHOT shot)
        {
            return shot.hit;
        }

        /// <summary>
        /// The sound plays, panned by shot X, only when an index is set and that sound is not
        /// already playing, so repeated calls do not stack it.
        /// </summary>
        protected void BtlEnmShot_PlaySESetPan(BTLENMSHOT shot)
        {
            if (shot.sndIdx != -1)
            {
                if (!this.SndMgr_IsPlaying((SoundManager.eSELabel)shot.sndIdx))
                {
                    this.BtlSnd_PlaySE_Disp((SoundManager.eSELabel)shot.sndIdx, shot.pos.x);
                }
            }
        }

        /// <summary>
        /// True when the point, widened by mx and my, lies fully outside the field rectangle; the
        /// far Y side allows an extra 256, so a shot can pass up to 256 plus my beyond yMax before
        /// counting as out.
        /// </summary>
        protected bool Hor_IsFldOut(Vector3 p, float mx, float my)
        {
            var area = BattleField.GetBattleField.GetScreenRect();

            if ((p.x + mx) < area.xMin)
            {
                return true;
            }
            if ((p.x - mx) > area.xMax)
            {
                return true;
            }
            if ((p.y + my) < area.yMin)
            {
                return true;
            }
            if ((p.y - my) > (area.yMax + 256))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test against the camera draw rectangle, with the same 256 allowance on the far Y
        /// side.
        /// </summary>
        protected bool Hor_IsDispOut(Vector3 p, float mx, float my)
        {
            var area = BattleCamera.GetBattleCamera.CameraDrawRect;
            float px = p.x;
            // Height is folded into screen Y, so a point at y 100 and z 40 is tested at 140.
            float py = p.y + p.z;

            if ((px + mx) < area.xMin)
            {
                return true;
            }
            if ((px - mx) > area.xMax)
            {
                return true;
            }
            if ((py + my) < area.yMin)
            {
                return true;
            }
            if ((py - my) > (area.yMax + 256))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts all list entries, so an entry with a null Monster still counts as a living enemy.
        /// </summary>
        protected bool Hor_IsEnmLive()
        {
            return (this.BtlEnm_GetEntryNum() == 0) ? false : true;
        }

        protected void BtlEnmShot_Eff_Init()
        {
            this._g_trcNum = 0;
        }

        protected void BtlEnmShot_Eff_Term()
        {
        }

        /// <summary>
        /// Spawns one shot effect object owned by this monster, unless it is a trace effect (eff 1)
        /// and the trace counter already exceeds BTLENMSHOT_TRACEMAX.
        /// </summary>
        protected void BtlEnmShot_Eff_Entry(Vector3 pos, bool isFlip, int eff)
        {
            // This method only reads _g_trcNum; BtlEnmShot_Eff_Init sets it back to 0.
            if ((eff == 1) && (this._g_trcNum > BTLENMSHOT_TRACEMAX))
            {
                return;
            }

            SHOT_EFFECT aEff;
            aEff.pos = pos;
            aEff.isFlip = isFlip;
            aEff.eff = eff;
            new Shot_Eff(this, aEff);
        }

        private void S_EffProc(int status, Vector3 pos, float Cnt, bool isFlip, int eff)
        {
            switch (eff)
            {
                // Effect 0 is spawned on every call while status bit 15 is set, with the caller's
                // flip.
                case 0:
                    if ((status & (int)(1 << 15)) != 0)
                    {
                        this.BtlEnmShot_Eff_Entry(pos, isFlip, eff);
                    }
                    break;

                case 1:
                    // Effect 1 needs status bit 14 and a counter that is an exact multiple of 4:
                    // cnt 8.0 spawns, 8.5 does not. Trace effects are never flipped.
                    if (((status & (int)(1 << 14)) != 0) && ((Cnt % 4f) == 0f))
                    {
                        this.BtlEnmShot_Eff_Entry(pos, false, eff);
                    }
                    break;
            }
        }

        protected void BtlEnmShot_EffProc(BTLENMSHOT shot, bool isFlip, int eff)
        {
            this.S_EffProc(shot.status, shot.pos, shot.cnt, isFlip, eff);
        }

        protected void BtlEnmShotTiny_EffProc(BTLENMSHOTTINY tiny, bool isFlip, int eff)
        {
            this.S_EffProc(tiny.status, tiny.pos, tiny.cnt, isFlip, eff);
        }

        protected void BtlEnmShot_Single_Entry(BTLENMSHOT shot, Vector3 spd, bool isHit2D)
        {
            this.BtlEnmShot_Single_EntryRot(shot, spd, isHit2D, false, 0);
        }

        protected void BtlEnmShot_Single_EntryRot(BTLENMSHOT shot, Vector3 spd, bool isHit2D, bool isRot, int angle)
        {
            // Z speed is forced to 0, so a single shot only moves in X and Y.
            spd.z = 0.0f;

            SHOT_SINGLE aSingle;
            aSingle.shot = shot;
            aSingle.spd = spd;
            aSingle.isHit2D = isHit2D;
            aSingle.isRot = isRot;
            aSingle.angle = angle;
            new Shot_Single(this, aSingle);
        }

        /// <summary>
        /// Spreads num shots evenly, `spread` degrees apart and centered on `angle`, each with the
        /// same speed and 2D hit enabled.
        /// </summary>
        protected void BtlEnmShot_ShotGun_Entry(BTLENMSHOT shot, float angle, float spd, float spread, int num)
        {
            float start_angle;

            // (num - 1) / 2 is integer division. For angle 90 and spread 10, num 3 starts at 80
            // and fires 80, 90, 100; num 4 starts at 90 - 10 - 5 = 75 and fires 75, 85, 95, 105.
            if ((num % 2) == 0)
            {
                start_angle = angle - (spread * ((num - 1) / 2)) - (spread / 2);
            }
            else
            {
                start_angle = angle - (spread * ((num - 1) / 2));
            }

            for (int i = 0; i < num; i++)
            {
                Vector3 vec;
                vec.x = Mathf.Cos(this.BtlMath_DegToRad(start_angle)) * spd;
                vec.y = Mathf.Sin(this.BtlMath_DegToRad(start_angle)) * spd;
                vec.z = 0.0f;

                this.BtlEnmShot_Single_Entry(shot, vec, true);

                start_angle += spread;
            }
        }

        protected void BtlEnmShot_Wave_Entry(BTLENMSHOT shot, int angle, float spd, float shake, int shspd)
        {
            SHOT_WAVE aWave;
            aWave.shot = shot;
            aWave.angle = angle;
            aWave.spd = spd;
            aWave.shake = shake;
            aWave.shspd = shspd;
            new Shot_Wave(this, aWave);
        }

        protected void BtlEnmShot_MachineGun_Entry(BTLENMSHOT shot, float spd, int num, int rel)
        {
            this.BtlEnmShot_MachineGun_EntryEx(shot, spd, num, rel, 0, false, 0, false);
        }

        /// <summary>
        /// Packs burst parameters with the shot and spawns a Shot_MachineGun owned by this monster;
        /// the simpler overload passes 0 or false for pattern, rotation, angle and lost check.
        /// </summary>
        protected void BtlEnmShot_MachineGun_EntryEx(BTLENMSHOT shot, float spd, int num, int rel, int shotPtn, bool isRot, int angle, bool isLostChk)
        {
            // End flag 4 (end on hit) is cleared on the copy before it is packed into
            // SHOT_MACHINEGUN.
            this.BtlEnmShot_ResEndFlg(ref shot, 4);

            SHOT_MACHINEGUN aMg;
            aMg.shot = shot;
            aMg.spd = spd;
            aMg.num = num;
            aMg.rel = rel;
            aMg.shotPtn = shotPtn;
            aMg.isRot = isRot;
            aMg.angle = angle;
            aMg.isLostChk = isLostChk;
            new Shot_MachineGun(this, aMg);
        }

        /// <summary>
        /// Before spawning, end flag 1 (end when off field and screen) is cleared and 0x40 is set
        /// on the copy passed in.
        /// </summary>
        protected void BtlEnmShot_Option_EntryEx(BTLENMSHOT shot, float spd, int cnt, int thick, int height, int ground)
        {
            this.BtlEnmShot_ResEndFlg(ref shot, 1);
            this.BtlEnmShot_SetEndFlg(ref shot, 0x40);

            SHOT_OPTION aOpt;
            aOpt.shot = shot;
            aOpt.spd = spd;
            aOpt.cnt = cnt;
            aOpt.thick = thick;
            aOpt.height = height;
            aOpt.ground = ground;
            new Shot_Option(this, aOpt);
        }

        protected int BtlEnmShot_Focus_IsHit()
        {
            return this._BtlEnmShot_Focus_hit;
        }

        /// <summary>
        /// Spawns a Shot_Focus with angle, speed, deceleration, acceleration and position.
        /// </summary>
        protected void BtlEnmShot_Focus_Entry(BTLENMSHOT shot, float angle, float spd, float dec, float acl, Vector3 pos)
        {
            SHOT_FOCUS aFoc;
            aFoc.shot = shot;
            aFoc.angle = angle;
            aFoc.spd = spd;
            aFoc.dec = dec;
            aFoc.acl = acl;
            aFoc.pos = pos;
            new Shot_Focus(this, aFoc);

            // The hit result read by BtlEnmShot_Focus_IsHit is reset to 0 after each spawn, so it
            // reflects only the latest focus shot.
            _BtlEnmShot_Focus_hit = 0;
        }
    }
}
