/*
 * Defines the enemy projectile behaviours of Monster as fibers, plus an aura fiber that counts
 * ball passes for a boss. Each shot constructor attaches itself to the monster manager's fiber
 * manager, runs its init step, then installs a per-frame main step in slot 0 and a draw step in
 * slot 1. Main steps check end conditions, move the shot, store a hit result from BtlDmg_DisplayID
 * (2D, height subtracted from y) or BtlDmg_LocateID (3D, z divided by 1.5), then advance the
 * animation. settle releases each fiber's animation. State shared across fibers lives on the
 * Monster: _g_trcNum, the Focus and Blossom hit slots and _btlEnmAura.
 */
using System;
using UnityEngine;
using doubt.textX;
using doubt.align;
using doubt;

namespace elledex {
	public abstract partial class Monster : Rigidbody {
		/// <summary>
		/// Full shot record, copied into each fiber; since it is a struct, assigning arg.shot to a
		/// field gives the fiber its own copy, so moving pos or writing hit there never changes the
		/// caller's record.
		/// </summary>
		protected struct BTLENMSHOT {
			public Monster enm;				//	敵
			public int hit;					//	当たり状態
			public int dmgID;				//	ダメージＩＤ
			public Vector3 pos;				//	座標
			public float cnt;				//	カウンタ
			public int status;				//	状態
			public int wide;				//	横当たり０～１０（筐体 幅）
			public int depth;				//	縦当たり０～６（ボタン 奥行）
			public string dat;				//	リソースファイル名
			public int seq;					//	開始シーケンス
			public int eoa;					//	どのアニメがとターミネイト通知を受け取るか
			public int sndIdx;

			//-----

			/**
			ショット初期化
			*/
			public void Clear() {
				this.enm = null;
				this.hit = 0;
				this.dmgID = 0;
				this.pos = Vector3.zero;
				this.cnt = 0;
				this.status = 0;
				this.wide = 0;
				this.depth = 0;
				this.dat = null;
				// seq and sndIdx clear to -1, unlike every other field, so a cleared record
				// differs from one that really uses index 0.
				this.seq = -1;
				this.eoa = 0;
				this.sndIdx = -1;
			}
		};

		//-----

		protected struct BTLENMSHOTTINY {
			public Monster enm;				//	敵
			public int hit;					//	当たり状態
			public int dmgID;				//	ダメージＩＤ
			public Vector3 pos;				//	座標
			public float cnt;				//	カウンタ
			public int status;				//	状態

			//-----

			/**
			ショット初期化
			*/
			public void Clear() {
				this.enm = null;
				this.hit = 0;
				this.dmgID = 0;
				this.pos = Vector3.zero;
				this.cnt = 0f;
				this.status = 0;
			}
		};

		//-----

		private partial class Aura : Fiber {
			/**
				セットの最大点数を設定する
			*/
			void S_SetMag() {
				// The window is taken from the count before it is incremented: a count of 0 gives
				// (0+7)*60 = 420, a count of 8 gives 900, and a count of 9 would give 960, which
				// the cap below cuts to 900.
				mMonster._btlEnmAura.ballPassTime = ((mMonster._btlEnmAura.ballPass + 7) * 60);
				if (mMonster._btlEnmAura.ballPassTime > 900f) {
					mMonster._btlEnmAura.ballPassTime = 900f;
				}
				mMonster._btlEnmAura.ballPass++;

				// 赤ドラカプ
				// 5ホームランごとに発動
				bool red_flg = ((BOSS15)mMonster._btlEnmAura.enmUG).BtlBoss1516_IsRed();

				// The cast throws if enmUG is not a BOSS15. The count resets only when it is a
				// multiple of 5 and the boss is red; otherwise it keeps rising and the window
				// stays capped. The first flag guards the block, so the player guard removal and
				// the new task happen once while that flag stays set, though the count still
				// resets.
				if (mMonster._btlEnmAura.ballPass % 5 == 0 && red_flg == true) {
	                if (mMonster.BtlMgr_GetFlag(0x00020000) == false) {
	                    mMonster.BtlMgr_SetFlag(0x00020000);
	                    mMonster.BtlMgr_SetFlag(0x00010000);
	                    BattlePlayer.GetBattlePlayer.DeleteFlag(BattleObject.eFlag.GUARD);
	                    BtlSpeSiniTask task = new BtlSpeSiniTask();
	                    BattleManager.GetBattleManager.BattleTaskManager.AddTask(task);
	                }

					mMonster._btlEnmAura.ballPass = 0;
				}
			}

			//	-------------------
			void S_FuncInit() {
				//	変数初期化
				mMonster._btlEnmAura.ballPass = 0;
				// Zeroing the window and clearing the request leaves the fiber idle until a pass
				// is requested.
				mMonster._btlEnmAura.ballPassTime = 0f;
				mMonster._btlEnmAura.ballPassFlag = false;
			}

			//	-------------------
			void S_FuncMain() {
				// Ends the aura fiber for good once BossExp1_IsActive reports true.
				if( mMonster.BossExp1_IsActive() == true ){
					Kill();
					return;
				}

				// 暗転をスキップするorしない
				if( mMonster.BtlEnm_IsEffOff() ){
					// Returning here freezes both the window countdown and any pending request
					// until effects are back on.
					return;
				}

				//	要求以外は何もしない
				if (mMonster._btlEnmAura.ballPassTime > 0f) {
					// Counts the window down by frame time and clamps it at zero, so it never goes
					// negative.
					mMonster._btlEnmAura.ballPassTime -= mMonster.GetDeltaTime;
					if (mMonster._btlEnmAura.ballPassTime < 0f) {
						mMonster._btlEnmAura.ballPassTime = 0f;
					}
				}

				// One-shot request: it is cleared before S_SetMag runs, so each raised flag
				// produces exactly one count step.
				if (mMonster._btlEnmAura.ballPassFlag == true) {
					mMonster._btlEnmAura.ballPassFlag = false;
					S_SetMag();
				}
			}

			//	-------------------
			void S_FuncDraw() {
			}

			//	-------------------
			void S_FuncTerm() {
				//	とくになし
			}
		}

		//-----

		protected class Shot_Eff : Fiber {
			/// <summary>
			/// Sequence indices inside the ENM_Shot prefab; Trace_0 and Trace_1 are the values the
			/// random pick in eff_init chooses between for effect 1.
			/// </summary>
			enum ENM_Shot {
				/** フラッシュ（ダメージ） */
				Flash_0 = 0,
				/** 残光（奥） */
				Trace_0,
				/** 残光（手前） */
				Trace_1
			};

			//-----

			Monster mMonster;
			/// <summary>
			/// Animation owned by this fiber, entered in eff_init and released in eff_term.
			/// </summary>
			AnimSprite _anm;

			Vector3 _pos;
			/// <summary>
			/// Effect kind; 0 is the flash, 1 a trace, and any other value plays the flash without
			/// flipping.
			/// </summary>
			int _eff;

			//-----

			/**
			インスタンス
			*/
			public Shot_Eff(Monster monster, SHOT_EFFECT arg) {
				// Registration happens before init, and the main step must go in slot 0 and draw
				// in slot 1, the layout every fiber here follows.
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.eff_init(arg);
				this.Next(0, this.eff_main);
				this.Next(1, this.eff_draw);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				// Runs when the fiber is released, so the trace counter is decremented even when
				// the fiber is killed early.
				this.eff_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void eff_init(SHOT_EFFECT arg) {
				int anmIdx = (int)ENM_Shot.Flash_0;
				
				_pos = arg.pos;
				_eff = arg.eff;
				switch( _eff ) {
				case 0:
					anmIdx = (int)ENM_Shot.Flash_0;
	
					break;
				case 1:
					// A trace picks a random sequence and jitters its position on each axis by
					// (Randi(12) - 6) * 3; for example, a roll of 10 moves it by 12 units.
					anmIdx = mMonster.Randi(2);
	
					_pos.x = arg.pos.x + (mMonster.Randi(12) - 6) * 3;
					_pos.y = arg.pos.y + (mMonster.Randi(12) - 6) * 3;
	
					// Counts live traces; eff_term undoes this, so the counter tracks how many
					// trace effects exist.
					mMonster._g_trcNum++;
	
					break;
				}

				mMonster.BtlAnm_Entry(ref _anm, "Prefabs/Enemy/ENM_Shot");
				mMonster.BtlAnm_SetAnm(_anm, anmIdx, 1);
				// Only the flash honours the flip request; traces keep their default facing.
				if( _eff == 0 ) {
					mMonster.BtlAnm_SetFlipH(_anm, arg.isFlip);
				}
			}

			private void eff_main() {
				// Both exits kill the fiber before the animation is advanced again.
				if (mMonster.BtlEnm_IsEffOff()) {
					Kill();
					return;
				}
				if (mMonster.BtlAnm_IsEnd(_anm)) {	//	終わった
					Kill();
					return;
				}

				mMonster.BtlAnm_Main(_anm);
			}

			private void eff_draw() {
				// _pos is fixed after init, so the effect stays where it spawned.
				mMonster.BtlAnm_SetPos(_anm, _pos);
				mMonster.BtlAnm_Draw(_anm);
			}

			private void eff_term() {
				mMonster.BtlAnm_Leave(ref _anm);

				switch (_eff) {
				case 1:
					// Matches the increment in eff_init for trace effects only.
					mMonster._g_trcNum--;
	
					break;
				}
			}
		}

		//-----

		protected class Shot_Single : Fiber {
			Monster mMonster;
			AnimSprite _anm;

			/// <summary>
			/// Tiny record filled by BtlEnmShotTiny_SetParam, so this fiber is driven through the
			/// Tiny helper calls.
			/// </summary>
			BTLENMSHOTTINY _shot;
			Vector3 _spd;
			/// <summary>
			/// Bit set of _BTLENMSHOT_STATUS values chosen at init: FLATHIT selects the 2D hit
			/// test, ROTATE makes draw apply _angle.
			/// </summary>
			int _status;
			int _angle;

			//-----

			/**
			インスタンス
			*/
			public Shot_Single(Monster monster, SHOT_SINGLE arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.single_init(arg);
				this.Next(0, this.single_main);
				this.Next(1, this.single_draw);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.single_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void single_init(SHOT_SINGLE arg) {
				// Filled by ref, so _shot is complete before the effect, sound and position steps
				// that read it.
				mMonster.BtlEnmShotTiny_SetParam(ref _shot, arg.shot);

				_spd = arg.spd;

				if (arg.isHit2D) {
					this._status |= (int)_BTLENMSHOT_STATUS.FLATHIT;
				}

				mMonster.BtlAnm_Entry(ref _anm, arg.shot.dat);
				// With automatic playback off, the animation moves only through BtlAnm_Main in
				// single_main, so it pauses whenever main returns early.
				this._anm.Sprite.AutoAnimation = false;
				mMonster.BtlAnm_SetAnm(this._anm, arg.shot.seq);

				this._angle = arg.angle;
				if( arg.isRot == true ){
					this._status |= (int)_BTLENMSHOT_STATUS.ROTATE;
						
					// Because ply is pos plus spd, the angle is just the direction of the
					// velocity; spd (1,1) gives 45 degrees, which is added to arg.angle (for
					// example 10 becomes 55).
					Vector3 ply = this._shot.pos + arg.spd;
					Vector3 enm = this._shot.pos;
					int angle = (int)mMonster.BtlMath_RadToDeg( Mathf.Atan2( ply.y - enm.y, ply.x - enm.x ) );
					this._angle += angle;
				}

				// The start effect takes the enemy's facing; the ongoing effect in single_main
				// always passes false.
				mMonster.BtlEnmShotTiny_EffProc( _shot, arg.shot.enm.Orient == ORIENT.R, 0 );	//	開始エフェクト
				mMonster.BtlEnmShot_PlaySESetPan(arg.shot);
			}

			private void single_main() {
				// While these battle flags are set the shot neither moves, tests hits nor
				// animates, but draw still shows it in place.
				if( mMonster.BtlMgr_GetFlag( (uint)_BTLBIT.BTLENGINE | (uint)_BTLBIT.AFTER ) == true ){
					return;
				}

				// The end test runs before the move, so a finished shot is killed without one more
				// step or hit test.
				if ( mMonster.BtlEnmShotTiny_IsEnd( ref _shot, _anm ) ){
					Kill();
					return;
				}

				mMonster.BtlEnmShotTiny_EffProc( _shot, false, 1 );	//	処理中エフェクト

				// Moves by a fixed amount per main call; frame time is not applied.
				_shot.pos += _spd;

				if ((this._status & (int)_BTLENMSHOT_STATUS.FLATHIT) != 0) {
					//	障害物などの場合 2D当たり判定
					_shot.hit = mMonster.BtlDmg_DisplayID((DamageParam.eDamageID)_shot.dmgID, new Vector2(_shot.pos.x, _shot.pos.y - _shot.pos.z));
				} else {
					//	キャラクターなどの場合 3D当たり判定
					Vector3 spacYaxis = new Vector3(_shot.pos.x, _shot.pos.y, _shot.pos.z / 1.5f);
					// Dividing z by 1.5 scales depth before the 3D test; z 30 is tested as 20.
					_shot.hit = mMonster.BtlDmg_LocateID((DamageParam.eDamageID)_shot.dmgID, spacYaxis);
				}

				mMonster.BtlAnm_Main(_anm);
			}

			private void single_draw() {
				// The rotation is reapplied each draw; shots without ROTATE keep the sprite's own
				// angle.
				if ((this._status & (int)_BTLENMSHOT_STATUS.ROTATE) != 0) {
					mMonster.BtlAnm_SetRot( this._anm, this._angle );
				} 

				mMonster.BtlAnm_SetPos(_anm, _shot.pos);

				mMonster.BtlAnm_Draw(_anm);
			}

			private void single_term() {
				// Releases the animation entered in single_init.
				mMonster.BtlAnm_Leave(ref _anm);
			}

		}

		//-----

		protected class Shot_Wave : Fiber {
			Monster mMonster;
			AnimSprite _anm;

			BTLENMSHOT _shot;
			int _angle;
			Vector3 _spd;
			/// <summary>
			/// Wave amplitude; the sideways offset swings between -_shake and +_shake.
			/// </summary>
			float _shake;
			int _shspd;
			/// <summary>
			/// Accumulated wave phase in degrees; it starts at 0 and grows by _shspd per main call.
			/// </summary>
			int _adshspd;
			/// <summary>
			/// Sideways offset kept apart from _shot.pos, used only for the hit test and drawing,
			/// so the base path stays straight.
			/// </summary>
			Vector3 _ofs;

			//-----

			/**
			インスタンス
			*/
			public Shot_Wave(Monster monster, SHOT_WAVE arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.wave_init(arg);
				this.Next(0, this.wave_main);
				this.Next(1, this.wave_draw);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.wave_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void wave_init(SHOT_WAVE arg) {
				this._shot = arg.shot;
				this._angle = arg.angle;
				// Builds the velocity from angle and speed; angle 0 and speed 4 give (4,0). z
				// stays 0, so height never changes.
				float rad = mMonster.BtlMath_DegToRad( arg.angle );
				this._spd.x = Mathf.Cos(rad) * arg.spd;
				this._spd.y = Mathf.Sin(rad) * arg.spd;

				this._shake = arg.shake;
				this._shspd = arg.shspd;

				mMonster.BtlAnm_Entry(ref _anm, arg.shot.dat);
				mMonster.BtlAnm_SetAnm(this._anm, arg.shot.seq);
				
				mMonster.BtlEnmShot_EffProc(_shot, arg.shot.enm.Orient == ORIENT.R,  0);	//	開始エフェクト
				mMonster.BtlEnmShot_PlaySESetPan(_shot);
			}

			private void wave_main() {
				if (mMonster.BtlEnmShot_IsEnd(ref _shot, _anm)) {
					Kill();
					return;
				}

				mMonster.BtlEnmShot_EffProc(_shot, false, 1);	//	処理中エフェクト

				// The offset runs at angle + 90, perpendicular to travel, with size shake *
				// sin(phase); shake 10 at phase 30 gives 5. The phase is stepped after use, so the
				// first frame has no offset.
				float adShakeRad = mMonster.BtlMath_DegToRad( this._angle + 90 );
				float adShake = this._shake * Mathf.Sin( mMonster.BtlMath_DegToRad( this._adshspd ) );

				this._ofs.x = Mathf.Cos(adShakeRad) * adShake;
				this._ofs.y = Mathf.Sin(adShakeRad) * adShake;
				this._adshspd += this._shspd;

				_shot.pos += _spd;

				// The hit test uses the offset position, matching where wave_draw places the
				// sprite.
				_shot.hit = mMonster.BtlDmg_DisplayID((DamageParam.eDamageID)_shot.dmgID, new Vector2(_shot.pos.x + this._ofs.x, _shot.pos.y + this._ofs.y - _shot.pos.z));

				mMonster.BtlAnm_Main(_anm);
			}

			private void wave_draw() {
				mMonster.BtlAnm_SetPos(_anm, _shot.pos + this._ofs);
				mMonster.BtlAnm_Draw(_anm);
			}

			private void wave_term() {
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}

		//-----
		
		protected class Shot_MachineGun : Fiber {
			Monster mMonster;

			/// <summary>
			/// Template record passed to each spawned single shot; each spawn receives a copy of
			/// it.
			/// </summary>
			BTLENMSHOT _shot;
			float _spd;
			int _num;
			int _rel;
			float _cnt;

			Vector3 _vec;
			int _hitNum;
			int _shotPtn;
			
			bool _isRot;		//	回転
			int _angle;			//	初期角度

			//-----

			/**
			インスタンス
			*/
			public Shot_MachineGun(Monster monster, SHOT_MACHINEGUN arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.machinegun_init(arg);
				this.Next(0, this.machinegun_main);
				this.Next(1, this.machinegun_draw);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.machinegun_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void machinegun_init(SHOT_MACHINEGUN arg) {
				this._shot = arg.shot;
				this._spd = arg.spd;

				// Stores one less than the count so that num shots fire before it goes negative:
				// num 3 fires at 2, 1 and 0, and -1 then kills the fiber.
				this._num = arg.num - 1;
				this._rel = arg.rel;
				// Starting the timer at 0 fires the first shot on the first call where frame time
				// takes it below zero.
				this._cnt = 0f;
				this._shotPtn = arg.shotPtn;
				
				this._isRot = arg.isRot;
				this._angle = arg.angle;

				// Aims at the player on the ground plane; the direction is flattened, normalized
				// and scaled to _spd. If the player sits exactly on the shot, Unity's Normalize
				// yields a zero vector.
				this._vec = mMonster._ply - _shot.pos;
				this._vec.z = 0f;
				this._vec.Normalize();
				this._vec *= _spd;
			}

			private void machinegun_main() {
				if(mMonster.BtlEnm_IsEffOff()){
					Kill();
					return;
				}
				
				if (_num < 0) {
					Kill();
					return;
				}

				_cnt -= mMonster.GetDeltaTime;
				if (_cnt < 0f && _num >= 0) {
					// Pattern 0 re-aims every shot at the player's current position; any other
					// pattern keeps the direction fixed at init.
					if (_shotPtn == 0) {
						this._vec = mMonster._ply - _shot.pos;
						this._vec.z = 0f;
						this._vec.Normalize();
						this._vec *= _spd;
					}
					// Each burst shot is a separate single-shot fiber; this fiber owns no
					// animation, which is why its draw and term steps are empty.
					mMonster.BtlEnmShot_Single_EntryRot(_shot, this._vec, false, this._isRot, this._angle);
					_num--;
					// Reloads the timer with the interval, measured in the same units as
					// GetDeltaTime.
					_cnt = _rel;
				}
			}

			private void machinegun_draw() {
			}

			private void machinegun_term() {
			}

		}

		//-----
		
		protected class Shot_Option : Fiber {
			Monster mMonster;
			AnimSprite _anm;

			BTLENMSHOT _shot;
			
			/// <summary>
			/// Height change per main call toward the drift target chosen at each period.
			/// </summary>
			float _adz;
			/// <summary>
			/// Height above the enemy, kept between _ground and _height.
			/// </summary>
			float _bufz;
			/// <summary>
			/// Orbit angle in degrees; it starts at 0 and grows by _spd per call.
			/// </summary>
			float _angle;
			float _spd;
			/// <summary>
			/// Period timer; it starts at 0, so a drift is picked on the first call where frame
			/// time takes it below zero.
			/// </summary>
			float _cnt;

			int _thick;
			int _height;
			int _ground;

			//-----

			/**
			インスタンス
			*/
			public Shot_Option(Monster monster, SHOT_OPTION arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.option_init(arg);
				this.Next(0, this.option_main);
				this.Next(1, this.option_draw);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.option_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void option_init(SHOT_OPTION arg) {
				this._shot = arg.shot;
				this._spd = arg.spd;

				this._thick = arg.thick;
				this._height = arg.height;
				this._ground = arg.ground;

				this._shot.cnt = arg.cnt;
				this._bufz = _shot.pos.z;

				mMonster.BtlAnm_Entry(ref _anm, arg.shot.dat);
				mMonster.BtlAnm_SetAnm(this._anm, arg.shot.seq);

				mMonster.BtlEnmShot_EffProc(_shot, arg.shot.enm.Orient == ORIENT.R,  0);	//	開始エフェクト
			}

			private void option_main() {
				if (mMonster.BtlEnmShot_IsEnd(ref _shot, _anm)) {
					Kill();
					return;
				}

				mMonster.BtlEnmShot_EffProc(_shot, false, 1);	//	処理中エフェクト
				mMonster.BtlEnmShot_PlaySESetPan(_shot);

				// Elliptical orbit around the enemy: the x radius is _thick and the y radius is
				// _thick / 2 in integer division, so 25 gives 12.
				_shot.pos.x = _shot.enm._obj_x + Mathf.Cos(mMonster.BtlMath_DegToRad(_angle)) * _thick;
				_shot.pos.y = _shot.enm._obj_y + Mathf.Sin(mMonster.BtlMath_DegToRad(_angle)) * (_thick / 2);
				_angle += _spd;

				this._cnt -= mMonster.GetDeltaTime;
				if (this._cnt < 0f) {
					// Each period lasts 360 / _spd, and the random height change is spread across
					// it; height 40 and spd 6 give a period of 60, and a roll of 30 gives (30 -
					// 20) / 60 per call.
					this._cnt = 360 / _spd;
					this._adz = (mMonster.Randi(_height) - _height / 2);
					if (this._adz != 0f) {
						this._adz /= this._cnt;
					}
					// Turns the drift around when the height is already below the floor and still
					// falling, or above the ceiling and still rising.
					if ((_bufz < _ground && this._adz < 0f) || (_bufz > _height && this._adz > 0f)) {
						this._adz = -this._adz;
					}
				}

				this._bufz += this._adz;
				// Clamps the height to the band [_ground, _height] every call, whatever the drift.
				if (this._bufz < _ground) {
					this._bufz = _ground;
				}
				if (this._bufz > _height) {
					this._bufz = _height;
				}
				
				// Height is added to the enemy's z, so the shot follows the enemy vertically, and
				// the hit test then uses z / 1.5.
				_shot.pos.z = _shot.enm._obj_z + this._bufz;
				_shot.hit = mMonster.BtlDmg_LocateID((DamageParam.eDamageID)_shot.dmgID, new Vector3(_shot.pos.x, _shot.pos.y, _shot.pos.z / 1.5f));

				mMonster.BtlAnm_Main(_anm);
			}

			private void option_draw() {
				mMonster.BtlAnm_SetPos(_anm, _shot.pos);
				mMonster.BtlAnm_Draw(_anm);
			}

			private void option_term() {
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}

		//-----
		
		protected class Shot_Focus : Fiber {
			Monster mMonster;
			AnimSprite _anm;

			BTLENMSHOT _shot;
			
			/// <summary>
			/// 0 is the decelerating launch and 1 the accelerating dash toward _p; the value starts
			/// at 0.
			/// </summary>
			int _phase;

			float _cnt;
			Vector2 _spd;
			Vector2 _d;
			Vector3 _p;
			float _acl;

			//-----

			/**
			インスタンス
			*/
			public Shot_Focus(Monster monster, SHOT_FOCUS arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.focus_init(arg);
				this.Next(0, this.focus_main);
				this.Next(1, this.focus_draw);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.focus_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void focus_init(SHOT_FOCUS arg) {
				this._shot = arg.shot;

				float rad = mMonster.BtlMath_DegToRad(arg.angle);
				this._spd.x = Mathf.Cos(rad) * arg.spd;
				this._spd.y = Mathf.Sin(rad) * arg.spd;
				this._d.x = Mathf.Cos(rad) * arg.dec;
				this._d.y = Mathf.Sin(rad) * arg.dec;
				// The launch lasts spd / dec time units; spd 8 and dec 0.5 give 16. A dec of 0
				// makes this infinite, so the shot never leaves phase 0.
				this._cnt = arg.spd / arg.dec;

				this._acl = arg.acl;
				this._p = arg.pos;

				mMonster.BtlAnm_Entry(ref _anm, arg.shot.dat);
				mMonster.BtlAnm_SetAnm(this._anm, arg.shot.seq);

				mMonster.BtlEnmShot_EffProc(_shot, arg.shot.enm.Orient == ORIENT.R, 0);	//	開始エフェクト
			}

			private void focus_main() {
				if (mMonster.BtlEnmShot_IsEnd(ref _shot, _anm)) {
					Kill();
					return;
				}

				mMonster.BtlEnmShot_EffProc(_shot, false, 1);	//	処理中エフェクト

				switch (_phase) {
					case 0:
						// Slows the shot along its launch direction while the timer runs down.
						this._spd -= this._d;
						this._cnt -= mMonster.GetDeltaTime;
						if (_cnt < 0f) {
							// The target direction is taken once at the switch, so the dash does
							// not follow later changes to _p.
							Vector3 vec = _p - _shot.pos;
							float rad = Mathf.Atan2(vec.y, vec.x);

							this._d.x = Mathf.Cos(rad) * this._acl;
							this._d.y = Mathf.Sin(rad) * this._acl;

							_phase++;
						}
						break;
					case 1:
						// The dash keeps accelerating with no cap until the end check kills the
						// shot.
						this._spd += this._d;
						break;
				}

				_shot.pos.x += this._spd.x;
				_shot.pos.y += this._spd.y;

				_shot.hit = mMonster.BtlDmg_DisplayID((DamageParam.eDamageID)_shot.dmgID, new Vector2(_shot.pos.x, _shot.pos.y - _shot.pos.z));

				// The shared slot keeps the first nonzero hit any focus shot reports; later hits
				// do not overwrite it.
				if (_shot.hit != 0) {
					if (mMonster._BtlEnmShot_Focus_hit == 0) {
						mMonster._BtlEnmShot_Focus_hit = _shot.hit;
					}
				}

				mMonster.BtlAnm_Main(_anm);
			}

			private void focus_draw() {
				mMonster.BtlAnm_SetPos(_anm, _shot.pos);
				mMonster.BtlAnm_Draw(_anm);
			}

			private void focus_term() {
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}

		//-----
		
		protected class Shot_Charge : Fiber {
			Monster mMonster;
			AnimSprite _anm;

			/// <summary>
			/// Charge record used while the shot flies in phase 0.
			/// </summary>
			BTLENMSHOT _shotC;
			/// <summary>
			/// Burst record used after the charge falls below height 0.
			/// </summary>
			BTLENMSHOT _shotB;
			
			/// <summary>
			/// Per-call displacement, applied on all three axes.
			/// </summary>
			Vector3 _ad;
			int _phase;

			//-----

			/**
			インスタンス
			*/
			public Shot_Charge(Monster monster, SHOT_CHARGE arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.charge_init(arg);
				this.Next(0, this.charge_main);
				this.Next(1, this.charge_draw);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.charge_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void charge_init(SHOT_CHARGE arg) {
				this._shotC = arg.shotC;
				this._shotB = arg.shotB;
				this._ad = arg.ad;

				mMonster.BtlAnm_Entry(ref _anm, arg.shotC.dat);
				mMonster.BtlAnm_SetAnm(this._anm, this._shotC.seq);
				// Flipped to the enemy's facing once at init; the burst reuses the same sprite, so
				// it keeps that flip.
				mMonster.BtlAnm_SetFlipH(this._anm, this._shotC.enm.Orient == ORIENT.R);

				mMonster.BtlEnmShot_EffProc(_shotC, _shotC.enm.Orient == ORIENT.R, 0);
				mMonster.BtlEnmShot_PlaySESetPan(_shotC);
			}

			private void charge_main() {
				switch (_phase) {
					case 0:
						if (mMonster.BtlEnmShot_IsEnd(ref _shotC, _anm)) {
							Kill();
							return;
						}

						mMonster.BtlEnmShot_EffProc(_shotC, false, 1);	//	処理中エフェクト

						_shotC.pos += _ad;

						// Crossing below z 0 ends the flight: the burst is set up at the charge's
						// ground position and the same sprite switches to the burst sequence.
						if (_shotC.pos.z < 0) {
							mMonster.BtlEnmShot_SetEndFlg(ref _shotB, 2);	//	キャラクターに当たったら消さないようにする
							mMonster.BtlEnmShot_ResEndFlg(ref _shotB, (int)_BTLENMSHOT_ENDFLG.CHARAHIT);
							mMonster.BtlEnmShot_ResEndFlg(ref _shotB, BTLENMSHOT_ENDFLG_DISPOUT);	//	dispout処理で消されないようにする

							_shotB.pos = _shotC.pos;
							_shotB.pos.z = 0;
							mMonster.BtlEnmShot_PlaySESetPan(_shotB);
							mMonster.BtlAnm_SetAnm(this._anm, _shotB.seq);

							_phase++;
						}
						break;
					case 1:
						if (mMonster.BtlEnmShot_IsEnd(ref _shotB, _anm)) {
							Kill();
							return;
						}

						// Runs the 3D hit test for the burst each call, with z scaled by 1.5.
						mMonster.BtlDmg_LocateID((DamageParam.eDamageID)_shotB.dmgID, new Vector3(_shotB.pos.x, _shotB.pos.y, _shotB.pos.z / 1.5f));

						// The burst also ends when its animation finishes.
						if (mMonster.BtlAnm_IsEnd(_anm)) {
							Kill();
							return;
						}
						break;
				}

				mMonster.BtlAnm_Main(_anm);
			}

			private void charge_draw() {
				Vector3 vec;
				// Draws at whichever record is active in the current phase.
				if (this._phase == 0) {
					vec = _shotC.pos;
				} else {
					vec = _shotB.pos;
				}
				mMonster.BtlAnm_SetPos(_anm, vec);

				mMonster.BtlAnm_Draw(_anm);
			}

			private void charge_term() {
				mMonster.BtlAnm_Leave(ref _anm);
			}

		}
		
		//-----

		protected class Shot_Blossom : Fiber {
			Monster mMonster;
			AnimSprite _anm;

			BTLENMSHOT _shot;

			float _angle;
			/// <summary>
			/// Forward velocity; it shrinks by _decV each call and keeps going past zero, so the
			/// shot ends up reversing.
			/// </summary>
			Vector2 _adV;
			/// <summary>
			/// Sideways velocity: a cosine sweep at first, then a steady drift.
			/// </summary>
			Vector2 _adH;
			Vector2 _decV;
			Vector2 _decH;
			/// <summary>
			/// Peak sideways velocity, spd * curve along angle + 90.
			/// </summary>
			Vector2 _maxH;
			float _cnt;
			float _limit;
			float _aglBuff;

			//-----

			/**
			インスタンス
			*/
			public Shot_Blossom(Monster monster, SHOT_BLOSSOM arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.blossom_init(arg);
				this.Next(0, this.blossom_main);
				this.Next(1, this.blossom_draw);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.blossom_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void blossom_init(SHOT_BLOSSOM arg) {
				this._shot = arg.shot;
				this._angle = arg.angle;

				float rad = mMonster.BtlMath_DegToRad(_angle);
				this._adV.x = Mathf.Cos(rad) * arg.spd;
				this._adV.y = Mathf.Sin(rad) * arg.spd;
				this._decV.x = Mathf.Cos(rad) * arg.dec;
				this._decV.y = Mathf.Sin(rad) * arg.dec;
				// The time for forward speed to reach zero, spd / dec; spd 6 and dec 0.5 give 12,
				// and _aglBuff is then 360 / 12 = 30.
				this._limit = arg.spd / arg.dec;
				this._aglBuff = 360 / _limit;

				float max = arg.spd * arg.curve;
				float dec = arg.dec * arg.curve;
				rad = mMonster.BtlMath_DegToRad(_angle + 90);
				this._maxH.x = Mathf.Cos(rad) * max;
				this._maxH.y = Mathf.Sin(rad) * max;
				this._decH.x = Mathf.Cos(rad) * dec;
				this._decH.y = Mathf.Sin(rad) * dec;

				mMonster.BtlAnm_Entry(ref _anm, arg.shot.dat);
				mMonster.BtlAnm_SetAnm(this._anm, this._shot.seq);

				mMonster.BtlEnmShot_EffProc(_shot, this._shot.enm.Orient == ORIENT.R, 0);	//	開始エフェクト
				mMonster.BtlEnmShot_PlaySESetPan(_shot);
			}

			private void blossom_main() {
				if (mMonster.BtlEnmShot_IsEnd(ref _shot, _anm)) {
					Kill();
					return;
				}

				mMonster.BtlEnmShot_EffProc(_shot, false, 1);	//	処理中エフェクト

				// The move uses velocities from the previous call, before both are updated below.
				_shot.pos.x += this._adV.x + this._adH.x;
				_shot.pos.y += this._adV.y + this._adH.y;

				this._adV -= this._decV;

				// For the first 2 * _limit time units the sideways velocity follows a full cosine
				// cycle; at _cnt 6 in the example above the angle is 15 * 6 = 90, so it is zero.
				// Both axes use the cosine, scaling the whole perpendicular vector.
				if (_cnt < _limit * 2) {
					float rad = mMonster.BtlMath_DegToRad(_aglBuff / 2 * _cnt);
					this._adH.x = Mathf.Cos(rad) * this._maxH.x;
					this._adH.y = Mathf.Cos(rad) * this._maxH.y;
				} else {
					this._adH += this._decH;
				}

				// The test uses the integer part of _cnt, so every call while _cnt is in, for
				// example, 0.0 to 0.99 spawns a blur.
				if ((int)this._cnt % 5 == 0) {
					mMonster.BtlEnmShot_Blur_Entry(_shot, 2.25f, 0.28125f);
				}

				_shot.hit = mMonster.BtlDmg_DisplayID((DamageParam.eDamageID)_shot.dmgID, new Vector2(_shot.pos.x, _shot.pos.y - _shot.pos.z));
				
				if (_shot.hit != 0) {
					// Separate shared slot from the focus shots, following the same first-hit-wins
					// rule.
					if (mMonster._BtlEnmShot_Blossom_hit == 0) {
						mMonster._BtlEnmShot_Blossom_hit = _shot.hit;
					}
				}

				_cnt += mMonster.GetDeltaTime;

				mMonster.BtlAnm_Main(_anm);
			}

			private void blossom_draw() {
				mMonster.BtlAnm_SetPos(_anm, _shot.pos);
				mMonster.BtlAnm_Draw(_anm);
			}

			private void blossom_term() {
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}

		//-----

		protected class Shot_Blur : Fiber {
			Monster mMonster;
			AnimSprite _anm;

			BTLENMSHOT _shot;

			/// <summary>
			/// Fixed position copied at init; the blur never moves.
			/// </summary>
			Vector3 _pos;
			float _alpha;
			float _dec;


			//-----

			/*
			インスタンス
			*/
			public Shot_Blur(Monster monster, SHOT_BLUR arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.blur_init(arg);
				this.Next(0, this.blur_main);
				this.Next(1, this.blur_draw);
			}

			//-----

			/*
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.blur_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void blur_init(SHOT_BLUR arg) {
				this._shot = arg.shot;

				this._pos = arg.shot.pos;
				this._alpha = arg.alpha;
				this._dec = arg.dec;

				mMonster.BtlAnm_Entry(ref _anm, arg.shot.dat);
				mMonster.BtlAnm_SetAnm(this._anm, this._shot.seq);

				// Alpha is set at init as well as in draw, so the first frame already shows the
				// starting transparency.
				Color color = _anm.Color;
				color.a = this._alpha;
				_anm.Color = color;

				//	エフェクト出さない
			}

			private void blur_main() {
				if (mMonster.BtlEnm_IsEffOff()) {
					Kill();
					return;
				}

				mMonster.BtlAnm_Main(_anm);

				// Fades by a fixed step per main call after the animation advances; alpha 1 with
				// dec 0.25 passes 0.75, 0.5 and 0.25, then reaches 0 and is killed on the fourth
				// call.
				this._alpha -= this._dec;
				if (this._alpha <= 0f) {
					Kill();
					return;
				}
			}

			private void blur_draw() {
				Color color = _anm.Color;
				color.a = this._alpha;
				_anm.Color = color;

				mMonster.BtlAnm_SetPos(_anm, this._pos);
				mMonster.BtlAnm_Draw(_anm);
			}

			private void blur_term() {
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}

		//-----

		protected class Shot_Homing : Fiber {
			Monster mMonster;
			AnimSprite _anm;

			BTLENMSHOT _shot;
			
			float _spd;
			float _turnspd;
			/// <summary>
			/// Current velocity; it starts along arg.angle at startSpd and steers toward the
			/// player.
			/// </summary>
			Vector3 _ad;

			//-----

			/**
			インスタンス
			*/
			public Shot_Homing(Monster monster, SHOT_HOMING arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.homing_init(arg);
				this.Next(0, this.homing_main);
				this.Next(1, this.homing_draw);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.homing_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void homing_init(SHOT_HOMING arg) {
				this._shot = arg.shot;
				
				_spd = arg.spd;
				_turnspd = arg.turnspd;
				// The shot's own counter is set from the argument before any end check reads the
				// record.
				_shot.cnt = arg.cnt;
				
				float rad = mMonster.BtlMath_DegToRad( arg.angle );
				_ad.x = Mathf.Cos(rad) * arg.startSpd;
				_ad.y = Mathf.Sin(rad) * arg.startSpd;

				mMonster.BtlAnm_Entry(ref _anm, arg.shot.dat);
				mMonster.BtlAnm_SetAnm(this._anm, _shot.seq);

				mMonster.BtlEnmShot_EffProc(_shot, _shot.enm.Orient == ORIENT.R,  0);	//	開始エフェクト
				mMonster.BtlEnmShot_PlaySESetPan(_shot);
			}

			private void homing_main() {
				if (mMonster.BtlEnmShot_IsEnd(ref _shot, _anm)) {
					Kill();
					return;
				}

				mMonster.BtlEnmShot_EffProc(_shot, false, 1);	//	処理中エフェクト

				Vector3 ply = mMonster._ply;
				Vector3 enm = _shot.pos;
				// Both points are projected to screen space by subtracting height from y, so
				// steering is done in the 2D plane.
				ply.y = ply.y - ply.z;
				ply.z = 0f;
				enm.y = enm.y - enm.z;
				enm.z = 0f;

				float angle = Mathf.Atan2(ply.y - enm.y, ply.x - enm.x);
				float adX = Mathf.Cos(angle) * _spd;
				float adY = Mathf.Sin(angle) * _spd;

				if (adX - this._ad.x != 0f) {
					// Closes 1/_turnspd of the gap to the desired velocity each call; with turnspd
					// 4, x goes from 0 toward 4 as 1, then 1.75.
					this._ad.x += (adX - this._ad.x) / _turnspd;
				}
				if (adY - this._ad.y != 0f) {
					this._ad.y += (adY - this._ad.y) / _turnspd;
				}
				
				_shot.pos.x += this._ad.x;
				_shot.pos.y += this._ad.y;

				// Sinks by _spd per call while higher than the player, and never below 0; the same
				// _spd sets both planar and vertical speed.
				if (mMonster._ply_z < _shot.pos.z) {
					_shot.pos.z -= _spd;
					if (_shot.pos.z < 0f) {
						_shot.pos.z = 0f;
					}
				}

				_shot.hit = mMonster.BtlDmg_DisplayID((DamageParam.eDamageID)_shot.dmgID, new Vector2(_shot.pos.x, _shot.pos.y - _shot.pos.z));

				mMonster.BtlAnm_Main(_anm);
			}

			private void homing_draw() {
				mMonster.BtlAnm_SetPos(_anm, _shot.pos);
				mMonster.BtlAnm_Draw(_anm);
			}

			private void homing_term() {
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}
		
		//-----

		protected partial class Shot_WindMill : Fiber {
			Monster mMonster;

			/// <summary>
			/// Template record for the shots this fiber fires.
			/// </summary>
			BTLENMSHOT _shot;
			float _spd;
			float _agl;
			float _spn;
			int _way;
			int _rel;
			int _num;

			/// <summary>
			/// Starts at 0 in windmill_init.
			/// </summary>
			float _cnt;
			float _flat;

			//-----
			
			/**
			インスタンス
			*/
			public Shot_WindMill(Monster monster, SHOT_WINDMILL arg) {
				MonsterManager.Instance.FiberManager.Attach(this);

				this.mMonster = monster;

				this.windmill_init(arg);
				// Only a main step is installed; no draw step is registered in slot 1.
				this.Next(0, this.windmill_main);
			}

			//-----

			/**
			ファイバー解放処理。
			*/
			protected override void settle() {
				this.windmill_term();
			}

			//-----
			//	ここから初期・メイン・描画・終端
			//-----

			private void windmill_init(SHOT_WINDMILL arg) {
				this._shot = arg.shot;
				this._spd = arg.spd;
				this._agl = arg.agl;
				this._spn = arg.spn;
				this._way = arg.way;
				this._rel = arg.rel;
				this._num = arg.num;
				this._flat = arg.flat;
				
				this._cnt = 0f;
			}
		}
	}
}
