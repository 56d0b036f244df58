/*
 * Enemy bullet patterns for a battle system, each written as a Fiber that is attached to the
 * shared fiber manager when constructed and registers a main routine in slot 0 and a draw routine
 * in slot 1. Each main routine runs once per tick: it moves its bullets, places damage hit areas
 * and ends itself with Kill when its owner dies, when effects are switched off or when the pattern
 * is finished. A root laser is built from three cooperating fibers. Shot_RootLaser lays out a
 * zigzag path of Shot_RootSub segments in a shared list. Shot_LaserSub then sweeps along those
 * segments one at a time, each instance starting the next.
 */
using System.Collections.Generic;
using UnityEngine;
using colliindex;
using cc = colliindex.CObjCollision;
using bc = BattleColliders;
using Fiber = SceneDriver.Fiber;

namespace elledex
{
  public abstract partial class Monster : Rigidbody
  {		
		protected partial class Shot_WindMill : Fiber
		{	
            /// <summary>
            /// Does nothing while the battle is paused. Ends the pattern when effects are off, when
            /// the enemy that owns the shot is dead or accepting fever, or when _num (the volleys
            /// still to fire) reaches zero. The _cnt timer is reset to _rel rather than added to,
            /// so any overshoot past zero is dropped.
            /// </summary>
            private void windmill_main()
			{
				if( mMonster.BtlMgr_GetFlag(BTLMGR_FLG_PAUSE) )
				{
					return;
				}
				if( mMonster.BtlEnm_IsEffOff()
				||  mMonster.BtlObj_GetFlag(_shot.enm.BattleMonster, BTLOBJ_FLG_DEAD)
				||  mMonster.BtlObj_GetFlag(_shot.enm.BattleMonster, BTLOBJ_FLG_ACCEPTFEVER)
				||  _num <= 0 )
				{
					Kill();
					return;
				}
				// _cnt counts down in delta time, and a volley fires on the first tick it goes
				// negative.
				_cnt -= mMonster.GetDeltaTime;
				if( _cnt < 0.0f )
				{
					_num--;
					_cnt = _rel;

					// A volley spreads _way bullets evenly around the full circle, starting from
					// the current base angle _agl. For example, _way = 4 and _agl = 10 gives
					// angles 10, 100, 190 and 280. Only the y component is scaled by _flat, which
					// squashes the ring vertically.
					float div = 360.0f/_way;
					float rad;
					Vector3 ad = new Vector3();
					for( int i=0; i<_way; i++ )
					{
						rad = mMonster.BtlMath_DegToRad(div * i + _agl);
						ad.x = Mathf.Cos(rad) * _spd;
						ad.y = Mathf.Sin(rad) * _spd * _flat;
						ad.z = 0.0f;
						mMonster.BtlEnmShot_Single_Entry(_shot, ad, true);
					}
					// The ring rotates by _spn between volleys, which gives the windmill turn.
					_agl += _spn;
				}
			}
            private void windmill_draw() { }
            private void windmill_term() { }
		}


		////////////////////////////////////////////////////////////////
		// enemy common subroutine work									// 敵共通サブルーチンワーク
		////////////////////////////////////////////////////////////////

		// aura	// オーラ
		public struct BTLENM_AURA
		{
			public Monster enmUG;		// under ground enemy instance	// 地中扱いの敵インスタンス
			public Monster enmRG;		// ground enemy instance	// 地上扱いの敵インスタンス

			public int ballPass;		// ball pass check flag	// 光弾が通るか判定用フラグ
			public float ballPassTime;	// ball pass effect cnt	// 光弾が通った時のエフェクトカウンタ
			public bool ballPassFlag;	// ballpass flag	// 光弾が通過中
		}

		/// <summary>
		/// Bit values for an object state mask. Dead and Idling are separate bits, so both can be
		/// set at once.
		/// </summary>
		public enum Flag : uint
		{
			None = 0u,
			Dead = 1u,
			Idling = 4u,
		}

		// shot struct	// 弾
		protected struct SHOT_BLOSSOM
		{
			public Monster.BTLENMSHOT shot;			// 弾メイン	// shot main
			public float angle;						// 角度	// angle
			public float spd;						// スピード初速	// begin speed
			public float dec;						// スピード減衰	// decrement
			public float curve;						// カーブ	// curve
		}
		protected struct SHOT_BLUR
		{
			public Monster.BTLENMSHOT shot;			// 弾	// bullet
			public float alpha;						// アニメ透明度初速	// default animation opacity
			public float dec;						// アニメ透明度変化	// opacity change
		}
		/// <summary>
		/// Two-stage burst: the fields ending in 1 configure the first release of parent shots, and
		/// the fields ending in 2 the second.
		/// </summary>
		protected struct SHOT_BURST	// バーストショット // burst shot
		{
			public Monster.BTLENMSHOT shotP;		// 親弾	// parent
			public Monster.BTLENMSHOT shotC;		// 子弾	// child
			public Vector3 pos;						// 向かう場所	// target pos
			public int time;						// 親弾くっつく時間	// touch time
			public int wait1;						// 親弾出るまで1	// wait until parent 1
			public int num1;						// 親弾数1	// num parent 1
			public float adh1;						// 親弾水平の広がり	// horiz spread
			public float adv1;						// 親弾垂直の広がり	// vert spread
			public float dec1;						// 親弾広がり減衰	// wider decrement
			public int wait2;						// 親弾が出るまで2	// wait until parent 2
			public int num2;
			public float adh2;
			public float adv2;
			public float dec2;
			public float flat;						// 垂直ゆがみ係数	// vert skew coefficient
		}
		protected struct SHOT_CHARGE	// チャージショット // charge shot
		{
			public Monster.BTLENMSHOT shotC;		// 弾メイン	// shot main
			public Monster.BTLENMSHOT shotB;		// 弾メイン	// shot main
			public Vector3 ad;						// 加算ベクトル	// vector
		}
		protected struct SHOT_EFFECT
		{
			public Vector3 pos;		// pos
			public bool isFlip;		// flip
			public int eff;			// エフェクト番号	// effect number
		}
		protected struct SHOT_FOCUS
		{
			public Monster.BTLENMSHOT shot;
			public float angle;						// 向かう角度	// faced angle
			public float spd;						// 初速	// initial speed
			public float dec;						// 毎秒加速度	// sec acceleration
			public float acl;						// 減速度	// deceleration
			public Vector3 pos;						// 向かう場所	// destination
		}
		/// <summary>
		/// Settings for a generator that first drifts and slows along aglG, then fires shotC
		/// bullets while rotating the firing angle by spnC each shot.
		/// </summary>
		protected struct SHOT_GENERATOR	// ジェネレータービーム // generator beam shot
		{	
			public Monster.BTLENMSHOT shotG;			// ジェネレーター	// generator
			public float aglG;							// ジェネレーター移動角度	// movement angle
			public float spdG;							// スピード初速	// begin speed
			public float decG;							// スピード減衰	// decrement
			public Monster.BTLENMSHOT shotC;			// 弾	// bullet
			public float aglC;							// 角度	// angle
			public float spnC;							// 角度回転	// angle rotation
			public float spdC;							// 弾の速度	// speed
			public int relC;							// 弾自動発射時間	// shot auto-launch time
			public int cnt;								// 前さばき時間	// anticipation time
			public float flat;							// 垂直ゆがみ係数	// flattening coefficient
		}
		protected struct SHOT_HOMING
		{	
			public Monster.BTLENMSHOT shot;
			public float angle;						// 最後発射した弾の角度 // last fired bullet angle
			public float startSpd;					// 弾の速度	// speed
			public float spd;						// 弾の速度	// speed
			public float turnspd;					// ホーミングする角度 	// homing rotation
			public int cnt;							// ホーミングし続ける時間	// homing time
		}
		
		
		/// <summary>
		/// Owns the layout and lifetime of a root laser. It builds the segment path in _listRoot
		/// when initialised, waits _wait, then starts the first Shot_LaserSub on segment 0. It ends
		/// once the list is empty.
		/// </summary>
		protected class Shot_RootLaser : Fiber
		{
            Monster mMonster;

            Monster.BTLENMSHOT _shot;
			Monster.BTLENMSHOT _root;
			int _joint;
			AnimSprite _rtStart;
			int _size;
			Vector2 _min;
			Vector2 _max;
			float _speed;
			int _wait;
			int _lsrWait;
			int _rtMov;
			int _se1;
			int _se2;
			float _cnt;
			int _phase;
			List<Monster.Shot_RootSub> _listRoot = new List<Monster.Shot_RootSub>();

			/// <summary>
			/// Attaches itself to the fiber manager and builds the path before it registers the
			/// main and draw slots.
			/// </summary>
			public Shot_RootLaser(Monster monster, Monster.SHOT_ROOTLASER arg)
			{
    			MonsterManager.Instance.FiberManager.Attach(this);
    			mMonster = monster;
				rootlaser_init(arg);
				Next(0, rootlaser_main);
				Next(1, rootlaser_draw);
			}
            protected override void settle()
			{
				rootlaser_term();
			}

			/// <summary>
			/// Walks from the shot position and appends alternating horizontal and vertical
			/// segments until x leaves the clip field's left or right edge. altI flips before it is
			/// tested, so the first segment is always horizontal. Only horizontal segments change
			/// x, so they are what ends the walk. The method returns true in every case.
			/// </summary>
			bool S_SetRoot()
			{
				int altI = 0;
				int dir;
				float len;
				float plyPosY = mMonster._ply_y;

				Vector3 pos = _shot.pos;
				BattleField.ClipMoveField cmf = BattleField.GetBattleField.GetClipField();
				while( pos.x >= cmf.ClipLeft
				&&     pos.x <= cmf.ClipRight )
				{
					// Even steps (altI == 0) place vertical segments and odd steps place
					// horizontal ones.
					altI = (altI+1)%2;
					if( altI == 0 )
					{
						// Length in tiles is _min plus Randf of the range widened by one. The
						// cursor then moves by length times _size.
						len = _min.y + mMonster.Randf((_max.y - _min.y) + 1.0f);
						// Vertical segments head toward the player's y: down when the cursor is
						// above it, otherwise direction 16384.
						dir = pos.y < plyPosY ? ROOTLASERDIR_DOWN : 16384;
						// A non-zero _rtMov overrides only the first vertical segment (2 means
						// down, anything else means 16384) and is then cleared.
						if( _rtMov != 0 )
						{
							dir = _rtMov == 2 ? ROOTLASERDIR_DOWN : 16384;
							_rtMov = 0;
						}
						mMonster.BtlEnmShot_RootSub_Entry(_root, _listRoot, dir, pos, new Vector2(1.0f, len));
						// The cursor moves to the far end of the segment, so the next segment
						// starts where this one ends.
						pos.y += dir == ROOTLASERDIR_DOWN ? len * _size : len * -_size;
					}
					else
					{
						// Horizontal segment length uses the x range of _min and _max.
						len = _min.x + mMonster.Randf((_max.x - _min.x) + 1.0f);
						// Directions use 65536 units per turn, so 32768 is 180 degrees. Horizontal
						// segments run toward +x when the monster faces R and toward -x otherwise.
						dir = mMonster.Orient == ORIENT.R ? 32768 : 0;
						mMonster.BtlEnmShot_RootSub_Entry(_root, _listRoot, dir, pos, new Vector2(len, 1.0f));
						// Direction 32768 moves the cursor toward +x, matching the facing chosen
						// above.
						pos.x += dir == 32768 ? len * _size : len * -_size;
					}
				}
				return true;
			}

			/// <summary>
			/// Sets the sequence numbers on the copies held in _shot and _root, then clears the
			/// segment list before the path is built into it.
			/// </summary>
			private void rootlaser_init(Monster.SHOT_ROOTLASER arg)
			{
				_shot      = arg.shot;
				_shot.seq  = arg.shot_seq;
				_root      = arg.root;
				_root.seq  = arg.root_seq;
				_joint     = arg.joint;
				_size = arg.size;
				_min       = arg.min;
				_max       = arg.max;
				_speed     = arg.speed;
				_wait      = (int)arg.wait;
				_lsrWait = (int)arg.lsrWait;
				_rtMov = arg.rtMov;
				_se1 = arg.sndIdx1;
				_se2 = arg.sndIdx2;
				_listRoot.Clear();

				// An rtStart of -1 means no start animation, and then _rtStart stays null for draw
				// and main.
				if( arg.rtStart != -1 )
				{
					mMonster.BtlAnm_Entry(ref _rtStart, arg.root.dat);
					mMonster.BtlAnm_SetAnm(_rtStart, arg.rtStart);
				}
				// The path is built immediately, so the segments appear during the _wait
				// countdown, before any laser runs.
				S_SetRoot();

				// _wait starts the countdown to the first laser sweep.
				_cnt = _wait;
			}
            /// <summary>
            /// Phase 0 waits, fires the sounds and starts the first sweep. Phase 1 just waits until
            /// _listRoot is empty. The start animation is advanced in both phases and released when
            /// it finishes.
            /// </summary>
            private void rootlaser_main()
			{
				if( mMonster.BtlEnm_IsEffOff() )
				{
					Kill();
					return;
				}
				switch( _phase )
				{
				case 0:

					// Cancels the pattern if the owning monster is dead, accepting fever, caught
					// or has flag 16384 set. These checks apply only before the laser starts.
					if( mMonster.BtlObj_GetFlag(mMonster.BattleMonster, BTLOBJ_FLG_DEAD)
					||  mMonster.BtlObj_GetFlag(mMonster.BattleMonster, BTLOBJ_FLG_ACCEPTFEVER)
					||  mMonster.BtlObj_GetFlag(mMonster.BattleMonster, 16384u)
					||  mMonster.BtlObj_GetFlag(mMonster.BattleMonster, BTLOBJ_FLG_CATCH) )
					{
						Kill();
						return;
					}

					_cnt -= mMonster.GetDeltaTime;
					if( _cnt < 0.0f )
					{
						// Each sound is skipped when its index is -1 or when it is already
						// playing, so stacked lasers do not restart it.
						if( !mMonster.SndMgr_IsPlaying((SoundManager.eSELabel)_se1) && _se1 != -1 )
						{
							mMonster.BtlSnd_PlaySE_Disp(_se1, _shot.pos.x);
						}
						if( !mMonster.SndMgr_IsPlaying((SoundManager.eSELabel)_se2) && _se2 != -1 )
						{
							mMonster.BtlSnd_PlaySE_Disp(_se2, _shot.pos.x);
						}
						// An empty path (for example, a shot that starts outside the clip field)
						// ends the pattern without a sweep.
						if( _listRoot.Count == 0 )
						{
							Kill();
							return;
						}
						// Starts the sweep on segment 0. The maximum size passed on is the larger
						// of _max.x and _max.y.
						mMonster.BtlEnmShot_LaserSub_Entry(_shot, _listRoot, 0, _joint, _size, ( _max.x > _max.y ? _max.x : _max.y), _speed, _lsrWait);
						_phase++;
					}
					break;

				// From here on, the sweep instances run the laser, and this fiber only tracks the
				// shared list.
				case 1:

					if( _listRoot.Count == 0 )
					{
						Kill();
						return;
					}
					break;
				}
				// The start animation runs once. After it ends it is released and _rtStart becomes
				// null, which stops its drawing.
				if( _rtStart != null )
				{
					mMonster.BtlAnm_Main(_rtStart);
					if( mMonster.BtlAnm_IsEnd(_rtStart) )
					{
						mMonster.BtlAnm_Leave(ref _rtStart);
					}
				}
			}
            /// <summary>
            /// Places the start animation at the origin of the first segment, read back from the
            /// list, so it needs at least one segment.
            /// </summary>
            private void rootlaser_draw()
			{
				if( _rtStart != null )
				{
					if( _listRoot.Count == 0 )
					{
						return;
					}
					int dir = 0;
					Vector2 len = Vector2.zero;
					Vector3 pos = Vector3.zero;
					mMonster.BtlEnmShot_RootSub_GetRootPrm(_listRoot, 0, ref dir, ref pos, ref len);
					mMonster.BtlAnm_SetPos(_rtStart, pos);
					mMonster.BtlAnm_Draw(_rtStart);
				}
			}
            /// <summary>
            /// Releases the start animation and ends every segment still in the shared list.
            /// </summary>
            private void rootlaser_term()
			{
				mMonster.BtlAnm_Leave(ref _rtStart);
				mMonster.BtlEnmShot_RootSub_TermAll(_listRoot);
			}
		}
		/// <summary>
		/// One static segment of the root path. Its public fields are read back through the shared
		/// list to drive the sweep, and it ends once _isAlive is cleared.
		/// </summary>
		protected class Shot_RootSub : Fiber
		{
            Monster mMonster;

            AnimSprite _anm;
			public int _dir;
			public Vector3 _pos;
			public Vector2 _size;
			/// <summary>
			/// Cleared from outside to retire the segment. rootsub_main then kills it on the next
			/// tick.
			/// </summary>
			public bool _isAlive;

			/// <summary>
			/// Attaches to the fiber manager, and init appends this instance to the caller's list.
			/// </summary>
			public Shot_RootSub(Monster monster, Monster.SHOT_ROOTSUB arg)
			{
    			MonsterManager.Instance.FiberManager.Attach(this);
    			mMonster = monster;
				rootsub_init(arg);
				Next(0, rootsub_main);
				Next(1, rootsub_draw);
			}
            protected override void settle()
			{
				rootsub_term();
			}
			private void rootsub_init(Monster.SHOT_ROOTSUB arg)
			{
				_dir = arg.dir;
				_pos = arg.pos;
				_size        = arg.size;
				_isAlive = true;

				// Adds itself to the shared list in creation order, which is the order the sweep
				// uses when it looks segments up by index.
				arg.list.Add(this);

				if( arg.root.dat != null )
				{
					mMonster.BtlAnm_Entry(ref _anm, arg.root.dat);
					mMonster.BtlAnm_SetAnm(_anm, arg.root.seq);
				}
				mMonster.BtlEnmShot_PlaySESetPan(arg.root);
			}
            /// <summary>
            /// Ends when effects are off or the segment has been retired. Its animation is released
            /// once it finishes, which also stops its drawing.
            /// </summary>
            private void rootsub_main()
			{
				if( mMonster.BtlEnm_IsEffOff()
				||  !_isAlive )
				{
					Kill();
					return;
				}
				if( _anm != null )
				{
					mMonster.BtlAnm_Main(_anm);
					if( mMonster.BtlAnm_IsEnd(_anm) )
					{
						mMonster.BtlAnm_Leave(ref _anm);
					}
				}
			}
            private void rootsub_draw()
			{
				if( _anm != null )
				{
					Vector2 size;
					// Vertical directions swap the size axes because the sprite is rotated by a
					// quarter turn. The length axis is padded by 0.1.
					if( _dir == 16384 || _dir == ROOTLASERDIR_DOWN )
					{
						size.x = _size.y;
						size.y = _size.x + 0.1f;
					}
					else
					{
						size.x = _size.x + 0.1f;
						size.y = _size.y;
					}
					// Converts the 65536-per-turn direction to degrees: 16384 becomes 90 and 32768
					// becomes 180.
					mMonster.BtlAnm_SetAfn(_anm, 360.0f*_dir/65536.0f, size);
					mMonster.BtlAnm_SetPos(_anm, _pos, 50.1f);
					mMonster.BtlAnm_Draw(_anm);
				}
			}
            private void rootsub_term()
			{
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}
		/// <summary>
		/// Sweeps one root segment and hands off to the next. Phase 0 grows the beam from the
		/// segment start to its full length. Phase 1 moves the anchor to the far end, reverses
		/// direction and shrinks the tail into that end. Phase 2 waits _arg_lsrWait and then starts
		/// the next segment.
		/// </summary>
		protected class Shot_LaserSub : Fiber
		{
            Monster mMonster;

            AnimSprite _anm;
			AnimSprite _anmSub;
			Monster.BTLENMSHOT _laser;
			int _dir;
			Vector3 _pos;
			Vector2 _size;
			Vector2 _rootsize;
			float _arg_speed;
			int _arg_size;
			float _arg_maxSize;
			int _arg_joint;
			int _arg_lsrWait;
			float _cnt;
			int _phase;
			/// <summary>
			/// Index of the following segment, or -1 when this is the last one.
			/// </summary>
			int _next;
			List<Monster.Shot_RootSub> _list;
			BattleObject.AttackParam _atk;
			
			public Shot_LaserSub(Monster monster, Monster.SHOT_LASERSUB arg)
			{
    			MonsterManager.Instance.FiberManager.Attach(this);
    			mMonster = monster;

				lasersub_init(arg);
				Next(0, lasersub_main);
				Next(1, lasersub_draw);
			}
            protected override void settle()
			{
				lasersub_term();
			}
			/// <summary>
			/// Creates the beam and joint animations with automatic animation turned off, so frames
			/// advance only through BtlAnm_Main in lasersub_main.
			/// </summary>
			private void lasersub_init(Monster.SHOT_LASERSUB arg)
			{
				_laser    = arg.laser;
				_list     = arg.list;
				_size.x = 1.0f;
				_size.y = 1.0f;

				_arg_joint  = arg.joint;
				_arg_size = arg.size;
				_arg_maxSize = arg.maxSize;
				_arg_speed = arg.speed;
				_arg_lsrWait = arg.lsrWait;
				mMonster.BtlAnm_Entry(ref _anm, arg.laser.dat);
				_anm.Sprite.AutoAnimation = false;
				mMonster.BtlAnm_SetAnm(_anm, arg.laser.seq, 0);
				mMonster.BtlAnm_Entry(ref _anmSub, arg.laser.dat);
				_anmSub.Sprite.AutoAnimation = false;
				mMonster.BtlAnm_SetAnm(_anmSub, _arg_joint, 0);
				// Index -1 means no segment to sweep, so the whole path is ended along with this
				// fiber.
				if( arg.index == -1 )
				{
					mMonster.BtlEnmShot_RootSub_TermAll(_list);
					Kill();
					return;
				}
				// Copies the segment's direction, start position and length, and keeps the index
				// it returns as the next segment.
				_next = mMonster.BtlEnmShot_RootSub_GetRootPrm(arg.list, arg.index, ref _dir, ref _pos, ref _rootsize);
				_atk = new BattleObject.AttackParam();
				_atk.AttackUp         = mMonster.BattleMonster.AttackUp;
				_atk.AttackDown       = mMonster.BattleMonster.AttackDown;
			}
            /// <summary>
            /// Growth and shrink use a fixed _arg_speed per tick, not delta time, while the phase 2
            /// wait uses delta time.
            /// </summary>
            private void lasersub_main()
			{
				if( mMonster.BtlMgr_GetFlag(BTLMGR_FLG_PAUSE) )
				{
					return;
				}
				if( mMonster.BtlEnm_IsEffOff() )
				{
					mMonster.BtlEnmShot_RootSub_TermAll(_list);
					Kill();
					return;
				}
				switch( _phase )
				{
				case 0:
					// The vertical directions change only size.y and the horizontal ones only
					// size.x. Sizes are counted in tiles and converted to world units with
					// _arg_size.
					if( _dir == 16384 || _dir == ROOTLASERDIR_DOWN )
					{
						_size.y += _arg_speed;
						if( _size.y >= _rootsize.y )
						{
							_size.y = _rootsize.y;
							if( _dir == 16384 )
							{
								_pos.y -= _rootsize.y * _arg_size;
							}
							else
							{
								_pos.y += _rootsize.y * _arg_size;
							}
							// Adding 32768 and masking to 16 bits reverses the direction: 16384
							// becomes 49152 and 32768 becomes 0. This makes the beam point back
							// from the far end toward the start.
							_dir += 32768;
							_dir &= 65535;
							_phase++;
						}
					}
					else
					{
						_size.x += _arg_speed;
						if( _size.x >= _rootsize.x )
						{
							_size.x = _rootsize.x;
							if( _dir == 0 )
							{
								_pos.x -= _rootsize.x * _arg_size;
							}
							else
							{
								_pos.x += _rootsize.x * _arg_size;
							}
							_dir += 32768;
							_dir &= 65535;
							_phase++;
						}
					}
					break;

				// Shrinks the reversed beam. At 1 or below it snaps to zero, so no stub is left
				// behind.
				case 1:
					if( _dir == 16384 || _dir == ROOTLASERDIR_DOWN )
					{
						_size.y -= _arg_speed;
						if( _size.y <= 1.0f)
						{
							_size = Vector2.zero;
							_phase++;
						}
					}
					else
					{
						_size.x -= _arg_speed;
						if( _size.x <= 1.0f )
						{
							_size = Vector2.zero;
							_phase++;
						}
					}
					break;
					
				// The next sweep starts only after the wait. The last segment ends the whole path
				// instead, which empties the list that Shot_RootLaser watches.
				case 2:

					_cnt += mMonster.GetDeltaTime;
					if( _cnt > _arg_lsrWait )
					{
						if( _next != -1 )
						{
							mMonster.BtlEnmShot_LaserSub_Entry(_laser, _list, _next, _arg_joint, _arg_size, _arg_maxSize, _arg_speed, _arg_lsrWait);
							mMonster.BtlEnmShot_PlaySESetPan(_laser);
						}
						else
						{
							mMonster.BtlEnmShot_RootSub_TermAll(_list);
						}
						_phase++;
					}
					break;

				case 3:

					Kill();
					return;
				}

				// The hit box uses half extents in world units, clamped to at least 1. For
				// example, _size.x = 3 with _arg_size = 16 gives a half width of 24. While the
				// size is zero, a 1 by 1 box stays at _pos.
				Vector3 attackSize = Vector3.zero;
				attackSize.x = (_size.x*_arg_size)/2;
				attackSize.y = (_size.y*_arg_size)/2;
				attackSize.z = _pos.z;

				// Clamps each half extent to at least 1, so the hit box never collapses even when
				// the beam has no length.
				if( attackSize.x < 1 )
				{
					attackSize.x = 1;
				}
				if( attackSize.y < 1 )
				{
					attackSize.y = 1;
				}
				_atk.ReSizeAttack = attackSize;

				// Centres the hit box on the beam's midpoint. Direction 0 extends toward -x, 32768
				// toward +x, 16384 toward -y and 49152 toward +y.
				Vector3 posHit = _pos;
				switch( _dir )
				{
				case 0:
					posHit.x -= (_size.x*_arg_size)/2;
					break;
				case 32768:
					posHit.x += (_size.x*_arg_size)/2;
					break;
				case 16384:
					posHit.y -= (_size.y*_arg_size)/2;
					break;
				case 49152:
					posHit.y += (_size.y*_arg_size)/2;
					break;
				}
				mMonster.BtlDmg_LocateID((DamageParam.eDamageID)_laser.dmgID, _atk, posHit);
				mMonster.BtlAnm_Main(_anm);
				mMonster.BtlAnm_Main(_anmSub);
			}
            /// <summary>
            /// Same axis swap as the segments but without the padding. The joint sprite is drawn
            /// unscaled at the anchor.
            /// </summary>
            private void lasersub_draw()
			{
				Vector2 size;
				if( _dir == 16384 || _dir == ROOTLASERDIR_DOWN )
				{
					size.x = _size.y;
					size.y = _size.x;
				}
				else
				{
					size.x = _size.x;
					size.y = _size.y;
				}
				mMonster.BtlAnm_SetAfn(_anm, 360.0f*_dir/65536.0f, size);
				mMonster.BtlAnm_SetPos(_anm, _pos, 50.0f);
				mMonster.BtlAnm_Draw(_anm);

				mMonster.BtlAnm_SetPos(_anmSub, _pos);
				mMonster.BtlAnm_Draw(_anmSub);
			}
            private void lasersub_term()
			{
				mMonster.BtlAnm_Leave(ref _anm);
				mMonster.BtlAnm_Leave(ref _anmSub);
			}
		}

		/// <summary>
		/// Fires a slow shotgun volley on its first tick, then a rapid volley once _rel time has
		/// passed, and then ends. If _rel is not more than the first tick's delta, both volleys
		/// fire in the same tick.
		/// </summary>
		protected class Shot_RapidSlow : Fiber
		{
            Monster mMonster;

            Monster.BTLENMSHOT _shotR;
			float _spdR;					// 速射弾: 速度	// runnning speed
			float _angleR;					// 速射弾: 角度	// angle
			float _spreadR;					// 速射弾: 拡散角度	// spread angle
			int _numR;						// 速射弾: 発射弾数	// number of shot
			Monster.BTLENMSHOT _shotS;
			float _spdS;					// 遅射弾: 速度	// slow shot
			float _angleS;					// 遅射弾: 角度	// angle
			float _spreadS;					// 遅射弾: 拡散角度	// spread angle
			int _numS;						// 遅射弾: 発射弾数	// number of shot
			int _rel;						// 遅射弾: 発射までの時間// time until shot
			float _cnt;
			
			public Shot_RapidSlow(Monster monster, Monster.SHOT_RAPIDSLOW arg)
			{
    			MonsterManager.Instance.FiberManager.Attach(this);
    			mMonster = monster;
				rapidslow_init(arg);
				Next(0, rapidslow_main);
				Next(1, rapidslow_draw);
			}
            protected override void settle()
			{
				rapidslow_term();
			}
			private void rapidslow_init(Monster.SHOT_RAPIDSLOW arg)
			{
				_shotR   = arg.shotR;
				_spdR    = arg.spdR;
				_angleR  = arg.angleR;
				_spreadR = arg.spreadR;
				_numR    = arg.numR;
				_shotS   = arg.shotS;
				_spdS    = arg.spdS;
				_angleS  = arg.angleS;
				_spreadS = arg.spreadS;
				_numS    = arg.numS;
				_rel     = arg.rel;
			}
            private void rapidslow_main()
			{
				if( mMonster.BtlObj_GetFlag(mMonster.BattleMonster, BTLOBJ_FLG_DEAD)
				||  mMonster.BtlObj_GetFlag(mMonster.BattleMonster, BTLOBJ_FLG_ACCEPTFEVER) )
				{
					Kill();
					return;
				}
				if( mMonster.BtlEnm_IsEffOff() )
				{
					Kill();
					return;
				}
				// _cnt is exactly zero only before the first delta is added, so the slow volley
				// fires once.
				if( _cnt == 0.0f )
				{
					mMonster.BtlEnmShot_ShotGun_Entry(_shotS, _angleS, _spdS, _spreadS, _numS);
				}
				_cnt += mMonster.GetDeltaTime;
				// The rapid volley fires once, on the first tick where accumulated time reaches
				// _rel, and the fiber ends right after.
				if( _cnt >= _rel )
				{
					mMonster.BtlEnmShot_ShotGun_Entry(_shotR, _angleR, _spdR, _spreadR, _numR);
					Kill();
					return;
				}
			}
            private void rapidslow_draw() { }
            private void rapidslow_term() { }
		}
		
		public struct BTLOBJ	// 敵と敵の間のオブジェクト
		{
			public Vector3 pos;
			public int dir;
			public float gv;
			public float gva;
			public float mx;
			public float my;
			public float ma;
			public float fric;
			public float bound;
			public float thick;
			public float height;
		}
		public struct BTLPOS
		{
			public Vector3 pos;
			public int value0;
			public int value1;
		}
		
		
		/// <summary>
		/// A single bullet whose heading turns by _curve and whose speed changes by _acl every
		/// tick, tracing a spiral.
		/// </summary>
		protected class Shot_Spiral : Fiber
		{
            Monster mMonster;

            AnimSprite _anm;
			Monster.BTLENMSHOT _shot;
			float _angle;
			float _curve;
			float _spd;
			float _acl;
			float _flat;
			Vector2 _ad;

			public Shot_Spiral(Monster monster, Monster.SHOT_SPIRAL arg)
			{
    			MonsterManager.Instance.FiberManager.Attach(this);
    			mMonster = monster;
				spiral_init(arg);
				Next(0, spiral_main);
				Next(1, spiral_draw);
			}
            protected override void settle()
			{
				spiral_term();
			}
			private void spiral_init(Monster.SHOT_SPIRAL arg)
			{
				_shot  = arg.shot;
				_angle = arg.angle;
				_curve = arg.curve;
				_flat  = arg.flat;
				_spd   = arg.spd;
				_acl   = arg.acl;

				float rad = mMonster.BtlMath_DegToRad(_angle);
				_ad.x = Mathf.Cos(rad) * _spd;
				_ad.y = Mathf.Sin(rad) * _spd;

				mMonster.BtlAnm_Entry(ref _anm, arg.shot.dat);
				mMonster.BtlAnm_SetAnm(_anm, arg.shot.seq);
				mMonster.BtlEnmShot_EffProc(_shot, _shot.enm.Orient == ORIENT.R, 0);
				mMonster.BtlEnmShot_PlaySESetPan(_shot);
			}
            /// <summary>
            /// Each tick moves by the velocity computed on the previous tick, then turns,
            /// accelerates and recomputes it. The velocity from init is therefore the one used on
            /// the first move.
            /// </summary>
            private void spiral_main()
			{
				if( mMonster.BtlEnmShot_IsEnd(ref _shot, _anm) )
				{
					Kill();
					return;
				}
				mMonster.BtlEnmShot_EffProc(_shot, false, 1);
				// Only the y step is scaled by _flat. The stored velocity itself is not flattened.
				_shot.pos.x += _ad.x;
				_shot.pos.y += _ad.y * _flat;
				// Angle and speed change per tick, not per unit of delta time.
				_angle += _curve;
				_spd += _acl;
				float rad = mMonster.BtlMath_DegToRad(_angle);
				_ad.x = Mathf.Cos(rad) * _spd;
				_ad.y = Mathf.Sin(rad) * _spd;
				// The hit test uses y minus z, which places the damage area where the bullet
				// appears on screen.
				_shot.hit = mMonster.BtlDmg_DisplayID((DamageParam.eDamageID)_shot.dmgID, new Vector2(_shot.pos.x, _shot.pos.y -_shot.pos.z));
				mMonster.BtlAnm_Main(_anm);
			}
            private void spiral_draw()
			{
				mMonster.BtlAnm_SetPos(_anm, _shot.pos);
				mMonster.BtlAnm_Draw(_anm);
			}
            private void spiral_term()
			{
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}
		
		/// <summary>
		/// Eases a parent shot toward _pos for _time, waits _wait, and then bursts into _num child
		/// shots before ending.
		/// </summary>
		protected class Shot_Split : Fiber
		{
            Monster mMonster;

            AnimSprite _anm;
			Monster.BTLENMSHOT _shotP;
			Monster.BTLENMSHOT _shotC;
			Vector3 _pos;
			float _time;
			float _wait;
			int _num;
			float _adh;
			float _adv;
			float _dec;
			float _flat;

			public Shot_Split(Monster monster, Monster.SHOT_SPLIT arg)
			{
    			MonsterManager.Instance.FiberManager.Attach(this);
    			mMonster = monster;
				split_init(arg);
				Next(0, split_main);
				Next(1, split_draw);
			}
            protected override void settle()
			{
				split_term();
			}
			private void split_init(Monster.SHOT_SPLIT arg)
			{
				_shotP = arg.shotP;
				_shotC = arg.shotC;
				_pos = arg.pos;
				_time = arg.time;
				_wait = arg.wait;
				_num = arg.num;
				_adh = arg.adh;
				_adv = arg.adv;
				_dec = arg.dec;
				_flat  = arg.flat;
				if( arg.shotP.dat != null )
				{
					mMonster.BtlAnm_Entry(ref _anm, arg.shotP.dat);
					mMonster.BtlAnm_SetAnm(_anm, arg.shotP.seq);
				}
			}
            private void split_main()
			{
				if( mMonster.BtlEnmShot_IsEnd(ref _shotP, _anm) )
				{
					Kill();
					return;
				}
				// Each axis is eased separately toward the target using the remaining _time.
				mMonster.SMOOTH_cnt2(ref _shotP.pos.x, _pos.x, _time);
				mMonster.SMOOTH_cnt2(ref _shotP.pos.y, _pos.y, _time);
				mMonster.SMOOTH_cnt2(ref _shotP.pos.z, _pos.z, _time);
				// The wait countdown starts only after _time has gone negative, so the total delay
				// is about _time plus _wait.
				_time -= mMonster.GetDeltaTime;
				if( _time < 0.0f )
				{
					_wait -= mMonster.GetDeltaTime;
					if( _wait < 0.0f )
					{
						Vector3 ad;
						float rad;
						// Children leave at evenly spaced angles starting at 0. For example, _num
						// = 6 gives 0, 60, 120, 180, 240 and 300 degrees. All of them start at the
						// parent's current position.
						float div = 360.0f/_num;
						for( int i=0; i<_num; i++ )
						{
							rad = mMonster.BtlMath_DegToRad(div * i);
							_shotC.pos = _shotP.pos;
							ad.x = Mathf.Cos(rad) * _adh;
							ad.y = Mathf.Sin(rad) * _adh * _flat;
							// Every child gets the same z speed of -_adv. The horizontal ring is
							// squashed in y by _flat.
							ad.z = -_adv;
							mMonster.BtlEnmShot_SplitChild_Entry(_shotC, ad, _dec);
						}
						Kill();
						return;
					}
				}
				if( _anm != null )
				{
					mMonster.BtlAnm_Main(_anm);
				}
			}
            private void split_draw()
			{
				if( _anm != null )
				{
					mMonster.BtlAnm_SetPos(_anm, _shotP.pos);
					mMonster.BtlAnm_Draw(_anm);
				}
			}
            private void split_term()
			{
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}
		/// <summary>
		/// A child shot that moves by its velocity each tick while every component slows toward
		/// zero by a fixed step.
		/// </summary>
		protected class Shot_SplitChild : Fiber
		{
            Monster mMonster;

            AnimSprite _anm;
			Monster.BTLENMSHOT _shot;
			Vector3 _spd;
			Vector3 _dec;

			public Shot_SplitChild(Monster monster, Monster.SHOT_SPLITCHILD arg)
			{
    			MonsterManager.Instance.FiberManager.Attach(this);
    			mMonster = monster;
				splitchild_init(arg);
				Next(0, splitchild_main);
				Next(1, splitchild_draw);
			}
            protected override void settle()
			{
				splitchild_term();
			}
			/// <summary>
			/// Subtracts dec only while the result keeps the same sign, so a component slows but
			/// never crosses zero. For example, spd 1.0 with dec 0.3 goes 0.7, 0.4, 0.1 and then
			/// stays at 0.1. A component that starts at zero has dec zero and does not change.
			/// </summary>
			private void S_DecSub(ref float spd, float dec)
			{
				if( spd > 0.0f )
				{
					if( spd-dec > 0.0f )
					{
						spd -= dec;
					}
				}
				else
				{
					if( spd-dec < 0.0f )
					{
						spd -= dec;
					}
				}
			}
			private void splitchild_init(Monster.SHOT_SPLITCHILD arg)
			{
				_shot = arg.shot;
				_spd = arg.spd;
				// Each step is the initial velocity times the factor, so dec has the same sign as
				// spd on every axis.
				_dec = arg.spd * arg.dec;
				mMonster.BtlAnm_Entry(ref _anm, arg.shot.dat);
				mMonster.BtlAnm_SetAnm(_anm, arg.shot.seq);
			}
            private void splitchild_main()
			{
				if( mMonster.BtlEnmShot_IsEnd(ref _shot, _anm) )
				{
					Kill();
					return;
				}
				_shot.pos += _spd;
				S_DecSub(ref _spd.x, _dec.x);
				S_DecSub(ref _spd.y, _dec.y);
				S_DecSub(ref _spd.z, _dec.z);
				// For positive z, only the hit position uses three quarters of the height. The
				// sprite is drawn at the true position.
				Vector3 pos = _shot.pos;
				if( pos.z > 0.0f )
				{
					pos.z /= 4.0f;
					pos.z *= 3.0f;
				}
				_shot.hit = mMonster.BtlDmg_LocateID((DamageParam.eDamageID)_shot.dmgID, pos);
				mMonster.BtlAnm_Main(_anm);
			}
            private void splitchild_draw()
			{
				mMonster.BtlAnm_SetPos(_anm, _shot.pos);
				mMonster.BtlAnm_Draw(_anm);
			}
            private void splitchild_term()
			{
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}

		/// <summary>
		/// A generator bullet that first drifts and decelerates to a stop, then fires rotating
		/// single shots until its tiny-shot end check is met.
		/// </summary>
		protected class Shot_Generator : Fiber
		{	
            Monster mMonster;

            AnimSprite _anm;
			Monster.BTLENMSHOTTINY _shotG;
			Monster.BTLENMSHOT _shotC;
			float _aglC;
			float _spnC;
			float _spdC;
			int _relC;
			float _cnt;
			int _phase;
			Vector2 _spd;
			Vector2 _dec;
			float _flat;

			public Shot_Generator(Monster monster, Monster.SHOT_GENERATOR arg)
			{
    			MonsterManager.Instance.FiberManager.Attach(this);
    			mMonster = monster;
				generator_init(arg);
				Next(0, generator_main);
				Next(1, generator_draw);
				// Keeps the monster's live generator count: it is incremented here and decremented
				// in settle.
				mMonster._BtlEnmShot_Generator_count++;
			}
            protected override void settle()
			{
				generator_term();
				mMonster._BtlEnmShot_Generator_count--;
			}
			private void generator_init(Monster.SHOT_GENERATOR arg)
			{
				mMonster.BtlEnmShotTiny_SetParam(ref _shotG, arg.shotG);
				_shotC = arg.shotC;
				_aglC = arg.aglC;
				_spnC = arg.spnC;
				_spdC = arg.spdC;
				_relC = arg.relC;
				_flat = arg.flat;
				// Speed and deceleration share the angle aglG, so each axis slows in proportion
				// and both reach zero at about the same tick.
				float angle = mMonster.BtlMath_DegToRad(arg.aglG);
				_spd.x = Mathf.Cos(angle)*arg.spdG;
				_spd.y = Mathf.Sin(angle)*arg.spdG;
				_dec.x = Mathf.Cos(angle)*arg.decG;
				_dec.y = Mathf.Sin(angle)*arg.decG;
				_shotG.cnt = arg.cnt;
				mMonster.BtlAnm_Entry(ref _anm, arg.shotG.dat);
				_anm.Sprite.AutoAnimation = false;
				mMonster.BtlAnm_SetAnm(_anm, arg.shotG.seq);
				mMonster.BtlEnmShotTiny_EffProc(_shotG, _spd.x > 0, 0);
				mMonster.BtlEnmShot_PlaySESetPan(arg.shotG);
			}
            /// <summary>
            /// Moves by the current speed, then reduces its magnitude by the magnitude of dec. The
            /// result is clamped at zero so it never reverses, and a speed of exactly zero is left
            /// alone.
            /// </summary>
            private void S_CalcSpeedSub(ref float pos, ref float spd, float dec)
			{
				pos += spd;
				if( spd > 0.0f )
				{
					if( dec < 0.0f )
					{
						spd = spd + dec;
					}
					else
					{
						spd = spd - dec;
					}
					if( spd < 0.0f )
					{
						spd = 0.0f;
					}
				}
				else if( spd < 0.0f )
				{
					if( dec < 0.0f )
					{
						spd = spd - dec;
					}
					else
					{
						spd = spd + dec;
					}
					if( spd > 0.0f )
					{
						spd = 0.0f;
					}
				}
			}
            private void generator_main()
			{
				if( mMonster.BtlMgr_GetFlag(BTLMGR_FLG_PAUSE) )
				{
					return;
				}
				if( mMonster.BtlEnmShotTiny_IsEnd(ref _shotG, _anm) )
				{
					Kill();
					return;
				}
				mMonster.BtlEnmShotTiny_EffProc(_shotG, false, 1);
				switch( _phase )
				{
				case 0:
					S_CalcSpeedSub(ref _shotG.pos.x, ref _spd.x, _dec.x);
					S_CalcSpeedSub(ref _shotG.pos.y, ref _spd.y, _dec.y);
					// Moves to firing only once both components have been clamped to exactly zero.
					if( _spd.x == 0.0f && _spd.y == 0.0f )
					{
						_phase++;
						// Setting _cnt to zero makes the first shot fire on the next tick, because
						// any positive delta makes it negative.
						_cnt = 0.0f;
					}
					break;

				case 1:

					_cnt -= mMonster.GetDeltaTime;
					if( _cnt < 0.0f )
					{
						// _cnt reloads to _relC, the interval between shots.
						_cnt = _relC;
						_shotC.pos = _shotG.pos;
						float angle = mMonster.BtlMath_DegToRad(_aglC);
						_spd.x = Mathf.Cos(angle)*_spdC;
						// _spd is reused as the velocity of the new shot, because the generator no
						// longer moves in this phase. Only y is flattened, and the firing angle
						// advances by _spnC after each shot.
						_spd.y = Mathf.Sin(angle)*_spdC * _flat;
						mMonster.BtlEnmShot_Single_Entry(_shotC, _spd, true);
						_aglC += _spnC;
					}
					break;
				}
				mMonster.BtlAnm_Main(_anm);
			}
            private void generator_draw()
			{
				mMonster.BtlAnm_SetPos(_anm, _shotG.pos);
				mMonster.BtlAnm_Draw(_anm);
			}
            private void generator_term()
			{
				mMonster.BtlAnm_Leave(ref _anm);
			}
		}
	}
}
