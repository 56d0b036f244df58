using System.Collections.Generic;
using UnityEngine;

namespace elledex
{
	/// <summary>
	/// The Monster piece the others lean on: the argument structs of the bullet patterns, the
	/// animation offset and sound tables' rows, the flag enums, the events the battle sends
	/// (OnStart with the enemy's prefab, damage, blow, catch, throw, death, special), the animation
	/// helpers (BtlAnm_Entry/Leave and the rest), the enemy procedures (appear, catch, release,
	/// death end), the hit and damage helpers and the boss exit explosion.
	/// </summary>
	public abstract partial class Monster : Rigidbody
	{
		//-Enum-------------------------------------------------------------------------------------
		/// <summary>The battle manager's flags by their BTLMGR_FLG_ values.</summary>
		public enum eStatus : uint
		{
			ACTIVE_SANDSTORM	= BTLMGR_FLG_ACTIVE_SANDSTORM,
			ACTIVE_CUTIN		= BTLMGR_FLG_ACTIVE_CUTIN,
			ACTIVE_MULTIPLE		= BTLMGR_FLG_ACTIVE_MULTIPLE,
			ACTIVE_LVUP			= BTLMGR_FLG_ACTIVE_LVUP,
			ACTIVE_AUTO			= BTLMGR_FLG_ACTIVE_AUTO,
			ACTIVE_GAMEOVER		= BTLMGR_FLG_ACTIVE_GAMEOVER,
			ACTIVE_TIMESTOP		= BTLMGR_FLG_ACTIVE_TIMESTOP,
			ACTIVE_AURA			= BTLMGR_FLG_ACTIVE_AURA,
			ACTIVE_HITSTOP		= BTLMGR_FLG_ACTIVE_HITSTOP,
			DISABLE_FIELD		= BTLMGR_FLG_DISABLE_FIELD,
			DISABLE_SANDSTORM	= BTLMGR_FLG_DISABLE_SANDSTORM,
			DISABLE_CARD		= BTLMGR_FLG_DISABLE_CARD,
			DISABLE_REINFORCE	= BTLMGR_FLG_DISABLE_REINFORCE,
			FORBID_PAUSE		= BTLMGR_FLG_FORBID_PAUSE,
			FORBID_CUTIN		= BTLMGR_FLG_FORBID_CUTIN,
			FORBID_LEVELUP		= BTLMGR_FLG_FORBID_LEVELUP,
			NODISP_READY		= BTLMGR_FLG_NODISP_READY,
			NODISP_WIN			= BTLMGR_FLG_NODISP_WIN,
			FAST_READY			= BTLMGR_FLG_FAST_READY,
			DIRECT_WIN			= BTLMGR_FLG_DIRECT_WIN,
			ONESIDE_BATTLE		= BTLMGR_FLG_ONESIDE_BATTLE,
			CHAIN_BATTLE		= BTLMGR_FLG_CHAIN_BATTLE,
		}

		/// <summary>Shot status bits (BTLENMSHOT.status).</summary>
		protected enum _BTLENMSHOT_STATUS
		{
			FLATHIT	= 1 << 0,	// the hit test is flat (2D)
			ROTATE	= 1 << 1,	// the sprite turns to its course
		}

		/// <summary>Battle phase bits passed to BtlMgr_GetFlag.</summary>
		protected enum _BTLBIT : uint
		{
			BTLENGINE	= BTLMGR_FLG_ACTIVE_TIMESTOP,	// the battle engine is stopped
			AFTER		= BTLMGR_FLG_ACTIVE_HITSTOP,	// the hit stop after a blow
		}

		/// <summary>End flag bits (BTLENMSHOT.eoa).</summary>
		protected enum _BTLENMSHOT_ENDFLG
		{
			CHARAHIT	= BTLENMSHOT_ENDFLG_HIT,	// ends on hitting a character
		}

		//-Const------------------------------------------------------------------------------------
		/// <summary>The battle is held (a cut-in, special, level up or time stop).</summary>
		public const uint BTLMGR_FLG_PAUSE = BTLMGR_FLG_ACTIVE_CUTIN | BTLMGR_FLG_ACTIVE_MULTIPLE | BTLMGR_FLG_ACTIVE_LVUP | BTLMGR_FLG_ACTIVE_TIMESTOP;
		/// <summary>The object takes the partner's finishing blow (it drops what it does).</summary>
		public const uint BTLOBJ_FLG_ACCEPTFEVER = 0x04000000u;

		//-Struct-----------------------------------------------------------------------------------
		/// <summary>A hit-area offset from an animation frame on; the table ends with frame -1.</summary>
		public struct BTLANM_OFFSET
		{
			public int frame;
			public float x;
			public float y;

			public BTLANM_OFFSET(int frame, float x, float y)
			{
				this.frame = frame;
				this.x = x;
				this.y = y;
			}
		}

		/// <summary>An enemy's sounds: appear, damage, dying.</summary>
		public struct BTLENM_SND
		{
			public SoundManager.eSELabel appear;
			public SoundManager.eSELabel damage;
			public SoundManager.eSELabel dying;

			public BTLENM_SND(SoundManager.eSELabel appear, SoundManager.eSELabel damage, SoundManager.eSELabel dying)
			{
				this.appear = appear;
				this.damage = damage;
				this.dying = dying;
			}
		}

		protected struct SHOT_SINGLE
		{
			public BTLENMSHOT shot;
			public Vector3 spd;
			public bool isHit2D;
			public bool isRot;
			public int angle;
		}

		protected struct SHOT_WAVE
		{
			public BTLENMSHOT shot;
			public int angle;
			public float spd;
			public float shake;
			public int shspd;
		}

		protected struct SHOT_MACHINEGUN
		{
			public BTLENMSHOT shot;
			public float spd;
			public int num;
			public int rel;
			public int shotPtn;
			public bool isRot;
			public int angle;
			public bool isLostChk;
		}

		protected struct SHOT_OPTION
		{
			public BTLENMSHOT shot;
			public float spd;
			public int cnt;
			public int thick;
			public int height;
			public int ground;
		}

		protected struct SHOT_WINDMILL
		{
			public BTLENMSHOT shot;
			public float spd;
			public float agl;
			public float spn;
			public int way;
			public int rel;
			public int num;
			public float flat;
		}

		protected struct SHOT_ROOTLASER
		{
			public BTLENMSHOT shot;
			public int shot_seq;
			public BTLENMSHOT root;
			public int root_seq;
			public int joint;
			public int size;
			public Vector2 min;
			public Vector2 max;
			public float speed;
			public float wait;
			public float lsrWait;
			public int rtMov;
			public int sndIdx1;
			public int sndIdx2;
			public int rtStart;
		}

		protected struct SHOT_ROOTSUB
		{
			public BTLENMSHOT root;
			public List<Shot_RootSub> list;
			public int dir;
			public Vector3 pos;
			public Vector2 size;
		}

		protected struct SHOT_LASERSUB
		{
			public BTLENMSHOT laser;
			public List<Shot_RootSub> list;
			public int index;
			public int joint;
			public int size;
			public float maxSize;
			public float speed;
			public int lsrWait;
		}

		protected struct SHOT_RAPIDSLOW
		{
			public BTLENMSHOT shotR;
			public float spdR;
			public float angleR;
			public float spreadR;
			public int numR;
			public BTLENMSHOT shotS;
			public float spdS;
			public float angleS;
			public float spreadS;
			public int numS;
			public int rel;
		}

		protected struct SHOT_SPIRAL
		{
			public BTLENMSHOT shot;
			public float angle;
			public float spd;
			public float acl;
			public float curve;
			public float flat;
		}

		protected struct SHOT_SPLIT
		{
			public BTLENMSHOT shotP;
			public BTLENMSHOT shotC;
			public int time;
			public Vector3 pos;
			public float flat;
			public int wait;
			public int num;
			public float adh;
			public float adv;
			public float dec;
		}

		protected struct SHOT_SPLITCHILD
		{
			public BTLENMSHOT shot;
			public Vector3 spd;
			public float dec;
		}

		//-Const------------------------------------------------------------------------------------
		/// <summary>Frames an enemy takes to come on.</summary>
		private const float cAppearFrame = 30.0f;
		/// <summary>The noise an enemy leaves at its death.</summary>
		private const string cNoisePrefab = "Prefabs/Enemy/ENM_Noise";
		/// <summary>Frames of the white flash and the blink of BtlAnm_SetEff.</summary>
		private const float cEffFrame = 8.0f;

		//-Member-----------------------------------------------------------------------------------

		/// <summary>Its own place: x, y on the ground (screen pixels), z the height above it.</summary>
		public Vector3 _obj
		{
			get { return new Vector3(mBattleMonster.ScreenPosition.x, mBattleMonster.ScreenPosition.y, mBattleMonster.ZOffset); }
			set
			{
				mBattleMonster.ScreenPosition = new Vector2(value.x, value.y);
				mBattleMonster.ZOffset = value.z;
			}
		}

		public float _obj_x
		{
			get { return mBattleMonster.ScreenPosition.x; }
			set { mBattleMonster.ScreenPosition = new Vector2(value, mBattleMonster.ScreenPosition.y); }
		}

		public float _obj_y
		{
			get { return mBattleMonster.ScreenPosition.y; }
			set { mBattleMonster.ScreenPosition = new Vector2(mBattleMonster.ScreenPosition.x, value); }
		}

		public float _obj_z
		{
			get { return mBattleMonster.ZOffset; }
			set { mBattleMonster.ZOffset = value; }
		}

		/// <summary>The player's place, as _obj.</summary>
		public Vector3 _ply
		{
			get
			{
				BattlePlayer player = BattlePlayer.GetBattlePlayer;
				return new Vector3(player.ScreenPosition.x, player.ScreenPosition.y, player.ZOffset);
			}
		}

		public float _ply_x
		{
			get { return BattlePlayer.GetBattlePlayer.ScreenPosition.x; }
		}

		public float _ply_y
		{
			get { return BattlePlayer.GetBattlePlayer.ScreenPosition.y; }
		}

		public float _ply_z
		{
			get { return BattlePlayer.GetBattlePlayer.ZOffset; }
		}

		/// <summary>The time of this frame in frames of 1/60 s.</summary>
		public float GetDeltaTime
		{
			get { return Time.deltaTime * 60.0f; }
		}

		//-Random-----------------------------------------------------------------------------------
		public float Randf(float max)
		{
			return (float)mRand.NextDouble() * max;
		}

		public float Randf(float min, float max)
		{
			return min + (float)mRand.NextDouble() * (max - min);
		}

		/// <summary>0 to max - 1.</summary>
		public int Randi(int max)
		{
			return mRand.Next(max);
		}

		/// <summary>min to max - 1.</summary>
		public int Randi(int min, int max)
		{
			return mRand.Next(min, max);
		}

		/// <summary>
		/// Moves a value toward its target by the part left of a count: with countLeft frames
		/// left it goes 1/countLeft of the way; at 1 or less it arrives.
		/// </summary>
		public void SMOOTH_cnt2(ref float value, float target, float countLeft)
		{
			if (countLeft <= 1.0f)
			{
				value = target;
			}
			else
			{
				value += (target - value) / countLeft;
			}
		}

		//-Event------------------------------------------------------------------------------------
		public virtual void OnInitialize()
		{
		}

		/// <summary>
		/// Its sprites go; its battle object leaves the battle.
		/// </summary>
		public virtual void OnRelease()
		{
			BtlAnm_Leave(ref mNoise);
			mBattleMonster.SetLeave();
		}

		public virtual void OnStart()
		{
		}

		/// <summary>
		/// Comes on in the battle: its sprite from its prefab, its battle object (numbers from its
		/// noise report record) at its place, and the noise it leaves at its death, hidden.
		/// </summary>
		public virtual void OnStart(string prefabPath)
		{
			BtlAnm_Entry(ref mSprite, prefabPath);
			int report = int.Parse(mParam[Params.Member.Report]);
			mBattleMonster = new global::BattleMonster(this, report, new Vector2(mPosition.x, mPosition.y), mSprite);
			BtlAnm_Entry(ref mNoise, cNoisePrefab);
			mNoise.SetActive(false);
			mNoise.Hide(true);
		}

		public virtual void OnDamage()
		{
		}

		public virtual void OnBlow()
		{
		}

		public virtual void OnDead()
		{
		}

		public virtual void OnCatch()
		{
		}

		public virtual void OnThrow()
		{
		}

		/// <summary>
		/// A request its battle object got: damage (a blow when DMG_BLOW is on), death, or the
		/// partner's special attack.
		/// </summary>
		public void OnRequest(BattleObject.eRequestType request)
		{
			mLastRequest = request;
			switch (request)
			{
			case BattleObject.eRequestType.DAMAGE:
				if (mBattleMonster.IsFlag(BattleObject.eFlag.DMG_BLOW))
				{
					OnBlow();
				}
				else
				{
					OnDamage();
				}
				break;
			case BattleObject.eRequestType.DEAD:
				OnDead();
				break;
			case BattleObject.eRequestType.SPECIAL:
				mNextState = StateSpecial;
				break;
			}
		}

		/// <summary>Its sound row (by its group); the last row for a group past the table.</summary>
		private BTLENM_SND S_GetSnd()
		{
			int group = GetMonsterIdGroup(mBattleMonster.MonsterId);
			return _enmSndTbl[Mathf.Clamp(group, 0, _enmSndTbl.Length - 1)];
		}

		//-Animation--------------------------------------------------------------------------------
		/// <summary>A sprite of a prefab.</summary>
		public void BtlAnm_Entry(ref AnimSprite anm, string prefabPath)
		{
			SpritePrefab.PrefabInfo info = BattleManager.GetBattleManager.BattlePrefab.AddSpritePrefab(prefabPath, prefabPath);
			anm = new AnimSprite(info.CreateSprite(Vector3.zero));
		}

		/// <summary>The sprite goes (none: nothing).</summary>
		public void BtlAnm_Leave(ref AnimSprite anm)
		{
			if (anm != null)
			{
				anm.DeleteSprite();
				anm = null;
			}
		}

		/// <summary>A frame of its animation when it does not animate by itself.</summary>
		public void BtlAnm_Main(AnimSprite anm)
		{
			if (anm != null && !anm.Sprite.AutoAnimation)
			{
				anm.Sprite.UpdateAnim(Time.deltaTime);
			}
		}

		/// <summary>Shown unless taken out of use.</summary>
		public void BtlAnm_Draw(AnimSprite anm)
		{
			if (anm != null)
			{
				anm.Hide(!anm.IsActive());
			}
		}

		/// <summary>At a place of the field (x, y on the ground, z above), drawn by its depth there.</summary>
		public void BtlAnm_SetPos(AnimSprite anm, Vector3 pos)
		{
			BtlAnm_SetPos(anm, pos, BattleObject.CalcDrawPriority(new Vector2(pos.x, pos.y)));
		}

		public void BtlAnm_SetPos(AnimSprite anm, Vector3 pos, float depth)
		{
			if (anm != null)
			{
				Vector2 screen = new Vector2(pos.x, pos.y - pos.z) - BattleCamera.GetBattleCamera.CameraOffset;
				anm.Position = CalcCamera.ScreenToGlobal(screen, depth);
			}
		}

		/// <summary>Turned to the right (the art faces left).</summary>
		public void BtlAnm_SetFlipH(AnimSprite anm, bool isFlip)
		{
			if (anm != null)
			{
				Vector3 scale = anm.Sprite.transform.localScale;
				scale.x = isFlip ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
				anm.Sprite.transform.localScale = scale;
			}
		}

		public void BtlAnm_SetRot(AnimSprite anm, int degrees)
		{
			if (anm != null)
			{
				anm.Sprite.transform.rotation = Quaternion.Euler(0.0f, 0.0f, degrees);
			}
		}

		/// <summary>Turned and scaled.</summary>
		public void BtlAnm_SetAfn(AnimSprite anm, float degrees, Vector2 scale)
		{
			if (anm != null)
			{
				anm.Sprite.transform.rotation = Quaternion.Euler(0.0f, 0.0f, degrees);
				anm.Sprite.transform.localScale = new Vector3(scale.x, scale.y, 1.0f);
			}
		}

		public void BtlAnm_Hide(AnimSprite anm)
		{
			if (anm != null)
			{
				anm.Hide(true);
			}
		}

		/// <summary>A white flash or a blink of its sprite (BTLANM_EFF_*), from now on.</summary>
		public void BtlAnm_SetEff(int eff)
		{
			_BtlAnm_eff = eff;
			_BtlAnm_cntEff = 0.0f;
		}

		/// <summary>Its animation again from the start.</summary>
		public void BtlAnm_Reboot()
		{
			if (mSprite == null)
			{
				return;
			}
			if (_BtlAnm_Mode == BTLANM_MODE_TABLE && _BtlAnm_Name != null)
			{
				mSprite.PlayAnimation(_BtlAnm_Name, true);
			}
			else
			{
				mSprite.PlayAnimation(mSprite.CurAnimIndex, true);
			}
		}

		/// <summary>Its animations by name: BtlAnm_SetAnm(id) plays names[id].</summary>
		public void BtlAnm_SetTable(string[] names, int count)
		{
			_BtlAnm_Table = names;
			_BtlAnm_Mode = BTLANM_MODE_TABLE;
		}

		public bool _BtlAnm_IsSetAnm()
		{
			return mSprite != null && (_BtlAnm_Mode == BTLANM_MODE_INDEX || _BtlAnm_Table != null);
		}

		/// <summary>
		/// The hit-area offset of the frame its animation is at: the last row at or before it
		/// (the table ends with frame -1; before its first row none).
		/// </summary>
		public Vector3 BtlAnm_GetOffset(BTLANM_OFFSET[] table)
		{
			Vector3 offset = Vector3.zero;
			int frame = mSprite.Sprite.GetCurAnim() != null ? mSprite.Sprite.GetCurAnim().GetCurPosition() : 0;
			foreach (BTLANM_OFFSET row in table)
			{
				if (row.frame < 0 || row.frame > frame)
				{
					break;
				}
				offset = new Vector3(row.x, row.y, 0.0f);
			}
			return offset;
		}

		//-Enemy------------------------------------------------------------------------------------
		/// <summary>Its common state at the start: flags, counters, gravity, facing the player.</summary>
		public void BtlEnm_Init()
		{
			_BtlEnm_flag = 0;
			BtlEnm_InitProc();
			_BtlAnm_eff = BTLANM_EFF_NULL;
			mBattleMonster.GravityCof = BTLENM_GVA;
		}

		/// <summary>The common counters of a procedure from its start.</summary>
		public void BtlEnm_InitProc()
		{
			_BtlEnm_phase = 0;
			_BtlEnm_cnt = 0.0f;
			_BtlEnm_limit = 0;
		}

		/// <summary>Each frame: the white flash or blink runs out.</summary>
		public void BtlEnm_Main()
		{
			if (_BtlAnm_eff != BTLANM_EFF_NULL)
			{
				_BtlAnm_cntEff += GetDeltaTime;
				if (_BtlAnm_cntEff > cEffFrame)
				{
					_BtlAnm_eff = BTLANM_EFF_NULL;
				}
			}
		}

		/// <summary>
		/// Coming on: its appear sound at the start, then cAppearFrame frames with its collision
		/// asleep; false once it is on.
		/// </summary>
		public bool BtlEnm_ProcAppear()
		{
			if (_BtlEnm_cnt == 0.0f)
			{
				BtlCol_Sleep(true);
				SoundManager.eSELabel se = S_GetSnd().appear;
				if (se != SoundManager_eSELabel_NULL)
				{
					BtlSnd_PlaySE(se, _obj_x);
				}
			}
			_BtlEnm_cnt += GetDeltaTime;
			if (_BtlEnm_cnt > cAppearFrame)
			{
				BtlCol_Sleep(false);
				return false;
			}
			return true;
		}

		/// <summary>Held (caught): its held animation while CATCH is on; false once let go.</summary>
		public bool BtlEnm_ProcCatch(int animId)
		{
			if (_BtlEnm_cnt == 0.0f)
			{
				_BtlEnm_cnt += 1.0f;
				BtlAnm_SetAnm(animId, 0);
			}
			return BattleMonster.IsFlag(BattleObject.eFlag.CATCH);
		}

		/// <summary>Let go: the end of its held animation (animId + 1) until it has played and it is down.</summary>
		public bool BtlEnm_ProcRelease(int animId)
		{
			if (_BtlEnm_cnt == 0.0f)
			{
				_BtlEnm_cnt += 1.0f;
				BtlAnm_SetAnm(animId + 1, 1);
			}
			return !(BtlAnm_IsEnd() && _obj_z <= 0.0f);
		}

		/// <summary>A wait before its next attack: Frq and up to FrqRnd more.</summary>
		public int BtlEnm_GetFrq()
		{
			return BattleMonster.Frq + Randi(BattleMonster.FrqRnd + 1);
		}

		/// <summary>Turns to the player.</summary>
		public void BtlEnm_Flip2Ply()
		{
			BtlEnm_SetFlipH(_ply_x > _obj_x);
		}

		/// <summary>Faces right (true) or left.</summary>
		public void BtlEnm_SetFlipH(bool isFlip)
		{
			Orient = isFlip ? ORIENT.R : ORIENT.L;
			mBattleMonster.Dir = isFlip ? BattleObject.eBattleObjectDir.RIGHT : BattleObject.eBattleObjectDir.LEFT;
			BtlAnm_SetFlipH(mSprite, isFlip);
		}

		/// <summary>Shown or not (BTLENM_FLAG_DISPOFF).</summary>
		public void BtlEnm_SetDisp(bool isDisp)
		{
			if (isDisp)
			{
				BtlEnm_ResFlag(BTLENM_FLAG_DISPOFF);
			}
			else
			{
				BtlEnm_SetFlag(BTLENM_FLAG_DISPOFF);
			}
			if (mSprite != null)
			{
				mSprite.Hide(!isDisp);
			}
		}

		public void BtlEnm_SetFlag(uint flag)
		{
			_BtlEnm_flag |= flag;
		}

		public void BtlEnm_ResFlag(uint flag)
		{
			_BtlEnm_flag &= ~flag;
		}

		/// <summary>Its effects are off: the battle is over or lost.</summary>
		public bool BtlEnm_IsEffOff()
		{
			BattleManager manager = BattleManager.GetBattleManager;
			return manager.IsSetBattleEndResult() || manager.IsFlag(BattleManager.eFlag.ACTIVE_GAMEOVER);
		}

		/// <summary>Every enemy still alive dies with it.</summary>
		public void BtlEnm_DeadAll()
		{
			foreach (global::BattleMonster monster in BattleManager.GetBattleManager.EnemyList)
			{
				BtlEnm_DeadEnd(monster);
			}
		}

		/// <summary>Sent to its death end.</summary>
		public void BtlEnm_DeadEnd()
		{
			BtlEnm_DeadEnd(mBattleMonster);
		}

		public void BtlEnm_DeadEnd(global::BattleMonster monster)
		{
			if (!monster.IsDead && monster.HP > 0)
			{
				monster.HP = 0;
				monster.SetRequest(BattleObject.eRequestType.DEAD);
			}
		}

		/// <summary>
		/// Its sprite where it is (its place plus an offset), facing its way, with its flash or
		/// blink; none while it is not shown. Its noise, while shown, stands where it is.
		/// </summary>
		public void BtlEnm_DrawEasy(AnimSprite anm, Vector3 offset)
		{
			if (mNoise != null && mNoise.IsActive())
			{
				BtlAnm_SetPos(mNoise, _obj, mBattleMonster.Priority);
			}
			if (anm == null)
			{
				return;
			}
			if ((_BtlEnm_flag & BTLENM_FLAG_DISPOFF) != 0)
			{
				anm.Hide(true);
				return;
			}
			BtlAnm_SetPos(anm, _obj + offset, mBattleMonster.Priority);
			bool blink = _BtlAnm_eff == BTLANM_EFF_BLINK && ((int)_BtlAnm_cntEff % 2) == 1;
			anm.Hide(blink);
			anm.Color = _BtlAnm_eff == BTLANM_EFF_WHITE ? new Color(2.0f, 2.0f, 2.0f, 1.0f) : Color.white;
		}

		//-Collision and damage---------------------------------------------------------------------
		/// <summary>Its collision off (true) or on.</summary>
		public void BtlCol_Sleep(bool isSleep)
		{
			if (isSleep)
			{
				mBattleMonster.CollisionInfo.DisableCollision();
			}
			else
			{
				mBattleMonster.CollisionInfo.EnabelCollision();
			}
		}

		/// <summary>
		/// A flat hit on the player at a point of the screen: the damage with its attack when the
		/// point is on the player. BTLDMG_RET_HIT or BTLDMG_RET_NULL.
		/// </summary>
		public int BtlDmg_DisplayID(DamageParam.eDamageID id, Vector2 screenPos)
		{
			BattlePlayer player = BattlePlayer.GetBattlePlayer;
			if (!player.IsHitPosition(screenPos))
			{
				return BTLDMG_RET_NULL;
			}
			return S_Damage(id, mBattleMonster.Atk, new Vector2(player.ScreenPosition.x, player.ScreenPosition.y), player.ZOffset);
		}

		/// <summary>A hit on the player at a place of the field (x, y on the ground, z above).</summary>
		public int BtlDmg_LocateID(DamageParam.eDamageID id, Vector3 pos)
		{
			return BtlDmg_LocateID(id, mBattleMonster.Atk, pos);
		}

		public int BtlDmg_LocateID(DamageParam.eDamageID id, BattleObject.AttackParam atk, Vector3 pos)
		{
			return S_Damage(id, atk, new Vector2(pos.x, pos.y), pos.z);
		}

		/// <summary>The damage on the player wherever it is.</summary>
		public void BtlDmgEnm_DirectPlyID(DamageParam.eDamageID id, Vector3 pos)
		{
			BattlePlayer player = BattlePlayer.GetBattlePlayer;
			S_Damage(id, mBattleMonster.Atk, player.ScreenPosition, player.ZOffset);
		}

		private int S_Damage(DamageParam.eDamageID id, BattleObject.AttackParam atk, Vector2 pos, float z)
		{
			BattleDamage.eResult result = BattleDamage.LocateDamage(BattleDamage.eDamageSrc.ENEMY, id, atk, pos, z);
			return result == BattleDamage.eResult.HIT ? BTLDMG_RET_HIT : BTLDMG_RET_NULL;
		}

		/// <summary>Its healing pops up over it.</summary>
		public void BtlPop_Recover(int value)
		{
			BattleCommonUI.GetBattleCommonUI.EntryPopNumber(mBattleMonster, value, PopNumberTask.eColor.Green, PopNumberTask.eAttribute.Normal, 1.0f);
		}

		//-Parameter--------------------------------------------------------------------------------
		/// <summary>
		/// The group of a noise report record: its enemy table row, which its versions share
		/// (-1 stays -1: any).
		/// </summary>
		public int GetMonsterIdGroup(int id)
		{
			if (id == -1)
			{
				return -1;
			}
			return global::BattleMonster.GetParamRow(id);
		}

		public void SetVersion(int version)
		{
			mMonsterVersion = version;
		}

		//-Boss death-------------------------------------------------------------------------------
		/// <summary>The exit explosion of a pair of bosses.</summary>
		public void BossExp1_Init(BossDeadEffect.BossExp1Arg a, BossDeadEffect.BossExp1Arg b)
		{
			mBossDeadEffect = new BossDeadEffect(new BossDeadEffect.BossExp1Arg[] { a, b }, mBattleMonster.DrawPosition, mBattleMonster.Priority);
		}

		public void BossExp1_Init1(BossDeadEffect.BossExp1Arg a)
		{
			mBossDeadEffect = new BossDeadEffect(new BossDeadEffect.BossExp1Arg[] { a }, mBattleMonster.DrawPosition, mBattleMonster.Priority);
		}

		/// <summary>A frame of the exit explosion; true while it runs.</summary>
		public bool BossExp1_Proc()
		{
			return mBossDeadEffect != null && mBossDeadEffect.UpdateEffect();
		}

		public bool BossExp1_IsActive()
		{
			return mBossDeadEffect != null && mBossDeadEffect.IsActive;
		}

		//-Aura-------------------------------------------------------------------------------------
		/// <summary>
		/// The aura fiber's start: it belongs to its monster, runs its main then its draw each
		/// frame and ends with its term.
		/// </summary>
		private partial class Aura : Fiber
		{
			Monster mMonster;

			public Aura(Monster monster)
			{
				MonsterManager.Instance.FiberManager.Attach(this);
				mMonster = monster;
				S_FuncInit();
				Next(0, S_FuncMain);
				Next(1, S_FuncDraw);
			}

			protected override void settle()
			{
				S_FuncTerm();
			}
		}
	}
}
