/*
 * Drives one enemy that has two variants, where `_ver` picks the prefab and the animation name
 * table. `boot` resets state and installs `S_FuncMain` and `S_FuncDraw` on their pipelines, and
 * `S_SetProc` swaps the behaviour procedure on the proc pipeline. Event overrides only queue a
 * state name, which `S_FuncMain` turns into a procedure switch on its next run. The enemy appears,
 * wanders, jumps at the player, and may then stick to the player and orbit. A static counter
 * shared by all instances tracks stuck monsters and lowers the player's `ReviseMove` for at most
 * five of them.
 */
using UnityEngine;
using System;

namespace elledex
{

	public class ENM000 : Monster
	{
		/// <summary>
		/// Values for `_ver`; `PrefabName` has exactly `ENM000_VER_ID_MAX` entries.
		/// </summary>
		private const int ENM000_VER_ID_a = 0;
		private const int ENM000_VER_ID_b = 1;
		private const int ENM000_VER_ID_MAX = 2;

		private const int ANM_ID_IDLE = 0;
		private const int ANM_ID_DAMAGE = 1;
		private const int ANM_ID_ATTACK_0_0 = 2;
		private const int ANM_ID_ATTACK_0_1 = 3;
		private const int ANM_ID_ATTACK_0_2 = 4;
		private const int ANM_ID_CATCH0 = 5;
		private const int ANM_ID_CATCH1 = 6;
		/// <summary>
		/// Count of animation ids, and the length of each name table.
		/// </summary>
		private const int ANM_ID_MAX = 7;

		/// <summary>
		/// Bit in `_flag` marking that this monster is stuck to the player, so stick and release
		/// each run once.
		/// </summary>
		private const uint BTLENM_FLAG_KUTTUKU = 128u;

		private const int PIPELINE_MAIN = 0;
		private const int PIPELINE_PROC = 1;
		private const int PIPELINE_DRAW = 2;

		private int _ver = 0;
		/// <summary>
		/// Starts at `ANM_ID_MAX`, which matches no real id, so the first `BtlAnm_SetAnm` call
		/// takes the branch for a changed id.
		/// </summary>
		private int _anmID = ANM_ID_MAX;
	
		/// <summary>
		/// Indexed directly by `_ver`, so only 0 and 1 are valid here, while `GetAnimTable` falls
		/// back for other values.
		/// </summary>
		private string[] PrefabName = new string[]
		{
			"Prefabs/Enemy/ENM000",
			"Prefabs/Enemy/ENM000a",
		};
	
		/// <summary>
		/// Order must follow the `ANM_ID_` constants, since `GetAnimName` indexes this table by id.
		/// </summary>
		private string[] AnimName000 = new string[]
		{
			"ENM000_00_IdleMove",
			"ENM000_00_Damage",
			"ENM000_00_AttackJump",
			"ENM000_00_AttackJumpLoop",
			"ENM000_00_AttackJumpFall",
			"ENM000_00_Lifted",
			"ENM000_00_LiftedEnd",
		};
	
		private string[] AnimName000a = new string[]
		{
			"ENM000a_00_IdleMove",
			"ENM000a_00_Damage",
			"ENM000a_00_AttackJump",
			"ENM000a_00_AttackJumpLoop",
			"ENM000a_00_AttackJumpFall",
			"ENM000a_00_Lifted",
			"ENM000a_00_LiftedEnd",
		};

		#region やられ判定開始オフセット

		/// <summary>
		/// Passed to `BtlAnm_GetOffset` by `S_FuncDraw` only while the first attack animation
		/// plays.
		/// </summary>
		Monster.BTLANM_OFFSET[] ENM000_00_AttackJump_Offset = new Monster.BTLANM_OFFSET[]
		{
			new Monster.BTLANM_OFFSET(  5,   0.0f,   0.0f ),
			new Monster.BTLANM_OFFSET( 11,   0.0f,   0.0f ),
			new Monster.BTLANM_OFFSET( 13,   0.0f,   0.0f ),
			new Monster.BTLANM_OFFSET( 15,  -2.0f,   0.0f ),
			new Monster.BTLANM_OFFSET( 17,   0.0f,   0.0f ),
			new Monster.BTLANM_OFFSET( 19,  -2.0f,   0.0f ),
			new Monster.BTLANM_OFFSET( 24,   0.0f,   0.0f ),
			new Monster.BTLANM_OFFSET( 54,   0.0f,   0.0f ),
			new Monster.BTLANM_OFFSET( 58,   0.0f,   0.0f ),
			new Monster.BTLANM_OFFSET( -1,   0.0f,   0.0f ),
		};

		#endregion

		#region 変数

		private BattlePlayer mPlayer = BattlePlayer.GetBattlePlayer;

		private uint _flag = 0;							// フラグ

		/// <summary>
		/// `_cnt` is the per-phase counter, which some phases advance by delta time and others by 1
		/// per frame; `_cntFrq` and `_limit` time the wait before attacking.
		/// </summary>
		private float _cnt = 0;							// カウンタ
		private float _cntFrq = 0;						// カウンタ
		private int _limit = 0;							// リミット
		private int _phase = 0;							// フェーズ
	
		private float _ax = 0;
		private float _ay = 0;

		// ギミックで使うパラメータ
		private float _kx = 0;
		/// <summary>
		/// `_kang` is an angle where 65536 is a full turn, and `_kang_ad` is added to it every
		/// orbit frame.
		/// </summary>
		private float _ky = 0;
		private float _kz = 0;
		private int _kang = 0;
		private int _kang_ad = 0;
		private float _kangRad;

		private bool _isMic = false;

		// プレイヤーにくっついているモンスターの数
		private static int sStickCounter { get; set; }

		// 回転攻撃用スリップデーターリセットカウンタ
		private float _cntSlip = 0;

		#endregion 変数

		#region 演出

		private const int SLIP_CNT      = 180;	// 回転攻撃モンスターとプレイヤーの衝突履歴リセットカウンタ
		private const int REV_MOV	    = 10;	// プレイヤー移動速度増減値
		private const int REV_MOV_CNT   = 5;	// モンスターと衝突したとき、このカウンター値未満でREV_MOVを増減
	
		#endregion 演出

		public ENM000( int paramId,  float x, float y ) : base( paramId, x, y)
		{

		}

		private string GetPrefabName()
		{
			return PrefabName[_ver];
		}
		
		/// <summary>
		/// Any version other than 0 or 1 falls back to the base table.
		/// </summary>
		private string[] GetAnimTable()
		{
			if (_ver == 0)
			{
				return AnimName000;
			}
			else if (_ver == 1)
			{
				return AnimName000a;
			}
			else
			{
				return AnimName000;
			}
		}

		private string GetAnimName(int id)
		{
			return GetAnimTable()[id];
		}

		// モーションの設定
		private void BtlAnm_SetAnm(int id,int loop)
		{
			// A repeat of the current id passes `true` as a second argument to `PlayAnimation`,
			// while a new id uses the one-argument call.
			if (id == _anmID)
			{
				mSprite.PlayAnimation(GetAnimName(id), true);
			}
			else
			{
				mSprite.PlayAnimation(GetAnimName(id));
			}
			_anmID = id;
		}

		// モーション設定
		private void BtlAnm_SetSeq(int id, int loop)
		{
			BtlAnm_SetAnm(id, loop);
		}

		/// <summary>
		/// Resetting `_phase`, `_cnt` and `_cntFrq` makes the new procedure see `_cnt == 0` on its
		/// first run, and each procedure uses that to run its setup block once.
		/// </summary>
		private void S_SetProc(Action function)
		{
			this.Next(PIPELINE_PROC, function);
			BtlEnm_InitProc();
			_phase = 0;
			_cnt = 0.0f;
			_cntFrq = 0.0f;
		}

		/// <summary>
		/// Steps along an angle: with `angleRad` 0 and `spd` 1.5, x grows by 1.5 and y is
		/// unchanged.
		/// </summary>
		private void BtlMgr_Move_Rad(ref float x, ref float y, float angleRad, float spd)
		{
			x += (Mathf.Cos(angleRad) * spd);
			y += (Mathf.Sin(angleRad) * spd);
		}

		#region コールイベント

		public override void OnInitialize()
		{
			base.OnInitialize();
		}

		public override void OnRelease()
		{
			base.OnRelease();
		}

		/// <summary>
		/// A version of "boss" in any case keeps `_ver` at 0; other text goes through `int.Parse`.
		/// The version is set before `base.OnStart` loads the prefab.
		/// </summary>
		public override void OnStart()
		{
			string version = mParam[Params.Member.Version];
			if (version.ToLower() != "boss")
			{
				_ver = int.Parse(version);
			}
			SetVersion(_ver);
			base.OnStart(GetPrefabName());
		}

		/// <summary>
		/// These handlers only set `mNextState`, so the procedure changes on the next `S_FuncMain`
		/// run, not here.
		/// </summary>
		public override void OnDamage()
		{
			mNextState = StateDamage;
			base.OnDamage();
		}

		public override void OnBlow()
		{
			mNextState = StateBlow;					
			base.OnBlow();
		}

		public override void OnDead()
		{
			mNextState = StateDead;
			base.OnDead();
		}

		public override void OnCatch()
		{
			mNextState = StateCatch;
			base.OnCatch();
		}

		public override void OnThrow()
		{
			mNextState = StateThrow;
			base.OnThrow();
		}

		#endregion コールイベント

		#region オーバーライド関数

		/// <summary>
		/// The proc pipeline is filled inside `S_FuncInit` with the appear procedure.
		/// </summary>
		protected override void boot()
		{
			mNextState = string.Empty;
			S_FuncInit();
			this.Next(PIPELINE_MAIN, S_FuncMain);
			this.Next(PIPELINE_DRAW, S_FuncDraw);
		}

		/// <summary>
		/// Releases the stick before removal so the shared counter and the player's speed are
		/// restored.
		/// </summary>
		protected override void settle()
		{
			S_ResKuttuku();
			global::BattleMonster.RemoveMonster(global::BattleMonster.WORLD_ID.UG, this);
		}
		
		#endregion オーバーライド関数

		#region 機能関数

		/// <summary>
		/// Worked example: the fifth stuck monster lowers `ReviseMove` by 10, for a total of -50,
		/// while the sixth raises the counter to 6 and changes nothing.
		/// </summary>
		private void S_SetKuttuku()
		{
			if ((_flag & BTLENM_FLAG_KUTTUKU) == BTLENM_FLAG_KUTTUKU)
			{
				return;
			}

			_flag |= BTLENM_FLAG_KUTTUKU;
			BtlObj_SetFlag(BTLOBJ_FLG_CLIP_OFF);

			sStickCounter++;
			if (sStickCounter <= REV_MOV_CNT)
			{
				mPlayer.ReviseMove -= REV_MOV;
			}
		}
		

		/// <summary>
		/// Mirrors `S_SetKuttuku`. Going from 6 to 5 restores nothing, matching the sixth monster
		/// that never subtracted, and going from 5 to 4 adds 10 back. The counter is clamped at 0.
		/// </summary>
		private void S_ResKuttuku()
		{
			if ((_flag & BTLENM_FLAG_KUTTUKU) != BTLENM_FLAG_KUTTUKU)
			{
				return;
			}

			_flag &= ~BTLENM_FLAG_KUTTUKU;	
			BtlObj_ResFlag(BTLOBJ_FLG_CLIP_OFF);

			sStickCounter--;
			if (sStickCounter < 0)
			{
				sStickCounter = 0;
			}

			if(sStickCounter < REV_MOV_CNT)
			{
				mPlayer.ReviseMove += REV_MOV;
			}
		}

		#endregion 機能関数

		#region 行動パターン

		// プロシージャ：出現
		private void S_ProcAppear()
		{
			// Stays in the appear procedure until `BtlEnm_ProcAppear` returns false.
			if (!BtlEnm_ProcAppear())
			{
				S_SetProc(S_ProcMove);
			}
		}

		// プロシージャ：接敵
		private void S_ProcMove()
		{
			// Phase 0 picks a target within ±192 x and ±96 y of the current spot, then closes an
			// eighth of the gap per delta unit. An 80 gap at delta 1 moves 10. Once `_cnt` passes
			// 35 it wraps to 0 and a new target is chosen.
			switch (_phase)
			{

				#region フェーズ0：発生時の座標から周囲192に移動（楕円）

				case 0:
					if (_cnt == 0.0f)
					{
						BtlCol_Sleep(false);
						BtlAnm_SetSeq(ANM_ID_IDLE, 0);

						// 移動する座標の設定
						_ax = _obj_x + Randf(-192.0f, 192.0f);
						_ay = _obj_y + Randf(-96.0f, 96.0f);
					}

					// 目標座標に近づく
					_obj_x += (((_ax - _obj_x) / 8.0f) * GetDeltaTime);
					_obj_y += (((_ay - _obj_y) / 8.0f) * GetDeltaTime);

					// 画像反転処理
					if (_ax > _obj_x)
						BtlEnm_SetFlipH(true);
					else
						BtlEnm_SetFlipH(false);

					// 移動する時間を足す
					if (_cnt > 35.0f)
					{
						_cnt = 0.0f;
					}
					else
					{
						_cnt += GetDeltaTime;
					}
					break;

				#endregion フェーズ0：発生時の座標から周囲192に移動（楕円）

				default:
					break;
			}
			
			// `_limit` is drawn only while `_cntFrq` is 0, that is, on entry. After the limit
			// passes, the counter stops and the attack waits until the player is within 384
			// horizontally.
			if (_cntFrq == 0.0f)
			{
				_limit = BtlEnm_GetFrq(); // ランダムの数値を返す
			}

			if (_cntFrq > _limit)
			{
				if (Mathf.Abs(_ply_x - _obj_x) < 384.0f)
				{
					S_SetProc(S_ProcAttack0);
				}
			}
			else
			{
				_cntFrq += GetDeltaTime;
			}
		}

		// プロシージャ：攻撃
		private void S_ProcAttack0()
		{
			float work0, work1;
			float angle;

			switch (_phase)
			{

				#region フェーズ0：膨らむ

				// Wind-up phase: collision is put to sleep, the enemy faces the player, and this
				// lasts about 27 units of delta time.
				case 0:
					if (_cnt == 0.0f)
					{
						BtlCol_Sleep(true);
						BtlAnm_SetSeq(ANM_ID_ATTACK_0_0, 1);
						BtlEnm_Flip2Ply();
						BtlSnd_PlaySE(SoundManager.eSELabel.SE_otama_redeye, _obj_x);
					}

					// カウンタを足す
					if (_cnt > 27.0f)
					{
						_cnt = 0.0f;
						_phase++;
					}
					else
					{
						_cnt += GetDeltaTime;
					}
					break;
				#endregion フェーズ0：膨らむ

				#region フェーズ1：飛ぶ

				// The angle to the player is fixed once at the jump's start. Phase 2 reuses it,
				// and the jump ends when `Gravity`, set to -12 here, is updated elsewhere to below
				// 1.5 in magnitude.
				case 1:
					if (_cnt == 0.0f)
					{
						BtlAnm_SetSeq(ANM_ID_ATTACK_0_1, 1);
						this.BattleMonster.Gravity = -12.0f;
						BtlSnd_PlaySE(SoundManager.eSELabel.SE_otama_jump01, _obj_x);
						BtlEnm_Flip2Ply();

						// プレイヤーの角度
						_kangRad = Mathf.Atan2(_ply_y - _obj_y, _ply_x - _obj_x);
					}

					// Copies the position into a local so it can be passed by `ref`, then writes
					// it back.
					Vector2 xy = new Vector2();
					xy.x = _obj_x;
					xy.y = _obj_y;
					BtlMgr_Move_Rad( ref xy.x, ref xy.y, _kangRad, 1.5f);
					_obj_x = xy.x;
					_obj_y = xy.y;

					if (Mathf.Abs(this.BattleMonster.Gravity) < 1.5f)
					{
						_cnt = 0.0f;
						_phase++;
					}
					else
					{
						_cnt++;
					}
					break;

				#endregion フェーズ1：飛ぶ

				#region フェーズ2：下降

				// Dives at 10.5 per frame. Coming within 72 on both x and y sticks the monster to
				// the player; landing with `_obj_z <= 0` returns to wandering.
				case 2:
					if (_cnt == 0.0f)
					{
						BtlAnm_SetSeq(ANM_ID_ATTACK_0_2, 1);
						BtlSnd_PlaySE(SoundManager.eSELabel.SE_otama_jump02, _obj_x);
					}

					xy.x = _obj_x;
					xy.y = _obj_y;
					BtlMgr_Move_Rad( ref xy.x, ref xy.y, _kangRad, 10.5f);
					_obj_x = xy.x;
					_obj_y = xy.y;

					if (Mathf.Abs(_obj_x - _ply_x) < 72.0f && Mathf.Abs(_obj_y - _ply_y) < 72.0f)
					{
						_cnt = 0.0f;
						_phase++;
						S_SetKuttuku();
					}
					else if (_obj_z <= 0.0f)
					{
						S_SetProc(S_ProcMove);
					}
					else
					{
						_cnt++;					
					}
					break;

				#endregion フェーズ2：下降

				#region フェーズ3：開始

				// Sets up the orbit: height is 36 to 162, the start angle is a multiple of 256
				// units, and the step is 1000 to 3000 in either direction.
				case 3:
					if (_cnt == 0.0f)
					{
						_kz = Randf(24.0f, 108.0f) * 1.5f;
						_kang = Randi(256) /*0-255*/ * 256 /*65536/256*/;
						_kang_ad = Randi(1000, 3000);
						if (Randi(2) /*0-1*/ != 0)
						{
							_kang_ad *= -1;
						}
						BtlAnm_SetSeq(ANM_ID_IDLE, 0);
					}

					// Masking keeps `_kang` within 0 to 65535. At 16384, a quarter turn, `_kx` is
					// 36 and `_ky` is 0, so the orbit is an ellipse 36 wide and 18 deep.
					_kang &= 0xffff;
					angle = _kang * 360.0f / 65536.0f;
					work0 = angle * Mathf.Deg2Rad;
					_kx = Mathf.Sin(work0) * 36.0f;
					_ky = Mathf.Cos(work0) * 18.0f;
					_kang += _kang_ad;

					// 画像反転処理
					if ((_ky > 0 && _kang_ad > 0) || (_ky < 0 && _kang_ad < 0))
						BtlEnm_SetFlipH(true);
					else
						BtlEnm_SetFlipH(false);

					// Closes half the gap to the orbit point per delta unit for about 8 units,
					// then phase 4 locks the monster to that point.
					_obj_x += (((_ply_x + _kx - _obj_x) / 2.0f) * GetDeltaTime);
					_obj_y += (((_ply_y + _ky - _obj_y) / 2.0f) * GetDeltaTime);
					_obj_z += (((_ply_z + _kz - _obj_z) / 2.0f) * GetDeltaTime);

					this.BattleMonster.Gravity = 0.0f;

					if (_cnt > 8.0f)
					{
						_cnt = 0.0f;
						_phase++;
					}
					else
					{
						_cnt += GetDeltaTime;
					}
					break;

				#endregion フェーズ3：開始

				#region フェーズ4：回転
				case 4:
					if (_cnt == 0.0f)
					{
						// リセットカウンタを初期化する
						_cntSlip = 0.0f;
					}

					// High bits appear only when the previous add left the 0–65535 range, so the
					// sound plays once per turn in either direction. For example, 65000 + 2000 =
					// 67000 masks to 1464, and 500 - 2000 = -1500 masks to 64036.
					if ((_kang & (~0xffff)) != 0)
					{
						BtlSnd_PlaySE(SoundManager.eSELabel.SE_otama_rollingaround, _obj_x);
					}

					_kang &= 0xffff;
					angle = _kang * 360.0f / 65536.0f;
					work0 = angle * Mathf.Deg2Rad;
					_kx = Mathf.Sin(work0) * 36.0f;
					_ky = Mathf.Cos(work0) * 18.0f;
					_kang += _kang_ad;

					_obj_x = _ply_x + _kx;
					_obj_y = _ply_y + _ky;
					_obj_z = _ply_z + _kz;

					this.BattleMonster.Gravity = 0.0f;

					// 画像反転処理
					if ((_ky > 0 && _kang_ad > 0) || (_ky < 0 && _kang_ad < 0)) 
						BtlEnm_SetFlipH(true);
					else
						BtlEnm_SetFlipH(false);

					// 履歴リセットカウンタが0以下（0または、マイナス）の場合、リセットする
					if(_ver == 1 && _cntSlip <= 0.0f)
					{
						// リセットカウンタを戻す
						_cntSlip = SLIP_CNT;

						// マジックの受付フラグを一時的に立てる
						bool magicFlg = BtlObj_GetFlag(0x40000000u);
						if(magicFlg == false)
						{
							BtlObj_SetFlag(0x40000000u);
						}

						// プレイヤーに直接ダメージを与える
						BtlDmgEnm_DirectPlyID(DamageParam.eDamageID.OTAMA_UG_0, _obj);
		
						// マジックの受付フラグを元に戻す
						if(magicFlg == false)
						{
							BtlObj_ResFlag(0x40000000u);
						}
					}
					
					// マイクを吹いている場合
					_isMic = BattleUtility.GetIsMicInput();
					// With microphone input, each frame has a one-in-five chance to let go;
					// `InvalidFrame` is set after `S_SetProc`.
					if (_isMic)
					{
						// 20％でもとに戻る
						if (Randi(5) == 0)
						{
							S_SetProc(S_ProcMove);
							this.BattleMonster.InvalidFrame = 3.0f;
							S_ResKuttuku();
						}
					}

					// カウンタを足す
					_cnt++;
					// Only version 1 deals direct damage. `_cntSlip` is 0 on phase entry, so the
					// first hit comes on the first orbit frame and repeats every 180 units of
					// delta time.
					_cntSlip -= GetDeltaTime;
					break;

				#endregion フェーズ4：回転
				default:
					break;
			}			

			// 回転攻撃中以下の条件は回転を解除し、無敵を起動する
			// プレイヤーに吹き飛ばされた場合
			if (BtlObj_GetFlag(0x00004000u))
			{
				// Checked after every phase of the attack. `S_ResKuttuku` returns early if the
				// monster is not stuck.
				S_SetProc(S_ProcMove);
				// 回転を終了した直後は無敵状態としする
				this.BattleMonster.InvalidFrame = 3.0f;
				S_ResKuttuku();
			}
		}
		
		// プロシージャ：やられ
		private void S_ProcDamage()
		{
			// Flag `0x2` stays set for about 27 units of delta time. Afterwards the monster goes
			// to stun if stunned, otherwise back to wandering.
			if (_cnt == 0.0f)
			{
				BtlSnd_PlaySE(SoundManager.eSELabel.SE_otama_rollingdamage, _obj_x);
				BtlAnm_SetSeq(ANM_ID_DAMAGE, 0);
				BtlObj_SetFlag(0x00000002u);
				
				// エアレジストを設定
				this.BattleMonster.AirRes = BTLENM_MA;

				// 重力係数を変更
				this.BattleMonster.GravityCof = BTLENM_GVA;
			}

			if (_cnt > 27.0f)
			{
				BtlObj_ResFlag(0x00000002u);
				if (this.BattleMonster.AilmentsStatus == BattleObject.eAilmentsType.Stun)
				{
					S_SetProc(S_ProcStun);
				}
				else
				{
					S_SetProc(S_ProcMove);
				}
			}
			else
			{
				_cnt += GetDeltaTime;
			}
		}

		/// <summary>
		/// Counts frames until the stun ailment clears.
		/// </summary>
		private void S_ProcStun()
		{
			if (_cnt == 0.0f)
			{
				BtlAnm_SetSeq(ANM_ID_IDLE, 1);
			}
			if (this.BattleMonster.AilmentsStatus != BattleObject.eAilmentsType.Stun)
			{
				S_SetProc(S_ProcMove);
			}
			else
			{
				_cnt++;
			}
		}

		/// <summary>
		/// Once catch handling returns false, the monster moves to release, and release then
		/// returns it to wandering.
		/// </summary>
		private void S_ProcCatch()
		{
			bool rc;

			rc = BtlEnm_ProcCatch(ANM_ID_CATCH0);
			if (!rc)
			{
				S_SetProc(S_ProcRelease);
			}
		}

		// プロシージャ：リリース
		private void S_ProcRelease()
		{
			bool rc;

			rc = BtlEnm_ProcRelease(ANM_ID_CATCH0);
			if (!rc)
			{
				S_SetProc(S_ProcMove);
			}
		}

		// プロシージャ：死ぬ突入
		private void S_ProcDead()
		{
			// Past 30, the noise shows and hides by the integer part of `_cnt` mod 4, so 33 gives
			// 1 and it hides. The monster is killed after 60.
			if (_cnt == 0.0f)
			{
				this.BattleMonster.ClearStatusAilments();
				BtlAnm_SetSeq(ANM_ID_IDLE, 1);
				BattleUtility.GainDeadEnemy(mBattleMonster);	// 敵を倒スことでゲインするリソースを設定する
				BtlSnd_PlaySE(SoundManager.eSELabel.SE_otama_voc_dying, _obj_x);
				BtlEnm_SetDisp(false);
				mNoise.SetActive( true );
				mNoise.Hide( false );
			}

			this.BattleMonster.Gravity = 0.0f;

			if ( _cnt	> 30f )
			{
				if ( ( (int)_cnt%4) < 2 )
				{
					mNoise.Hide( true);
					mNoise.SetActive( false );
				}
				else
				{
					mNoise.SetActive( true );
					mNoise.Hide( false );
				}
			}

			if ( _cnt	> 60f )
			{
				Kill();
			}
			else
			{
				_cnt += GetDeltaTime;
			}
		}

		// プロシージャ：必殺特技
		private void S_ProcSpecial()
		{
			bool rc;

			rc = this.BtlEnm_ProcSpecial(ANM_ID_IDLE, 0);
			if (!rc)
			{
				S_SetProc(S_ProcMove);
			}
		}

		#endregion 行動パターン

		#region ユーティリティー

		/// <summary>
		/// Clears every counter and flag before the appear procedure is attached, since a reused
		/// instance would otherwise keep old phase and stick bits.
		/// </summary>
		private void S_FuncInit()
		{
			// カウンタ
			_cnt = 0.0f;
			_cntFrq = 0.0f;
			_limit = 0;
			_phase = 0;
			_cntSlip = 0.0f;
			_flag = 0;

			BtlEnm_Init();
			BtlAnm_SetTable(GetAnimTable(), ANM_ID_MAX);
			BtlAnm_SetAnm(ANM_ID_IDLE, 0);
			BtlEnm_Flip2Ply();
			BtlObj_SetFlag(0x20000000u);

			// プロシージャ接続
			S_SetProc(S_ProcAppear);
		}
	
		/// <summary>
		/// Consumes a queued state once per tick, and each handled state releases any stick before
		/// switching procedure.
		/// </summary>
		private void S_FuncMain()
		{
			if( mNextState != string.Empty )
			{
				mState = mNextState;
				switch (mState)
				{
				case StateDamage:
				case StateBlow:
					S_ResKuttuku();
					BtlCol_Sleep(false);
					S_SetProc(S_ProcDamage);
					break;

				case StateDead:
					S_ResKuttuku();
					BtlCol_Sleep(true);
					S_SetProc(S_ProcDead);
					break;
                
				case StateCatch:
					S_ResKuttuku();
					BtlCol_Sleep(false);
					S_SetProc(S_ProcCatch);
					break;

				case StateThrow:
					S_ResKuttuku();
					BtlCol_Sleep(false);
					S_SetProc(S_ProcRelease);
					break;

				case StateSpecial:
					S_ResKuttuku();
					BtlCol_Sleep(false);
					S_SetProc(S_ProcSpecial);
					break;

				default:
					break;
				}

				mNextState = string.Empty;
			}

			if (ENM001.sFrogCounter == 0)
			{
				BtlEnm_DeadEnd();
			}
			BtlEnm_Main();
		}
	
		/// <summary>
		/// The attack-jump offset applies only during the wind-up animation; every other animation
		/// draws with a zero offset.
		/// </summary>
		private void S_FuncDraw()
		{
			Vector3 scope = Vector3.zero;
			if (_anmID == ANM_ID_ATTACK_0_0)
			{
				scope = BtlAnm_GetOffset(ENM000_00_AttackJump_Offset);
			}
			BtlEnm_DrawEasy(mSprite, scope);
		}

		/// <summary>
		/// Clears only the shared stick counter and leaves `ReviseMove` unchanged.
		/// </summary>
		public static void ResetENM000()
		{
			sStickCounter = 0;
		}
		#endregion ユーティリティー
	}

}
