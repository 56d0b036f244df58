/*
 * Gives a Monster script a flat set of battle helpers that act on the BattleMonster it wraps, on
 * shared battle singletons and on BTLOBJ motion records. Boss fights keep one HP gauge in
 * BattleParam. Setting the GAUGE_BS object flag on a monster is what routes its healing into that
 * gauge, and the gauge and the monster's own HP are copied across only when asked. Single-bit
 * status values passed as uint are translated, case by case, into BattleObject.eFlag calls on a
 * monster. The BTLOBJ routines form a small physics step: gravity and bounce run first, then
 * movement, then decay of the move vector. Obstacle lookups walk BattleManager.ObstacleList, and
 * the BtlSnd sound calls play only while manager flag bit 5 is clear.
 */
using System;
using UnityEngine;
using elledex;

namespace elledex {
	public abstract partial class Monster:Rigidbody {
		public void BtlMgr_GainBp(int bp)											//	BPを獲得する
		{
		}
		/// <summary>
		/// Forwards the x and y fields by reference, so the caller's vector moves in place and its
		/// z is left as it was.
		/// </summary>
		public void BtlMgr_Move( ref Vector3 pos, float ang, float spd )					//	基準座標から移動
		{
            BtlMgr_Move( ref pos.x,ref pos.y , ang , spd );
		}
		/// <summary>
		/// Moves the point spd units in a direction given in degrees, using cosine for x and sine
		/// for y. Example: x=10, y=5, ang=0, spd=3 gives x=13, y=5; ang=-90 is first wrapped to 270
		/// and gives y=2.
		/// </summary>
		public void BtlMgr_Move( ref float x, ref float y, float ang, float spd )				//	基準座標から移動
		{
			while( ang < 0.0f )    ang += 360.0f;
			while( ang > 360.0f ) ang -= 360.0f;
	
			x	+= Mathf.Cos( BtlMath_DegToRad(ang) ) * spd;
			y	+= Mathf.Sin( BtlMath_DegToRad(ang) ) * spd;
		}

		/// <summary>
		/// Heals either the shared boss gauge or this monster's own HP, clamped to the matching
		/// maximum. Example: BossNowHP 90, BossMaxHP 100 and value 20 give 110, which is cut back
		/// to 100.
		/// </summary>
		public void BtlMgr_GainEnmHP(int value)						//	敵ＨＰ回復
		{
			// Negative amounts are ignored, so this method never lowers HP; zero passes through
			// and changes nothing.
			if (value < 0) return;

			// The GAUGE_BS flag, set by the boss-battle setters below, decides which pool receives
			// the heal.
			if( BtlObj_GetFlag( BTLOBJ_FLG_GAUGE_BS ) == true) {

				BattleParam.GetBattleParam.BossNowHP	+= value; 
				if (BattleParam.GetBattleParam.BossNowHP > BattleParam.GetBattleParam.BossMaxHP)
					BattleParam.GetBattleParam.BossNowHP = BattleParam.GetBattleParam.BossMaxHP;

			}else{
			

				// Without the flag the heal goes to BattleMonster.HP and the shared gauge is left
				// untouched.
				BattleMonster.HP	+= value; 
				if (BattleMonster.HP > BattleMonster.MaxHP)
					BattleMonster.HP = BattleMonster.MaxHP;

			}

		}
		
		/// <summary>
		/// True when manager flag bit 1 or bit 2 is set; false when both are clear.
		/// </summary>
		public bool BtlMgr_IsSpecial()												//	スペシャルマップか
		{
			
			if (BtlMgr_GetFlag(1u << 1) == true || BtlMgr_GetFlag(1u << 2) == true)
				return true;
			
			return false;
		}


		public void BtlMgr_SetMode_Gauge()											//	モードセット「ゲージ攻撃」
		{}

		public void BtlMgr_SetMode_Direct()											//	モードセット「直接攻撃」
		{}

		/// <summary>
		/// Only raises manager flag bit 29; no HP or object state changes here.
		/// </summary>
		public void BtlMgr_DirectWin()												//	直接攻撃で勝つ
		{
			BtlMgr_SetFlag(1u << 29);

		}

		/// <summary>
		/// Starts a boss battle seeded from this monster: its current MaxHP and HP become the
		/// shared gauge, GAUGE_BS routes later heals there, and the monster joins the boss list.
		/// Later changes to the monster's own HP are not copied into the gauge.
		/// </summary>
		public void BtlMgr_SetBossBattle()											//	ボスバトルにする
		{

			BattleParam.GetBattleParam.IsBossBattle = true;
			BattleParam.GetBattleParam.BossMaxHP	= BattleMonster.MaxHP;
			BattleParam.GetBattleParam.BossNowHP	= BattleMonster.HP;
			BtlObj_SetFlag(BTLOBJ_FLG_GAUGE_BS);
	
			BattleUtility.AddBossList(BattleMonster);

		}
		/// <summary>
		/// Same as the overload above but with explicit gauge values; now is stored as given,
		/// without being clamped to max.
		/// </summary>
		public void BtlMgr_SetBossBattle(int max,int now)													//	ボスバトルにする
		{

			BattleParam.GetBattleParam.IsBossBattle = true;
			BattleParam.GetBattleParam.BossMaxHP	= max;
			BattleParam.GetBattleParam.BossNowHP	= now;
			BtlObj_SetFlag(BTLOBJ_FLG_GAUGE_BS);

			BattleUtility.AddBossList(BattleMonster);

		}

		/// <summary>
		/// Only removes the monster from the boss list; IsBossBattle, the shared gauge and the
		/// GAUGE_BS flag stay as they were.
		/// </summary>
		public void BtlMgr_RemoveBossBattle()										//	ボスバトル解除
		{
			BattleUtility.DefeatBossList(BattleMonster);

		}

		public void BtlMgr_RemoveBossBattle(BattleMonster monster)										//	ボスバトル解除
		{
			BattleUtility.DefeatBossList(monster);

		}

		/// <summary>
		/// Joins this monster to a boss battle without touching the shared gauge, so
		/// BtlMgr_GainEnmHP on it heals the gauge already set up.
		/// </summary>
		public void BtlMgr_AddBossBattle()											//	対象の体力ゲージを増やす
		{
			BtlObj_SetFlag(BTLOBJ_FLG_GAUGE_BS);
			BattleUtility.AddBossList(BattleMonster);
		}
		/// <summary>
		/// Copies the shared gauge back into the monster, the reverse of the parameterless
		/// BtlMgr_SetBossBattle; it overwrites the monster's own MaxHP and HP.
		/// </summary>
		public void BtlMgr_GetBossBattleHP()										//	ボスのＨＰゲージをモンスターに入れる
		{
			BattleMonster.MaxHP	= BattleParam.GetBattleParam.BossMaxHP;
			BattleMonster.HP	= BattleParam.GetBattleParam.BossNowHP;

		}
		/// <summary>
		/// Only an exact 0 is lifted to 1; a gauge already below zero is left as it is.
		/// </summary>
		public void BtlMgr_LimitBossBattleHP1()										//	ボスＨＰバトルモードで、ＨＰが０なら１にする
		{
			
			if(BattleParam.GetBattleParam.BossNowHP == 0)	BattleParam.GetBattleParam.BossNowHP = 1;
							
		}
		/// <summary>
		/// Tests for exactly 0, so a negative gauge reports false.
		/// </summary>
		public bool BtlMgr_IsBossBattleHP0()										//	ボスＨＰバトルモードでＨＰが０になっているか
		{
			if(BattleParam.GetBattleParam.BossNowHP == 0)	return true;
			return false;
		}

//	BtlObj バトルオブジェクト

		public void BtlObj_SetFlag(uint stat)													//	ステータスセット
		{ BtlObj_SetFlag( BattleMonster, stat );	}

		/// <summary>
		/// Like the set and get forms beside it, this applies the status value to this script's own
		/// BattleMonster.
		/// </summary>
		public void BtlObj_ResFlag(uint stat)													//	ステータスリセット
		{ BtlObj_ResFlag( BattleMonster, stat );	}

		public bool BtlObj_GetFlag(uint stat)													//	ステータスチェック
		{ return BtlObj_GetFlag( BattleMonster, stat );	}

		/// <summary>
		/// Maps one status value to one BattleObject.eFlag and sets it. The value is matched as a
		/// whole, not as a bitmask: (1u &lt;&lt; 1) sets DAMAGE, but (1u &lt;&lt; 14) | (1u
		/// &lt;&lt; 1) sets ACCEPT_ONEHIT alone, not DAMAGE and DMG_BLOW.
		/// </summary>
		public void BtlObj_SetFlag(BattleMonster monster, uint stat)										//	ステータスセット
		{
			switch( stat )
			{
				case (1u << 0):
					monster.SetFlag(BattleObject.eFlag.TOUCH);
					break;
				case (1u << 1):
					monster.SetFlag(BattleObject.eFlag.DAMAGE);
					break;
				case (1u << 2):
					monster.SetFlag(BattleObject.eFlag.DEAD);
					break;
				case (1u << 3):
					monster.SetFlag(BattleObject.eFlag.GUARD);
					break;
				case (1u << 4):
					monster.SetFlag(BattleObject.eFlag.IGNORE);
					break;

				case (1u << 5):
					monster.SetFlag(BattleObject.eFlag.TARGET_OFF);
					break;

				case (1u << 6):
					monster.SetFlag(BattleObject.eFlag.DODGE);
					break;

				case (1u << 9):
					monster.SetFlag(BattleObject.eFlag.CATCH);
					break;

				case (1u << 10):
					monster.SetFlag(BattleObject.eFlag.THROW);
					break;


				case (1u << 12):
					monster.SetFlag(BattleObject.eFlag.DMG_FLASH);
					break;

				case (1u << 13):
					monster.SetFlag(BattleObject.eFlag.DMG_FATAL);
					break;

				case (1u << 14):
					monster.SetFlag(BattleObject.eFlag.DMG_BLOW);
					break;

				case (1u << 15):
					monster.SetFlag(BattleObject.eFlag.ATK_THROW);
					break;
				case (1u << 16):
					monster.SetFlag(BattleObject.eFlag.ATK_FAIL);
					break;

				case (1u << 17):
					monster.SetFlag(BattleObject.eFlag.SURE_BLOW);
					break;
				case (1u << 18):
					monster.SetFlag(BattleObject.eFlag.WAIT_DOLL);
					break;

				case (1u << 19):
					monster.SetFlag(BattleObject.eFlag.NEKUIGNORE);
					break;
				case (1u << 20):
					monster.SetFlag(BattleObject.eFlag.PARTNERIGNORE);
					break;

				case BTLOBJ_FLG_GAUGE_BS:
					monster.SetFlag(BattleObject.eFlag.GAUGE_BS);
					break;

                case (1u << 28):
					monster.SetFlag(BattleObject.eFlag.CLIP_OFF);
					break;

				case (1u << 29):
					monster.SetFlag(BattleObject.eFlag.HITEFF_OFF);
					break;

				case (1u << 30):
					monster.SetFlag(BattleObject.eFlag.HITBACK_OFF);
					break;

				case (1u << 31):
					monster.SetFlag(BattleObject.eFlag.SHADOW_OFF);
					break;

				// This two-bit value has its own meaning; combining bits never reaches their
				// single-bit cases.
				case ((1u << 14) | (1u << 1)):
					monster.SetFlag(BattleObject.eFlag.ACCEPT_ONEHIT);
					break;

				// A value with no matching case changes nothing and raises no error.
				default:
					break;
			}
		}

		/// <summary>
		/// Mirror of BtlObj_SetFlag with the same value table, clearing the flag instead. Keep this
		/// table, the one in BtlObj_SetFlag and the one in BtlObj_GetFlag in step when adding a
		/// value.
		/// </summary>
		public void BtlObj_ResFlag(BattleMonster monster, uint stat)										//	ステータスリセット
		{
			switch( stat )
			{
				case (1u << 0):
					monster.DeleteFlag(BattleObject.eFlag.TOUCH);
					break;
				case (1u << 1):
					monster.DeleteFlag(BattleObject.eFlag.DAMAGE);
					break;
				case (1u << 2):
					monster.DeleteFlag(BattleObject.eFlag.DEAD);
					break;
				case (1u << 3):
					monster.DeleteFlag(BattleObject.eFlag.GUARD);
					break;
				case (1u << 4):
					monster.DeleteFlag(BattleObject.eFlag.IGNORE);
					break;

				case (1u << 5):
					monster.DeleteFlag(BattleObject.eFlag.TARGET_OFF);
					break;

				case (1u << 6):
					monster.DeleteFlag(BattleObject.eFlag.DODGE);
					break;


				case (1u << 9):
					monster.DeleteFlag(BattleObject.eFlag.CATCH);
					break;

				case (1u << 10):
					monster.DeleteFlag(BattleObject.eFlag.THROW);
					break;

				case (1u << 12):
					monster.DeleteFlag(BattleObject.eFlag.DMG_FLASH);
					break;

				case (1u << 13):
					monster.DeleteFlag(BattleObject.eFlag.DMG_FATAL);
					break;

				case (1u << 14):
					monster.DeleteFlag(BattleObject.eFlag.DMG_BLOW);
					break;

				case (1u << 15):
					monster.DeleteFlag(BattleObject.eFlag.ATK_THROW);
					break;
				case (1u << 16):
					monster.DeleteFlag(BattleObject.eFlag.ATK_FAIL);
					break;

				case (1u << 17):
					monster.DeleteFlag(BattleObject.eFlag.SURE_BLOW);
					break;
				case (1u << 18):
					monster.DeleteFlag(BattleObject.eFlag.WAIT_DOLL);
					break;

				case (1u << 19):
					monster.DeleteFlag(BattleObject.eFlag.NEKUIGNORE);
					break;
				case (1u << 20):
					monster.DeleteFlag(BattleObject.eFlag.PARTNERIGNORE);
					break;

				case BTLOBJ_FLG_GAUGE_BS:
					monster.DeleteFlag(BattleObject.eFlag.GAUGE_BS);
					break;

                case (1u << 28):
					monster.DeleteFlag(BattleObject.eFlag.CLIP_OFF);
					break;

				case (1u << 29):
					monster.DeleteFlag(BattleObject.eFlag.HITEFF_OFF);
					break;

				case (1u << 30):
					monster.DeleteFlag(BattleObject.eFlag.HITBACK_OFF);
					break;

				case (1u << 31):
					monster.DeleteFlag(BattleObject.eFlag.SHADOW_OFF);
					break;

				case ((1u << 14) | (1u << 1)):
					monster.DeleteFlag(BattleObject.eFlag.ACCEPT_ONEHIT);
					break;

				default:
					break;
			}
		}
		/// <summary>
		/// Reads the flag using the same value table. An unmatched value returns false, the same as
		/// a clear flag.
		/// </summary>
		public bool BtlObj_GetFlag(BattleMonster monster, uint stat)										//	ステータスをチェックする
		{
			bool ret=false;

			switch( stat )
			{
				case (1u << 0):
					ret = monster.IsFlag(BattleObject.eFlag.TOUCH);
					break;
				case (1u << 1):
					ret = monster.IsFlag(BattleObject.eFlag.DAMAGE);
					break;
				case (1u << 2):
					ret = monster.IsFlag(BattleObject.eFlag.DEAD);
					break;
				case (1u << 3):
					ret = monster.IsFlag(BattleObject.eFlag.GUARD);
					break;
				case (1u << 4):
					ret = monster.IsFlag(BattleObject.eFlag.IGNORE);
					break;
				case (1u << 5):
					ret = monster.IsFlag(BattleObject.eFlag.TARGET_OFF);
					break;

				case (1u << 6):
					ret = monster.IsFlag(BattleObject.eFlag.DODGE);
					break;


				case (1u << 9):
					ret = monster.IsFlag(BattleObject.eFlag.CATCH);
					break;

				case (1u << 10):
					ret = monster.IsFlag(BattleObject.eFlag.THROW);
					break;

				case (1u << 12):
					ret = monster.IsFlag(BattleObject.eFlag.DMG_FLASH);
					break;

				case (1u << 13):
					ret = monster.IsFlag(BattleObject.eFlag.DMG_FATAL);
					break;

				case (1u << 14):
					ret = monster.IsFlag(BattleObject.eFlag.DMG_BLOW);
					break;

				case (1u << 15):
					ret = monster.IsFlag(BattleObject.eFlag.ATK_THROW);
					break;
				case (1u << 16):
					ret = monster.IsFlag(BattleObject.eFlag.ATK_FAIL);
					break;

				case (1u << 17):
					ret = monster.IsFlag(BattleObject.eFlag.SURE_BLOW);
					break;
				case (1u << 18):
					ret = monster.IsFlag(BattleObject.eFlag.WAIT_DOLL);
					break;

				case (1u << 19):
					ret = monster.IsFlag(BattleObject.eFlag.NEKUIGNORE);
					break;
				case (1u << 20):
					ret = monster.IsFlag(BattleObject.eFlag.PARTNERIGNORE);
					break;

				case BTLOBJ_FLG_GAUGE_BS:
					ret = monster.IsFlag(BattleObject.eFlag.GAUGE_BS);
					break;

                case (1u << 28):
					ret = monster.IsFlag(BattleObject.eFlag.CLIP_OFF);
					break;

				case (1u << 29):
					ret = monster.IsFlag(BattleObject.eFlag.HITEFF_OFF);
					break;

				case (1u << 30):
					ret = monster.IsFlag(BattleObject.eFlag.HITBACK_OFF);
					break;

				case (1u << 31):
					ret = monster.IsFlag(BattleObject.eFlag.SHADOW_OFF);
					break;

				case ((1u << 14) | (1u << 1)):
					ret = monster.IsFlag(BattleObject.eFlag.ACCEPT_ONEHIT);
					break;

				default:
					break;
			}
	
			return ret;
		}



		public void BtlObj_SetDirLt()												//	左向きになる
		{ Orient = ORIENT.L; }

		public void BtlObj_SetDirRt()												//	右向きになる
		{ Orient = ORIENT.R; }

		/// <summary>
		/// For an ENEMY argument this turns this Monster's own Orient, not pobj. Any other object
		/// type has its own Dir set.
		/// </summary>
		public void BtlObj_SetDirLt(BattleObject pobj)								//	左向きになる
		{
			if(pobj.Type == BattleObject.eBattleObjectType.ENEMY)
			{
				Orient = ORIENT.L;
			}else{
			pobj.Dir = BattleObject.eBattleObjectDir.LEFT;
			}
		}

		public void BtlObj_SetDirRt(BattleObject pobj)								//	右向きになる
		{
			if(pobj.Type == BattleObject.eBattleObjectType.ENEMY)
			{
				Orient = ORIENT.R;
			}else{
			pobj.Dir = BattleObject.eBattleObjectDir.RIGHT;
			}
		}


		/// <summary>
		/// Faces toward x using the internal _obj_x; a tie faces right.
		/// </summary>
		public void BtlObj_LookPos(float x)											//	指定座標の方を向く
		{
			if( _obj_x > x ) Orient = ORIENT.L;
			else             Orient = ORIENT.R;
		}

		/// <summary>
		/// Compares against the BattleMonster's ScreenPosition instead of _obj_x; a tie faces
		/// right.
		/// </summary>
		public void BtlObj_LookPos(Vector2 pos)											//	指定座標の方を向く
		{
			if (   BattleMonster.ScreenPosition.x > pos.x ) Orient = ORIENT.L;
			else             Orient = ORIENT.R;
		}

		public bool BtlObj_IsDirLt() { return Orient == ORIENT.L; }					//	左向きのチェック

		public bool BtlObj_IsDirRt() { return Orient == ORIENT.R; }					//	右向きのチェック


		//----------------------------------------------------------------------
		public bool BtlObj_IsAir() { return _obj_z > BTLOBJ_BORDER_AIR; }			//	空中のチェック

		//----------------------------------------------------------------------

		public void BtlObj_SetGrv(int cnt)											//	指定フレームの落下量を設定
		{
			// Sets an upward launch speed from the frame count. It sums GravityCof*i for i =
			// 0..cnt-1 and divides by cnt, which gives GravityCof*(cnt-1)/2, then stores the
			// result negated. Example: cnt 4 and GravityCof 1 give 6/4, so Gravity is -1.5. A cnt
			// of 0 divides 0 by 0 and stores NaN.
			float gv_sum = 0;
			for( int i = 0; i < cnt; i++ ) gv_sum += BattleMonster.GravityCof * i;
			BattleMonster.Gravity = - (gv_sum / cnt);
        }

		public void BtlObj_ClearState()												//	状態異常をクリアする
		{ 	BattleMonster.ClearStatusAilments();
        }
		public void BtlObj_ClearState(BattleMonster monster)										//	状態異常をクリアする
		{ 	monster.ClearStatusAilments();
        }

		public void BtlObj_ClearThrow()												//	投げる力をクリアする
		{	BattleMonster.ThrowInfo.ClearParam();
		}


		//----------------------------------------------BattleObject.
		public void BtlObj_State()													//	状態を更新する
		{
		BattleMonster.UpdateStatus();
		}
		//----------------------------------------------BattleObject.
		public void BtlObj_Phys()													//	物理演算
		{
		BattleMonster.UpdatePhysics();
        }
		/// <summary>
		/// Slows the move vector on each axis toward zero by ma per call, stopping at zero rather
		/// than crossing it, then scales it by fric. Example: mx 2.5, ma 1 and fric 0.5 give 1.5,
		/// then 0.75.
		/// </summary>
		private void S_UpdateVector(ref BTLOBJ obj)											//	移動ベクトル更新
		{
			if     ( obj.mx > 0.0f )
			{
				obj.mx -= obj.ma;
				if( obj.mx < 0.0f ) obj.mx = 0.0f;
			}
			else
			if( obj.mx < 0.0f )
			{
				obj.mx += obj.ma;
				if( obj.mx > 0.0f ) obj.mx = 0.0f;
			}

			if     ( obj.my > 0.0f )
			{
				obj.my -= obj.ma;
				if( obj.my < 0.0f ) obj.my = 0.0f;
			}
			else
			if( obj.my < 0.0f )
			{
				obj.my += obj.ma;
				if( obj.my > 0.0f ) obj.my = 0.0f;
			}

			// BtlObj_Phys clamps z to at least zero before calling here, so on that path friction
			// is applied every frame. The fric of 1 from BtlObj_Init leaves the vector as it is.
			if( obj.pos.z >= 0.0f ) {
				obj.mx *= obj.fric;
				obj.my *= obj.fric;
			}
		}
		/// <summary>
		/// One frame for a BTLOBJ: vertical motion first, then horizontal motion by the current
		/// vector, then decay of that vector. The move made this frame therefore uses the speed
		/// from before the decay. z counts up from the ground and gv is subtracted from it, so a
		/// negative gv rises.
		/// </summary>
		public void BtlObj_Phys(ref BTLOBJ obj)													//	物理演算
		{
			obj.pos.z -= obj.gv;

			if( obj.pos.z > 0.0f )
			{
				obj.gv += obj.gva;
				// Falling speed is capped at BTLOBJ_GRV_MAX.
				if( obj.gv > BTLOBJ_GRV_MAX ) obj.gv = BTLOBJ_GRV_MAX;
			}
			else
			if( obj.pos.z < 0.0f )
			{
				// Landing snaps z to the ground and reflects gv scaled by bound. Example: gv 10
				// and bound 0.5 give -5, a bounce up; gv 4 gives -2, which the next check stops.
				obj.pos.z = 0.0f;
				obj.gv *= -obj.bound;
				// Any rebound slower than 3 upward is set to 0, so small bounces end; with the
				// bound of 0 from BtlObj_Init every landing stops dead. At exactly z == 0 neither
				// branch runs and gv is kept.
				if( obj.gv > -3.0f ) obj.gv = 0.0f;
			}

			obj.pos.x += obj.mx;
			obj.pos.y += obj.my;

			S_UpdateVector(ref obj);
		}

		/// <summary>
		/// Resets the motion values to defaults: no speed, no bounce, no friction scaling, and a
		/// stock thickness and height. Position and dir are not set here.
		/// </summary>
		public void BtlObj_Init(ref BTLOBJ obj)													//	初期設定
		{
			obj.gv		= 0.0f;
			obj.gva		= BTLENM_GVA;
			obj.bound	= 0.0f;
			obj.mx		= 0.0f;
			obj.my		= 0.0f;
			obj.ma		= BTLENM_MA;
			obj.fric	= 1.0f;
			obj.thick	= 48.0f;
			obj.height	= 120.0f;
		}

		public void BtlObj_Disp(ref BTLOBJ obj, AnimSprite anm)									//	表示
		{
            // dir 1 (right) draws flipped horizontally; dir 0 draws unflipped.
            BtlAnm_SetFlipH(anm, obj.dir == 1);
            BtlAnm_SetPos(anm, obj.pos);
            BtlAnm_Draw(anm);
		}
		public void BtlObj_SetDirLt(ref BTLOBJ obj)												//	左向きになる
		{ obj.dir = 0; }

		public void BtlObj_SetDirRt(ref BTLOBJ obj)												//	右向きになる
		{ obj.dir = 1; }

		/// <summary>
		/// Same tie rule as the other LookPos forms: an equal x faces right, which is dir 1.
		/// </summary>
		public void BtlObj_LookPos(ref BTLOBJ obj, float x)										//	指定座標の方を向く
		{
			if( obj.pos.x > x ) BtlObj_SetDirLt(ref obj);
			else                BtlObj_SetDirRt(ref obj);
		}

		public bool BtlObj_IsDirLt(BTLOBJ obj) { return obj.dir == 0; }				//	左向きのチェック

		public bool BtlObj_IsDirRt(BTLOBJ obj) { return obj.dir == 1; }				//	右向きのチェック

		//----------------------------------------------------------------------

		public void BtlObj_SetGrv(ref BTLOBJ obj, int cnt)										//	指定フレームの落下量を設定
		{
			// Same launch formula as the BattleMonster form, but using gva. Starting from the
			// ground under BtlObj_Phys, and while gv stays under BTLOBJ_GRV_MAX, the climb and
			// fall cancel so z is back at 0 after cnt frames. Example: gva 1 and cnt 4 give gv
			// -1.5, and z runs 1.5, 2.0, 1.5, 0.
			float gv_sum = 0;
			for( int i = 0; i < cnt; i++ ) gv_sum += obj.gva * i;
			obj.gv = - (gv_sum / cnt);
		}

		/// <summary>
		/// x must be below 0 to count; x exactly 0 does not.
		/// </summary>
		public bool BtlObj_OnFieldLeft()												//	画面左側にいるかな
		{
			return (_obj_x < 0.0f );
		}
		public bool BtlObj_OnField()													//	画面内にいるかな
		{
			// Copies the position into locals because BtlFld_ClipPos takes them by ref, so this
			// check does not move the monster.
			float	x = _obj_x;
			float	y  = _obj_y;
			
			// Margins are Thick across and Thick/2 in depth, the same half-sizes BtlObj_IsHit
			// uses. The monster is in the field when the clip call returns false.
			return !(BtlFld_ClipPos( ref x, ref y, mBattleMonster.Thick , mBattleMonster.Thick/2.0f));
		}
		public bool BtlObj_IsInvalid()											//	モンスターステ―タスを判定
		{	//	対象の状態を調べる
			//	死んでいないか、無視対象になっていないか
			return BtlObj_IsInvalid( mBattleMonster );
        }

		/// <summary>
		/// Either DEAD or IGNORE marks the object invalid; no other flag is checked.
		/// </summary>
		public bool BtlObj_IsInvalid(BattleObject obj)											//	オブジェクトステ―タスを判定
		{	//	対象の状態を調べる
			//	死んでいないか、無視対象になっていないか
			if( obj.IsFlag( BattleObject.eFlag.DEAD ) ||
				obj.IsFlag( BattleObject.eFlag.IGNORE ) ) return true;
			return false;
		}

		/// <summary>
		/// Box overlap test. The object spans ScreenPosition.x ± Thick, ScreenPosition.y ± Thick/2,
		/// and ZOffset to ZOffset+Height; the probe spans vec ± (w, d, h). Edges that just touch
		/// count as a hit. Example: an object at x 100 with Thick 48 spans 52..148, so a probe at
		/// 160 with w 10 spans 150..170 and misses.
		/// </summary>
		public bool BtlObj_IsHit(BattleObject obj,Vector3 vec, float w, float d, float h)				//	戦闘オブジェクトの当たり判定
		{
			float	thick	= obj.Thick;
			float	div2	= obj.Thick / 2.0f;
			float	height	= obj.Height;
			//
			//	X 幅
			if( obj.ScreenPosition.x - thick > vec.x + w ) return false;

			if( obj.ScreenPosition.x + thick < vec.x - w ) return false;

			//	Y 幅
			if( obj.ScreenPosition.y - div2 > vec.y + d ) return false;

			if( obj.ScreenPosition.y + div2 < vec.y - d ) return false;

			//	Z 
			if( obj.ZOffset > vec.z + h ) return false;

			// Like X and Y, the Z test is an overlap: the object's span, from ZOffset to
			// ZOffset+Height, meets vec.z±h.
			if( obj.ZOffset + height < vec.z - h ) return false;

			return true;
        }
		/// <summary>
		/// size.x, size.y and size.z are half-extents, not full widths.
		/// </summary>
		public bool BtlObj_IsHit(BattleObject obj, Vector3 vec,Vector3 size)				//	戦闘オブジェクトの当たり判定
		{ return BtlObj_IsHit( obj, vec, size.x,size.y,size.z); }

		/// <summary>
		/// Returns a bitmask of sample directions whose point on an ellipse around pos lies inside
		/// the movable field. The field is shrunk by Thick across and Thick/2 in depth so the whole
		/// body fits. A result of 0 means no sample point is inside.
		/// </summary>
		public int BtlObj_SafeMoveAngle( Vector3 pos, float Length, float Flat)			//	安全ターゲットのチェック
		{
			BattleField.ClipMoveField clip =  BattleField.GetBattleField.GetClipField();

			float 	l = clip.ClipLeft  + mBattleMonster.Thick;
			float 	r = clip.ClipRight - mBattleMonster.Thick;
			// The top edge is taken at pos.x, so the upper limit can vary with horizontal
			// position.
			float 	u = clip.ClipTop(pos.x) + mBattleMonster.Thick/2.0f;
			float 	d = clip.ClipDown  - mBattleMonster.Thick/2.0f;

			int	ret = 0;
			// Sample i sets bit i & 31, so from sample 32 on, bits are shared with earlier
			// samples; bit 31 makes the int negative.
			for( int i = 0; i < BTLENMSHOT_ENDFLG_DISPOUT; i++ )
			{
			Vector2     wkVec;

				// The angle step is 11 degrees (C# has no octal literals), so sample i sits at
				// i*11 degrees on the ellipse.
				wkVec = BtlMath_Ellipse_Deg( i * 11, Length, Flat );
				wkVec.x += pos.x;
				wkVec.y += pos.y;

				if( wkVec.x >= l && wkVec.x <= r &&
					 wkVec.y >= u && wkVec.y <= d )	ret |= (1 << (i & 31));
			}
			return ret;
		}
		/// <summary>
		/// Counts frames until a falling object reaches the ground. Each frame does z -= gv, then
		/// gv += gva, like BtlObj_Phys but without its BTLOBJ_GRV_MAX cap or bounce. Example: z 10,
		/// gv 0 and gva 2 give z 10, 8, 4, -2, so 4 frames.
		/// </summary>
		public int BtlObj_GetFallFrame(BattleObject obj)
		{
			float	gv;				//	現在落下速度
			float	gva;				//	落下加速度
			float	z;				//	高度
			int		cnt = 0;			//	フレーム数


			gv = obj.Gravity;
			gva	= obj.GravityCof;
			z = obj.ZOffset;

			// With no downward acceleration the loop could fail to reach the ground, so 0 is
			// returned instead.
			if( gva <= 0.0f ) return 0;

			// The do-while counts at least one frame, even for an object already on the ground.
			do
			{
				z  -= gv;
				gv   += gva;
				cnt++;
			}while( z > 0.0f );
			return cnt;
        }


		/// <summary>
		/// Same count for a BTLOBJ, using its pos.z, gv and gva.
		/// </summary>
		public int BtlObj_GetFallFrame(BTLOBJ obj)
		{
			int	cnt = 0;		//	フレーム数
			if( obj.gva <= 0.0f ) return 0;

			do
			{
				obj.pos.z   -= obj.gv;
				obj.gv      += obj.gva;
				cnt++;
			} while( obj.pos.z > 0.0f );

			return cnt;
        }


		#region バトルマネージャ
		public int BtlObs_GetEntryNum()
		{return BattleManager.GetBattleManager.ObstacleList.Count;}

		/// <summary>
		/// The as cast yields null for an entry that is not a BattleObs.
		/// </summary>
		public BattleObs BtlObs_GetEntry(int idx)
		{return BattleManager.GetBattleManager.ObstacleList[idx] as BattleObs;}

		/// <summary>
		/// OBSTACLE_Max acts as a wildcard that counts every obstacle.
		/// </summary>
		public int BtlObs_GetEntryNumByType( ObstacleData.eObstacleType obsID)
		{
			int	cnt = 0;
			BattleManager	pMgr = BattleManager.GetBattleManager;
			
			foreach( BattleObs pObs in pMgr.ObstacleList )
			{
			if( obsID == ObstacleData.eObstacleType.OBSTACLE_Max || pObs.ObstacleType == obsID ) ++cnt;
            }
			return cnt;
        }

		/// <summary>
		/// idx counts only the matching obstacles, starting from zero. Example: types A, B, A with
		/// obsID A and idx 1 return the third entry; an idx past the last match returns null.
		/// </summary>
		public BattleObs BtlObs_GetEntryByType( ObstacleData.eObstacleType obsID, int idx)
		{
			int	cnt = 0;
			BattleManager	pMgr = BattleManager.GetBattleManager;
			
			foreach( BattleObs pObs in pMgr.ObstacleList )
			{
				if( obsID == ObstacleData.eObstacleType.OBSTACLE_Max || pObs.ObstacleType == obsID )
				{
					if( cnt++ == idx ) return pObs;
                }
            }
			return null;
        }

		/// <summary>
		/// Calls pfunc on each matching obstacle, passing as the index how many earlier calls
		/// returned true. Returns the total of true results.
		/// </summary>
		public int BtlObs_CallBackObsByType( ObstacleData.eObstacleType obsID, Func<int,BattleObs,bool> pfunc)
		{
			int	cnt = 0;

			BattleManager	pMgr = BattleManager.GetBattleManager;
			
			foreach( BattleObs pObs in pMgr.ObstacleList )
			{
				if( obsID == ObstacleData.eObstacleType.OBSTACLE_Max || pObs.ObstacleType == obsID )
				{
					if(	pfunc(cnt,pObs)	) ++cnt;
                }
            }
			return cnt;
		}

		/// <summary>
		/// id is cast straight to ObstacleData.eObstacleType; creation and placement at pos are
		/// done by BattleObs.EntryBattleObs.
		/// </summary>
		public BattleObs BtlObs_Entry(int id, Vector3 pos)
		{
			return BattleObs.EntryBattleObs((ObstacleData.eObstacleType)id, pos);

		}


		#endregion

//	サウンド管理

		public void SndMgr_PlaySE(SoundManager.eSELabel id)											//	サウンド再生
		{	SoundManager.PlaySE(id);		}

		public void SndMgr_PlaySESetPan(SoundManager.eSELabel id, float x)							//	サウンド左右位置再生
		{	SoundManager.PlaySE(id); }
		/// <summary>
		/// Stops only what CheckPlaySE finds for id; nothing happens when it finds none.
		/// </summary>
		public void SndMgr_StopSE(SoundManager.eSELabel id)											//	サウンド停止
		{
			SoundObject snd = SoundManager.CheckPlaySE(id);
			if( snd != null ) snd.Stop();
		}
		/// <summary>
		/// Counts as playing when CheckPlaySE finds a sound object for id.
		/// </summary>
		public bool SndMgr_IsPlaying(SoundManager.eSELabel id)											//	SE再生状態のチェック
		{
			SoundObject snd = SoundManager.CheckPlaySE(id);
			return (snd != null);
		}


		public void SndMgr_PlaySE(SoundManager.eStreamLabel id)											//	サウンド再生
		{	SoundManager.PlayStream(id);		}

		public void SndMgr_StopSE(SoundManager.eStreamLabel id)										//	サウンド停止
		{
		}

		public bool SndMgr_IsPlaying(SoundManager.eStreamLabel id)										//	ジングル再生状態のチェック
		{
			return false;	//	現在は調べる方法ない

		}



//	戦闘サウンド管理

		public SoundObject BtlSnd_PlaySE_FixPan(SoundManager.eSELabel id)											//	サウンド再生
		{
			// Manager flag bit 5 mutes every BtlSnd call, which then returns null, so callers must
			// check the result.
			if( !BtlMgr_GetFlag( 1u << 5 ) )return SoundManager.PlaySE(id);
			return null;
		}

		public SoundObject BtlSnd_PlaySE_Disp(SoundManager.eSELabel id,float x)									//	サウンド左右位置再生
		{
			// The sound is placed at (x, 0, 0) through PlaySE3D, so only the horizontal position
			// affects it.
			if( !BtlMgr_GetFlag( 1u << 5 ) )return SoundManager.PlaySE3D( id, new Vector3(x,0,0) );
			return null;
		}

		public SoundObject BtlSnd_PlaySE(SoundManager.eSELabel id,float x)
		{
			if( !BtlMgr_GetFlag( 1u << 5 ) )return SoundManager.PlaySE3D( id, new Vector3(x,0,0) );
			return null;
		}

		/// <summary>
		/// The int overloads cast id straight to SoundManager.eSELabel and share the bit-5 check of
		/// the typed forms.
		/// </summary>
		public SoundObject BtlSnd_PlaySE_FixPan(int id)									//	サウンド再生
		{return BtlSnd_PlaySE_FixPan( (SoundManager.eSELabel)id );}
        
        public SoundObject BtlSnd_PlaySE_Disp(int id, float x)			//	サウンド左右位置再生
        {return BtlSnd_PlaySE_Disp( (SoundManager.eSELabel)id, x );}
        
        public SoundObject BtlSnd_PlaySE(int id,float x)
        {return BtlSnd_PlaySE((SoundManager.eSELabel)id,x);}
        
        public SoundObject BtlSnd_PlaySE(SoundManager.eStreamLabel id)									//	サウンド再生
		{
		// Streams obey the same bit-5 check and return the SoundObject from PlayStream.
		if( !BtlMgr_GetFlag( 1u << 5 ) )				return SoundManager.PlayStream(id);		
        return null;
        }
        
        public SoundObject BtlSnd_PlaySE(SoundManager.eStreamLabel id,float x)
		{
			if( !BtlMgr_GetFlag( 1u << 5 ) )
				return SoundManager.PlayStream(id);
			return null;
        }

		public SoundObject BtlSnd_PlaySE_Disp( SoundManager.eStreamLabel id, float x)									//	サウンド左右位置再生
		{
			if( !BtlMgr_GetFlag( 1u << 5 ) )				return SoundManager.PlayStream(id);

			return null;
		}


		//----------------------------------------------------------------------
		
		public BattleMonster	BattleMonster
		{
			get{		return mBattleMonster;	}
		}

		public AnimSprite	Sprite
		{ get{return mSprite;}}

		/// <summary>
		/// This property and the ones after it read and write mBattleMonster directly; this class
		/// keeps no copy of the values.
		/// </summary>
		public int Exp
		{
			get { return mBattleMonster.Exp; }
			set { mBattleMonster.Exp = value; }
		}
		
		public int BP
		{
			get { return mBattleMonster.BP; }
			set { mBattleMonster.BP = value; }
		}
		
		public int RegSla
		{
			get { return mBattleMonster.RegSla; }
			set { mBattleMonster.RegSla = value; }
		}
		
		public int RegPsy
		{
			get { return mBattleMonster.RegPsy; }
			set { mBattleMonster.RegPsy = value; }
		}
		
		public bool RegCatch
		{
			get { return mBattleMonster.RegCatch; }
			set { mBattleMonster.RegCatch = value; }
		}
		
		public bool RegBlow
		{
			get { return mBattleMonster.RegBlow; }
			set { mBattleMonster.RegBlow = value; }
		}
		
		public bool RegSlip
		{
			get { return mBattleMonster.RegSlip; }
			set { mBattleMonster.RegSlip = value; }
		}
		
		public bool RegStun
		{
			get { return mBattleMonster.RegStun; }
			set { mBattleMonster.RegStun = value; }
		}
		
		public bool RegAtkdown
		{
			get { return mBattleMonster.RegAtkdown; }
			set { mBattleMonster.RegAtkdown = value; }
		}
		
		public bool RegDefdown
		{
			get { return mBattleMonster.RegDefdown; }
			set { mBattleMonster.RegDefdown = value; }
		}
		
		public bool RegForward
		{
			get { return mBattleMonster.RegForward; }
			set { mBattleMonster.RegForward = value; }
		}
		
		public bool RegBack
		{
			get { return mBattleMonster.RegBack; }
			set { mBattleMonster.RegBack = value; }
		}
		
		public bool RegBoss
		{
			get { return mBattleMonster.RegBoss; }
			set { mBattleMonster.RegBoss = value; }
		}
		
		public bool RegTaboo
		{
			get { return mBattleMonster.RegTaboo; }
			set { mBattleMonster.RegTaboo = value; }
		}
		
		public bool RegOneSide
		{
			get { return mBattleMonster.RegOneSide; }
			set { mBattleMonster.RegOneSide = value; }
		}
		
		public bool RegBothSide
		{
			get { return mBattleMonster.RegBothSide; }
			set { mBattleMonster.RegBothSide = value; }
		}

		public int Frq
		{
			get { return mBattleMonster.Frq; }
			set { mBattleMonster.Frq = value; }
		}
		
		public int FrqRnd
		{
			get { return mBattleMonster.FrqRnd; }
			set { mBattleMonster.FrqRnd = value; }
		}

		public int FrqAtk
		{
			get { return mBattleMonster.FrqAtk; }
			set { mBattleMonster.FrqAtk = value; }
		}
		
		public int Agi
		{
			get { return mBattleMonster.Agi; }
			set { mBattleMonster.Agi = value; }
		}
		
		public int AgiRnd
		{
			get { return mBattleMonster.AgiRnd; }
			set { mBattleMonster.AgiRnd = value; }
		}
		
		public int AgiAtk
		{
			get { return mBattleMonster.AgiAtk; }
			set { mBattleMonster.AgiAtk = value; }
		}
		
		public BattleObject.AttackParam Atk
		{
			get { return mBattleMonster.Atk; }
			set { mBattleMonster.Atk = value; }
		}
	
		/// <summary>
		/// Sets the bits of flag in mFlag without touching the others.
		/// </summary>
		public void SetFlag(Flag flag)
		{ mFlag |= (uint)flag; }

		/// <summary>
		/// Returns the whole mFlag mask, for callers that test several bits at once.
		/// </summary>
		public uint GetFlag()
		{ return mFlag; }
		
		/// <summary>
		/// True when any bit of flag is set, so a multi-bit Flag passes on a partial match.
		/// </summary>
		public bool TestFlag(Flag flag)
		{ return(((mFlag) & (uint)flag) != 0); }

		/// <summary>
		/// Clears only the bits of flag.
		/// </summary>
		public void ResetFlag(Flag flag)
		{ mFlag &= ~((uint)flag); }

	}
}
