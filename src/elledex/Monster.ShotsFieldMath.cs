/*
 * Gives Monster subclasses one flat set of helpers for enemy bullet patterns, battle-field bounds,
 * geometry and battle-manager flags. Most bullet Entry methods pack their arguments into a SHOT_*
 * struct and construct the matching Shot_* object with this monster as owner. The Focus, Homing,
 * Generator and Burst variants first adjust the shot or split it into several entries. The field
 * helpers ask the BattleField singleton for the clip area or screen rectangle on every call
 * instead of caching it. Two pieces of per-monster state persist between calls: the blossom hit
 * count, which each blossom entry zeroes, and the manager sequence, which advances only when
 * BtlMgr_GetSeq is polled.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace elledex
{
	//--------------------------------------------------------------------------------
	//	@brief	敵撃シス_ｵﾌｾｯﾄﾘﾝｸﾞ模した汎用ベースｱｸｼｮﾝを提供しまっせ.
	//	※ライブラリはありませ。自前で実装するしかありませんねw
	//--------------------------------------------------------------------------------

	public abstract partial class Monster : Rigidbody
	{
		//BattleField.Common.c [ 第2段まで ]
		/**
		 * 弾を作成する 集中(左右に3発ずつ).
		 * @param	shot	弾スタック
		 * @param	deg		発射位置のずらし幅
		 * @param	flat	ずらし幅のＹ方向の割合
		 * @param	spd		初速
		 * @param	dec		減速
		 * @param	acl		加速
		 * @param	pos		集中する座標
		 */
		protected void BtlEnmShot_Focus_EntryBoss15Ex(Monster.BTLENMSHOT shot, float deg, float flat, float spd, float dec, float acl, Vector3 pos)
		{
			// DEG is the angle between neighbouring shots on one side. Starting half a step off
			// the facing axis places the six spawn points symmetrically about it; facing right,
			// they sit at ±11.25, ±33.75 and ±56.25 degrees.
			float DEG = 22.5f;
			float dir;
			int resetflg;
			// The spawn position is saved so that every offset starts from the same origin; it is
			// restored at the end of each iteration.
			Vector3 st = shot.pos;
			// bas is the facing axis in degrees: 0 when the owner faces right, 180 otherwise.
			int bas = (shot.enm.Orient == Rigidbody.ORIENT.R) ? (0) : (180);
			for (dir = bas + DEG / 2.0f, resetflg = 0; resetflg < 3; resetflg++)
			{
				// Moves the spawn point along dir by deg. The Y part is also scaled by flat, so
				// flat 0 lines the points up horizontally and flat 1 keeps them on a circle.
				shot.pos.x += Mathf.Cos(BtlMath_DegToRad(dir)) * deg;
				shot.pos.y += Mathf.Sin(BtlMath_DegToRad(dir)) * deg * flat;
				float rot;
				// These two loops wrap bas + 180 into the 0–360 range. With bas 0 it stays 180,
				// and with bas 180 it stays 360, because the second loop only subtracts while the
				// value is above 360.
				for (rot = bas + 180; rot < 0; rot += 360) { }
				for (; rot > 360; rot -= 360) { }
				// Mirrors the launch direction against the spawn angle. Facing right with dir
				// 11.25 gives rot 180 - 11.25 = 168.75; facing left with dir 191.25 gives 360 +
				// 180 - 191.25 = 348.75.
				rot += bas - dir;

				// shot is handed over while it still carries the offset position, so the offset
				// has to be applied before this call and reverted after it.
				BtlEnmShot_Focus_Entry(shot, rot, spd, dec, acl, pos);
				dir += DEG;
				shot.pos = st;
			}
			// The second fan mirrors the first on the other side of the axis, stepping dir
			// downward, so the two loops together make six entries, three per side.
			for (dir = bas - DEG / 2.0f, resetflg = 0; resetflg < 3; resetflg++)
			{
				shot.pos.x += Mathf.Cos(BtlMath_DegToRad(dir)) * deg;
				shot.pos.y += Mathf.Sin(BtlMath_DegToRad(dir)) * deg * flat;
				float rot;
				for (rot = bas + 180; rot < 0; rot += 360) { }
				for (; rot > 360; rot -= 360) { }
				rot += bas - dir;

				BtlEnmShot_Focus_Entry(shot, rot, spd, dec, acl, pos);
				dir -= DEG;
				shot.pos = st;
			}
			// The sound is triggered once for the whole volley, after all six entries, with shot's
			// position already back at st.
			BtlEnmShot_PlaySESetPan(shot);
		}

		/**
		 * 弾を作成する 予告用.
		 * @param	shotc	予告子スタック
		 * @param	shotb	予告親スタック
		 * @param	ad	X座標(*0.0fで画面外)、Y座標
		 */
		protected void BtlEnmShot_Charge_Entry(Monster.BTLENMSHOT shotc, Monster.BTLENMSHOT shotb, Vector3 ad)
		{
			// The struct local is built field by field, and C# only lets it be passed once every
			// field is assigned, so any field added to SHOT_CHARGE must also be set here; the same
			// holds for every SHOT_* local in this file.
			Monster.SHOT_CHARGE arg;
			arg.shotC = shotc;
			arg.shotB = shotb;
			arg.ad = ad;
			// The new Shot_Charge receives this monster as owner; the reference is not stored
			// here.
			new Shot_Charge(this, arg);
		}

		/**
		 * ヒットカウントを返す 
		 */
		protected int BtlEnmShot_Blossom_IsHit()
		{
			// This counter is reset to 0 by each BtlEnmShot_Blossom_Entry; nothing in this file
			// increments it.
			return _BtlEnmShot_Blossom_hit;
		}

		/** 
		 * 弾を作成する 開花.
		 * @param	shot	弾スタック
		 * @param	angle	X方向移動の割合
		 * @param	spd		初速
		 * @param	dec		減速(初速-減速後-＞停止後(3フレーム後)初速は飛んでいった)
		 * @param	curve	バタフライ度合い 90°~-90°
		 */
		protected void BtlEnmShot_Blossom_Entry(Monster.BTLENMSHOT shot, float angle, float spd, float dec, float curve)
		{
			Monster.SHOT_BLOSSOM arg;
			arg.shot = shot;
			arg.angle = angle;
			arg.spd = spd;
			arg.dec = dec;
			arg.curve = curve;
			new Shot_Blossom(this, arg);
			// Zeroed after the Shot_Blossom is constructed, so this call leaves the count at 0 and
			// IsHit reports only hits counted afterwards. All blossoms of one monster share this
			// single counter.
			_BtlEnmShot_Blossom_hit = 0;
		}

		/* 処理系 */
		/**
		 * 弾を作成する 残像.
		 * @param	shot	弾スタック
		 * @param	alpha	α値
		 * @param	dec		α値*の減速
		 */
		protected void BtlEnmShot_Blur_Entry(Monster.BTLENMSHOT shot, float alpha, float dec)
		{
			Monster.SHOT_BLUR arg;
			arg.shot = shot;
			arg.alpha = alpha;
			arg.dec = dec;
			new Shot_Blur(this, arg);
		}

		/**
		 * 弾を作成する 誘導.
		 * @param	shot	弾スタック
		 * @param	angle	発射方向
		 * @param	startSpd	発射速度
		 * @param	spd		加速後速度
		 * @param	turnspd	誘導速度
		 * @param	cnt		待機フレーム
		 */
		protected void BtlEnmShot_Homing_Entry(Monster.BTLENMSHOT shot, float angle, float startSpd, float spd, int turnspd, int cnt)
		{
			// The end flags are changed on the local shot (flag 1 cleared, BTLENMSHOT_ENDFLG_CNT
			// and 4 set) before shot is stored in arg, so Shot_Homing starts with them applied;
			// moving these lines below the arg assignment would hand it the unchanged flags.
			BtlEnmShot_ResEndFlg(ref shot, 1);
			BtlEnmShot_SetEndFlg(ref shot, BTLENMSHOT_ENDFLG_CNT);
			BtlEnmShot_SetEndFlg(ref shot, 4);
			Monster.SHOT_HOMING arg;
			arg.shot = shot;
			arg.angle = angle;
			arg.startSpd = startSpd;
			arg.spd = spd;
			arg.turnspd = turnspd;
			arg.cnt = cnt;
			new Shot_Homing(this, arg);
		}

		/**
		 * 弾を作成する 風車.
		 * @param	shot	弾スタック
		 * @param	spd		弾速
		 * @param	agl		方向(spn回転で弾を打つ方向 90°,45°etc..)
		 * @param	spn		回転数(90°,-180°etc..)
		 * @param	way		同時発射数
		 * @param	rel		発射間隔
		 * @param	num		弾数
		 * @param	flat	逆回転にする
		 */
		protected void BtlEnmShot_WindMill_Entry(Monster.BTLENMSHOT shot, float spd, float agl, float spn, int way, int rel, int num, float flat)
		{
			Monster.SHOT_WINDMILL arg;
			arg.shot = shot;
			arg.spd = spd;
			arg.agl = agl;
			arg.spn = spn;
			arg.way = way;
			arg.rel = rel;
			arg.num = num;
			arg.flat = flat;
			new Shot_WindMill(this, arg);
		}

		/**
		 * 弾を作成する 発生.
		 * @param	shotG	生成菅
		 * @param	aglG	生成菅が進む角度
		 * @param	spdG	生成菅の速度
		 * @param	decG	生成菅の減速
		 * @param	shotC	子菅
		 * @param	aglC	子菅の初期角度
		 * @param	spnC	子菅の進む角度
		 * @param	spdC	子菅の速度
		 * @param	relC	子菅の発射間隔
		 * @param	cnt		子菅を発射する回数判定
		 * @param	flat	子菅を互い違いにする度合い(-90°～90°)
		 */
		protected bool BtlEnmShot_Generator_IsBusy()
		{
			// True only while _BtlEnmShot_Generator_count is positive, so zero and negative counts
			// both read as idle; the count is not changed in this file.
			return _BtlEnmShot_Generator_count > 0;
		}
		/// <summary>
		/// This is the entry for the generator whose parameters are listed in the doc comment above
		/// BtlEnmShot_Generator_IsBusy.
		/// </summary>
		protected void BtlEnmShot_Generator_Entry(Monster.BTLENMSHOT shotG, float aglG, float spdG, float decG, Monster.BTLENMSHOT shotC, float aglC, float spnC, float spdC, int relC, int cnt, float flat)
		{
			// As with homing, the count end flag is set on shotG before it is copied into arg;
			// shotC is passed on unchanged.
			BtlEnmShot_SetEndFlg(ref shotG, BTLENMSHOT_ENDFLG_CNT);
			Monster.SHOT_GENERATOR arg;
			arg.shotG = shotG;
			arg.aglG = aglG;
			arg.spdG = spdG;
			arg.decG = decG;
			arg.shotC = shotC;
			arg.aglC = aglC;
			arg.spnC = spnC;
			arg.spdC = spdC;
			arg.relC = relC;
			arg.cnt = cnt;
			arg.flat = flat;
			new Shot_Generator(this, arg);
		}

		/**
		 * 弾を作成する ルートレーザー.
		 * @param	arg		引数構造体
		 */
		protected void BtlEnmShot_RootLaser_EntryEx(Monster.SHOT_ROOTLASER arg)
		{
			// Unlike most entries here, the caller builds the SHOT_ROOTLASER, and this method
			// passes it through untouched.
			new Shot_RootLaser(this, arg);
		}

		/**
		 * ルートレーザーの座標チェッカーを破棄.
		 * @param	list	list<Shot_RootSub>
		 */
		protected void BtlEnmShot_RootSub_TermAll(List<Monster.Shot_RootSub> list)
		{
			// An empty list is left as it is; a null list throws on Count.
			if (list.Count > 0)
			{
				foreach (Monster.Shot_RootSub s in list)
				{
					// Each sub is marked dead before the list is cleared, so any other holder of a
					// reference sees _isAlive false rather than the object just vanishing from
					// this list.
					s._isAlive = false;
				}
				list.Clear();
			}
		}
		/**
		 * ルートレーザーの座標チェッカーの情報取得.
		 * @param	list	list<Shot_RootSub>
		 * @param	index	indexに位置する情報を呼ぶ（初期値を0, 戻り値と共に使うと共に更新されていきます）
		 * @param	dir		出力方向値
		 * @param	pos		出力中心座標値
		 * @param	size	出力矩形値
		 * @return	次に呼ぶべき値、-1で終了
		 */
		protected int BtlEnmShot_RootSub_GetRootPrm(List<Monster.Shot_RootSub> list, int index, ref int dir, ref Vector3 pos, ref Vector2 size)
		{
			// Returns -1 without touching the ref outputs when the list is null or index is past
			// the end, so a walk starting at 0 on an empty list ends at once with dir, pos and
			// size unchanged.
			if (list == null || list.Count <= index) { return -1; }
			dir = list[index]._dir;
			pos = list[index]._pos;
			size = list[index]._size;
			// The index is advanced before the bounds test, so the return value is the next index
			// to ask for, and -1 arrives together with the last element's data. With 3 items,
			// index 2 fills the outputs from item 2 and returns -1. Callers must use the outputs
			// before checking for -1 and must not pass -1 back in.
			index ++;//先に加算
			return (index < list.Count) ? index : -1;
		}
		/**
		 * ルートレーザーの座標チェッカーを生成.
		 * @param	root	ルートスタック
		 * @param	list	リスト
		 * @param	dir		方向
		 * @param	pos		原点
		 * @param	size	矩形
		 */
		protected void BtlEnmShot_RootSub_Entry(Monster.BTLENMSHOT root, List<Monster.Shot_RootSub> list, int dir, Vector3 pos, Vector2 size)
		{
			Monster.SHOT_ROOTSUB arg;
			arg.root = root;
			arg.list = list;
			arg.dir = dir;
			arg.pos = pos;
			arg.size = size;
			// The same List<Shot_RootSub> given here is the one read by GetRootPrm, passed to
			// BtlEnmShot_LaserSub_Entry and emptied by TermAll in this file.
			new Shot_RootSub(this, arg);
		}
		/**
		 * ルートレーザーのレーザー部分.
		 * @param	laser	レーザースタック
		 * @param	list	座標チェック指標
		 * @param	index	ルートが乗る座標
		 * @param	joint	繋げるか否か
		 * @param	size	サイズ
		 * @param	maxSize	最大長
		 * @param	speed	速度
		 * @param	lsrWait	停止しても放置し続ける時間
		 */
		protected void BtlEnmShot_LaserSub_Entry(Monster.BTLENMSHOT laser, List<Monster.Shot_RootSub> list, int index, int joint, int size, float maxSize, float speed, int lsrWait)
		{
			Monster.SHOT_LASERSUB arg;
			arg.laser = laser;
			arg.list = list;
			arg.index = index;
			arg.joint = joint;
			arg.size = size;
			arg.maxSize = maxSize;
			arg.speed = speed;
			arg.lsrWait = lsrWait;
			//引き数構造体
			new Shot_LaserSub(this, arg);
		}

		/**
		 * ﾗﾋﾟｯﾄﾞｽﾛｰ型弾幕(扇状に２種類の間隔で撃つ)
		 * @param	shotR	早い方の発射に使用する弾スタック
		 * @param	spdR	早い方の直線速度
		 * @param	angleR	早い方の弾を扇状に撃つときの角度
		 * @param	spreadR	早い方の弾を扇状に撃つときの間隔
		 * @param	numR	早い方の発射回数
		 * @param	shotS	遅い方の発射に使用する弾スタック
		 * @param	spdS	遅い方の直線速度
		 * @param	angleS	遅い方の弾を扇状に撃つときの角度
		 * @param	spreadS	遅い方の弾を扇状に撃つときの間隔
		 * @param	numS	遅い方の発射回数
		 * @param	rel		発射間隔
		 */
		protected void BtlEnmShot_RapidSlow_Entry(Monster.BTLENMSHOT shotR, float spdR, float angleR, float spreadR, int numR, Monster.BTLENMSHOT shotS, float spdS, float angleS, float spreadS, int numS, int rel)
		{
			Monster.SHOT_RAPIDSLOW arg;
			arg.shotR = shotR;
			arg.spdR = spdR;
			arg.angleR = angleR;
			arg.spreadR = spreadR;
			arg.numR = numR;
			arg.shotS = shotS;
			arg.spdS = spdS;
			arg.angleS = angleS;
			arg.spreadS = spreadS;
			arg.numS = numS;
			arg.rel = rel;
			// The fast (R) and slow (S) settings travel together in one SHOT_RAPIDSLOW and share
			// the single interval rel.
			new Shot_RapidSlow(this, arg);
		}

		/**
		 * らせん弾幕.
		 * @param	shot	弾スタック
		 * @param	angle	発射方向
		 * @param	spd		初速初速
		 * @param	acl		加速
		 * @param	curve	カーブ角度
		 * @param	flat	ラセン率
		 */
		protected void BtlEnmShot_Spiral_Entry(Monster.BTLENMSHOT shot, float angle, float spd, float acl, float curve, float flat)
		{
			Monster.SHOT_SPIRAL arg;
			arg.shot = shot;
			arg.angle = angle;
			arg.spd = spd;
			arg.acl = acl;
			arg.curve = curve;
			arg.flat = flat;
			new Shot_Spiral(this, arg);
		}

		/**
		 * 当たり判定が付いた弾を分裂させる.
		 * @param	arg		引数構造体
		 */
		protected void BtlEnmShot_Split_EntryEx(Monster.SHOT_SPLIT arg)
		{
			// Split arguments arrive prebuilt; BtlEnmShot_Burst_EntryEx calls this twice with one
			// reused struct.
			new Shot_Split(this, arg);
		}

		/**
		 * 分裂後の子の弾幕調整.
		 * @param	shot	スタック
		 * @param	spd		速度(X速度、Y速度)
		 * @param	dec		速度の減退
		 */
		protected void BtlEnmShot_SplitChild_Entry(Monster.BTLENMSHOT shot, Vector3 spd, float dec)
		{
			Monster.SHOT_SPLITCHILD arg;
			arg.shot = shot;
			arg.spd = spd;
			arg.dec = dec;
			new Shot_SplitChild(this, arg);
		}

		/* 参照系 */
		protected void BtlEnmShot_Burst_EntryEx(Monster.SHOT_BURST arg)
		{
			// The fields shared by both splits are copied from arg once. Only wait, num, adh, adv
			// and dec differ between the two calls: the 2-suffixed set is used first and the
			// 1-suffixed set second.
			Monster.SHOT_SPLIT split;
			split.shotP = arg.shotP;
			split.shotC = arg.shotC;
			split.time = arg.time;
			split.pos = arg.pos;
			split.flat = arg.flat;
			split.wait = arg.wait2;
			split.num = arg.num2;
			split.adh = arg.adh2;
			split.adv = arg.adv2;
			split.dec = arg.dec2;
			//break
			BtlEnmShot_Split_EntryEx(split);

			// The second split is entered with shotP.dat cleared, while shotC, time, pos and flat
			// stay the same as in the first.
			split.shotP.dat = null;
			split.wait = arg.wait1;
			split.num = arg.num1;
			split.adh = arg.adh1;
			split.adv = arg.adv1;
			split.dec = arg.dec1;
			//laser
			BtlEnmShot_Split_EntryEx(split);
		}

		//BattleField.Script.c

		/* Camera.c */
		/**
		 * カメラの位置を変更する.
		 * @param	aim	ｶﾒﾗｵﾌｾｯﾄ値 X,Y は変化量で指定 (Z は無視される）
		 */
		public void BtlFld_SetAim(Vector3 aim)
		{
			BattleCamera.GetBattleCamera.AimCamera(aim);
		}
		public void BtlFld_SetAim(Vector2 aim)
		{
			BattleCamera.GetBattleCamera.AimCamera(aim);
		}


		/* ClipMove.c */
		/**
		 * 指定の座標が移動限界外か判定する.
		 * @param	pos		座標
		 * @param	mx		半Ｘサイズ
		 * @param	my		半Ｙサイズ
		 * @return	判定(true:限界外, false:限界内)
		 */
		public bool BtlFld_IsOver(Vector3 pos, float mx, float my)
		{
			// The clip field is fetched from the BattleField singleton on each call, so the
			// current limits are always used.
			BattleField.ClipMoveField pObj = BattleField.GetBattleField.GetClipField();
			// The box of half-size mx by my counts as outside if any edge crosses a limit. ClipTop
			// depends on x and is read at the box centre, while the other three limits take no
			// argument. The comparisons are strict, so a box that exactly touches a limit counts
			// as inside.
			if ((((pos.y - my) < pObj.ClipTop(pos.x)) || ((pos.y + my) > pObj.ClipDown) || ((pos.x - mx) < pObj.ClipLeft) || ((pos.x + mx) > pObj.ClipRight)))
			{
				return true;
			}
			return false;
		}
		/**
		 * 指定の座標を移動限界内に収める(Ｙ座標のみ)
		 * @param	y	Ｙ座標
		 * @param	my	半Ｙサイズ
		 */
		public bool BtlFld_ClipY(ref float y, float my, float x)
		{
			BattleField.ClipMoveField pObj = BattleField.GetBattleField.GetClipField();
			bool rc = false;
			// The top limit is evaluated at the caller's x; BtlFld_ClipPos passes x after clamping
			// it.
			if (((y - my) < pObj.ClipTop(x)))
			{
				y = pObj.ClipTop(x) + my;
				rc = true;
			}
			// Both checks always run. If the box is taller than the range, the bottom clamp runs
			// last and wins: with top 0, bottom 10, my 6 and y 5, y first becomes 6, then 6 + 6 >
			// 10 sets it to 4, and true is returned.
			if (((y + my) > pObj.ClipDown))
			{
				y = pObj.ClipDown - my;
				rc = true;
			}
			return rc;
		}
		public float BtlFld_ClipY(Vector3 pos, float mx)
		{
			// pos is a copy, so only the returned Y reflects the clamp; the second argument is
			// used as the half Y size.
			BtlFld_ClipY(ref pos.y, mx, pos.x);
			return pos.y;
		}
		/**
		 * 指定の座標を移動限界内に収める(Ｘ座標のみ)
		 * 
		 * @param	x	Ｘ座標
		 * @param	mx	半Ｘサイズ
		 */
		public bool BtlFld_ClipX(ref float x, float mx)
		{
			BattleField.ClipMoveField pObj = BattleField.GetBattleField.GetClipField();
			bool rc = false;
			// Same pattern as BtlFld_ClipY, but with fixed left and right limits. When the box is
			// wider than the field, the right clamp runs last and decides x.
			if (((x - mx) < pObj.ClipLeft))
			{
				x = pObj.ClipLeft + mx;
				rc = true;
			}
			if (((x + mx) > pObj.ClipRight))
			{
				x = pObj.ClipRight - mx;
				rc = true;
			}
			return rc;
		}
		public float BtlFld_ClipX(Vector3 pos, float mx)
		{
			// pos is a copy, so the caller's vector is unchanged and only the clamped X is
			// returned.
			BtlFld_ClipX(ref pos.x, mx);
			return pos.x;
		}
		/**
		 * 指定の座標を移動限界内に収める(２軸)
		 * @param	x	Ｘ座標
		 * @param	y	Ｙ座標
		 * @param	mx	半Ｘサイズ
		 * @param	my	半Ｙサイズ
		 */
		public bool BtlFld_ClipPos(ref float x, ref float y, float mx, float my)
		{
			bool rc = false;
			// X is clamped first so that the Y clamp below reads the top limit at the corrected x.
			// Both calls run even when the first one clamps, and the result is true if either axis
			// moved.
			if (BtlFld_ClipX(ref x, mx))
			{
				rc = true;
			}
			if (BtlFld_ClipY(ref y, my, x))
			{
				rc = true;
			}
			return rc;
		}
		public Vector3 BtlFld_ClipPos(Vector3 pos, float mx, float my)
		{
			// Z passes through untouched; the returned vector is the clamped copy.
			BtlFld_ClipPos(ref pos.x, ref pos.y, mx, my);
			return pos;
		}
		/**
		 * 指定の座標を移動限界内に収める(Ｙ座標のみ)(Ｘ座標0固定)
		 * @param	y	Ｙ座標
		 * @param	my	半Ｙサイズ
		 */
		public bool BtlFld_ClipPosY(ref float y, float my)
		{
			BattleField.ClipMoveField pObj = BattleField.GetBattleField.GetClipField();
			bool rc = false;
			if (((y - my) < pObj.ClipTop(0.0f)))
			{
				y = pObj.ClipTop(0.0f);
				rc = true;
			}
			if (((y + my) > pObj.ClipDown))
			{
				y = pObj.ClipDown - my;
				rc = true;
			}
			return rc;
		}
		public float BtlFld_GetWidth()
		{
			// Width and height come from the battle field's screen rectangle, not the clip area;
			// the "2" variants return half of each.
			return BattleField.GetBattleField.GetScreenRect().width;
		}
		public float BtlFld_GetWidth2()
		{
			return BattleField.GetBattleField.GetScreenRect().width / 2.0f;
		}
		public float BtlFld_GetHeight()
		{
			return BattleField.GetBattleField.GetScreenRect().height;
		}
		public float BtlFld_GetHeight2()
		{
			return BattleField.GetBattleField.GetScreenRect().height / 2.0f;
		}
		public float BtlFld_GetDepth()
		{
			// Depth is the screen height; GetDepth2 likewise returns half the height.
			return BtlFld_GetHeight();
		}
		public float BtlFld_GetDepth2()
		{
			return BtlFld_GetHeight2();
		}
		public float BtlFld_GetBaseX()
		{
			BattleField.ClipMoveField pObj = BattleField.GetBattleField.GetClipField();
			// Midpoint of the horizontal clip range; for example, left -100 and right 300 give
			// 100.
			return (pObj.ClipLeft + (pObj.ClipRight - pObj.ClipLeft) / 2.0f);
		}
		public float BtlFld_GetBaseY(float x)
		{
			BattleField.ClipMoveField pObj = BattleField.GetBattleField.GetClipField();
			// Midpoint between the top limit at x and the bottom limit, so the result can change
			// with x wherever the top edge is not flat.
			return (pObj.ClipTop(x) + (pObj.ClipDown - pObj.ClipTop(x)) / 2.0f);
		}
		public bool BtlFld_PointIn(Vector3 pos)
		{
			BattleField.ClipMoveField pObj = BattleField.GetBattleField.GetClipField();
			// A point test with no size. A point lying exactly on a limit counts as inside,
			// because only strict comparisons reject it.
			if ((pos.x < pObj.ClipLeft) || (pos.x > pObj.ClipRight) || (pos.y < pObj.ClipTop(pos.x)) || (pos.y > pObj.ClipDown))
			{
				return false;
			}
			return true;
		}
		public bool BtlFld_ClipPosEx(ref float x, ref float y, float mx, float my)
		{
			// A plain alias of BtlFld_ClipPos with the same result.
			return BtlFld_ClipPos(ref x, ref y, mx, my);
		}
		/**
		 * 指定の座標を移動限界内に収める(Ｘ座標のみ)
		 * @param	x	Ｘ座標
		 * @param	mx	半Ｘサイズ
		 */
		public bool BtlFld_ClipPosX(ref float x, float mx)
		{
			BattleField.ClipMoveField pObj = BattleField.GetBattleField.GetClipField();
			bool rc = false;
			if (((x - mx) < pObj.ClipLeft))
			{
				x = pObj.ClipLeft;
				rc = true;
			}
			if (((x + mx) > pObj.ClipRight))
			{
				x = pObj.ClipRight;
				rc = true;
			}
			return rc;
		}
		//ベクトルを円から楕円にする。延長線上の値を返す。
		public Vector3 BtlFld_ReviseOvalVec(Vector3 v)
		{
			// The zero vector is returned unchanged; without this guard the ratio below would be
			// 0/0 and give NaN.
			if (v.x == 0.0f && v.y == 0.0f) { return v; }
			float x2 = v.x * v.x, y2 = v.y * v.y;
			// The factor makes the result's length sqrt(x² + y²/4) while keeping its direction. A
			// horizontal (3,0) gets factor 1, and a vertical (0,2) gets sqrt(1/4) = 0.5 and
			// becomes (0,1), so lengths along Y are halved.
			float length = Mathf.Sqrt((x2 + y2 / 4.0f) / (x2 + y2));
			return v * length;
		}


		/* ClipMove_Camera.c */
		/* 編集禁止!! */
		//移動限界と画面中央を一致させる暫定処置です
		public float BtlFld_GetStageSizeX()
		{
			// The stage size is the screen rectangle size, and the centre helpers below return the
			// clip-area midpoints from BtlFld_GetBaseX and BtlFld_GetBaseY.
			return BattleField.GetBattleField.GetScreenRect().width;
		}
		public float BtlFld_GetStageSizeY()
		{
			return BattleField.GetBattleField.GetScreenRect().height;
		}
		public float BtlFld_GetCenterX()
		{
			return BtlFld_GetBaseX();
		}
		public float BtlFld_GetCenterY(float x)
		{
			return BtlFld_GetBaseY(x);
		}

		//BattleField.Math.c
		public int MATH_CountPopulation(uint x)
		{
			int bit;
			// Shifting a uint right fills with zeros, so the loop ends once the last set bit has
			// been shifted out. For example, 0b1011 takes 4 iterations and returns 3, and 0
			// returns 0 without looping.
			for (bit = 0; x != 0; x >>= 1)
			{
				if ((x & 1) != 0)
				{
					bit++;
				}
			}
			return bit;
		}
		public float BtlMath_RadToDeg(float rad)
		{
			return (rad * 180 / ((float)Math.PI));
		}
		public float BtlMath_DegToRad(float deg)
		{
			return (deg * (((float)Math.PI) / 180));
		}
		public int BtlMath_RatioIdx(int[] array, int size, int ratio)
		{
			int i;
			// A weighted pick. ratio is a 0-based roll, shifted here to 1-based, and then the
			// weights are subtracted until it reaches zero. With weights {3,5,2}, size 3 and ratio
			// 4: ratio becomes 5, drops to 2 after index 0, then to -3 at index 1, which is
			// returned. Rolls 0–2 map to 0, 3–7 to 1, and 8 upward to 2.
			ratio++;
			// The last weight is never read: once the first size - 1 weights are used up, size - 1
			// is returned, so any roll past the total lands on the last index. A size of 0 or 1
			// returns 0.
			for (i = 0; i < size - 1; i++)
			{
				ratio -= array[i];
				if (ratio <= 0)
				{
					break;
				}
			}
			return i;
		}
		public int BtlMath_LimitMoveByP2Speed_2D(ref Vector3 m, Vector2 p1, Vector2 p2, float speed)
		{
			// Vector2 arguments widen to Vector3 with z set to 0.
			return BtlMath_LimitMoveByP2Speed_3D(ref m, p1, p2, speed);
		}
		//指定速度での移動に合わせる。戻り値は「speedで移動したときの移動可能フレーム」。
		public int BtlMath_LimitMoveByP2Speed_3D(ref Vector3 m, Vector3 p1, Vector3 p2, float speed)
		{
			Vector3 v;
			v = p2 - p1;
			float length = BtlMath_LengthP2_3D(Vector3.zero, v);
			if (length == 0) { m = Vector3.zero; }
			// The frame count is the whole number of speed-length steps that fit in the distance,
			// truncated toward zero.
			int frame = (int)(length / speed);
			float rframe = frame;
			if (rframe != 0)
			{
				// The step is the full offset divided by the frame count, so applying m frame
				// times lands exactly on p2, and each step is at least speed long. For example, p1
				// at the origin, p2 at (10,0,0) and speed 3 give frame 3 and m = (3.33,0,0).
				m = v / rframe;
			}
			else
			{
				// When the distance is shorter than one step, no frames fit, so m is zero and 0 is
				// returned.
				m = Vector3.zero;
			}
			return frame;
		}
		public float BtlMath_AngleP2_2D(Vector2 p1, Vector2 p2)
		{
			// The angle from p1 toward p2 in radians, in the range -π to π, with +X as zero.
			return Mathf.Atan2(p2.y - p1.y, p2.x - p1.x);
		}
		public float BtlMath_LengthP2_2D(Vector2 p1, Vector2 p2)
		{
			return BtlMath_LengthP2_3D(p1, p2);
		}
		public float BtlMath_LengthP2_3D(Vector3 p1, Vector3 p2)
		{
			Vector3 vec = p2 - p1;
			// Euclidean distance; the 2D variant passes both points with z set to 0.
			return vec.magnitude;
		}
		public Vector2 BtlMath_InclineP2_2D(Vector2 p1, Vector2 p2, float len)
		{
			return BtlMath_InclineP2_3D(p1, p2, len);
		}
		public Vector3 BtlMath_InclineP2_3D(Vector3 p1, Vector3 p2, float len)
		{
			Vector3 v = p2 - p1;
			float length = BtlMath_LengthP2_3D(Vector3.zero, v);
			// Coincident points give zero instead of dividing by zero. Otherwise the direction
			// from p1 to p2 is rescaled to length len: p1 (0,0), p2 (3,4) and len 10 give (6,8).
			if (length == 0.0f)
			{
				return Vector3.zero;
			}
			return (v * len / length);
		}
		public Vector2 BtlMath_CenterP2_2D(Vector2 p1, Vector2 p2)
		{
			return BtlMath_CenterP2_3D(p1, p2);
		}
		public Vector3 BtlMath_CenterP2_3D(Vector3 p1, Vector3 p2)
		{
			// Midpoint of the two points; for example, (2,0) and (6,4) give (4,2).
			return (p2 - p1) / 2.0f + p1;
		}
		public Vector2 BtlMath_Circle_Rad(float angle, float radius)
		{
			Vector2 vec;
			// The angle is in radians, counter-clockwise from +X by the usual Cos/Sin convention;
			// the degree version converts to radians first.
			vec.x = Mathf.Cos(angle) * radius;
			vec.y = Mathf.Sin(angle) * radius;
			return vec;
		}
		public Vector2 BtlMath_Circle_Deg(float angle, float radius)
		{
			return BtlMath_Circle_Rad(BtlMath_DegToRad(angle), radius);
		}
		public Vector2 BtlMath_Ellipse_Rad(float angle, float radius, float flat)
		{
			Vector2 vec = BtlMath_Circle_Rad(angle, radius);
			// Only Y is scaled, so flat 0.5 halves the vertical reach; radius 10 at 90 degrees
			// gives about (0,5).
			vec.y *= flat;
			return vec;
		}
		public Vector2 BtlMath_Ellipse_Deg(float angle, float radius, float flat)
		{
			return BtlMath_Ellipse_Rad(BtlMath_DegToRad(angle), radius, flat);
		}
		public Vector2 BtlMath_BezierP3_2D(Vector2[] p, float t)
		{
			Vector3[] vectors = new Vector3[3];
			// Converting Vector2 to Vector3 sets z to 0, and the result converts back with z
			// dropped; p must hold at least three points.
			vectors[0] = p[0];
			vectors[1] = p[1];
			vectors[2] = p[2];
			return BtlMath_BezierP3_3D(vectors, t);
		}
		public Vector3 BtlMath_BezierP3_3D(Vector3[] vec, float t)
		{
			Vector3 v;
			float t2;
			float fx1, fx2, fx3;
			t2 = 1 - t;
			// Quadratic Bernstein weights (1-t)², 2t(1-t) and t². At t = 0.5 they are 0.25, 0.5
			// and 0.25, and t = 0 and t = 1 return the first and last points. t is not clamped to
			// 0–1.
			fx1 = t2 * t2;
			fx2 = t2 * t;
			fx3 = t * t;
			v.x = vec[0].x * fx1 + 2 * (vec[1].x * fx2) + vec[2].x * fx3;
			v.y = vec[0].y * fx1 + 2 * (vec[1].y * fx2) + vec[2].y * fx3;
			v.z = vec[0].z * fx1 + 2 * (vec[1].z * fx2) + vec[2].z * fx3;
			return v;
		}
		public Vector2 BtlMath_BezierP4_2D(Vector2[] p, float t)
		{
			Vector3[] vectors = new Vector3[4];
			// p must hold at least four points; z is set to 0 going in and dropped coming back.
			vectors[0] = p[0];
			vectors[1] = p[1];
			vectors[2] = p[2];
			vectors[3] = p[3];
			return BtlMath_BezierP4_3D(vectors, t);
		}
		public Vector3 BtlMath_BezierP4_3D(Vector3[] vec, float t)
		{
			Vector3 v;
			float t2;
			float fx1, fx2, fx3, fx4;
			t2 = 1 - t;
			// Cubic Bernstein weights (1-t)³, 3t(1-t)², 3t²(1-t) and t³. At t = 0.5 they are
			// 0.125, 0.375, 0.375 and 0.125; vec needs at least four entries.
			fx1 = t2 * t2 * t2;
			fx2 = t2 * t2 * t;
			fx3 = t2 * t * t;
			fx4 = t * t * t;

			v.x = vec[0].x * fx1 + vec[1].x * fx2 * 3 + vec[2].x * fx3 * 3 + vec[3].x * fx4;
			v.y = vec[0].y * fx1 + vec[1].y * fx2 * 3 + vec[2].y * fx3 * 3 + vec[3].y * fx4;
			v.z = vec[0].z * fx1 + vec[1].z * fx2 * 3 + vec[2].z * fx3 * 3 + vec[3].z * fx4;
			return v;
		}
		public void BtlMath_PointLineCross()
		{
		}
		public int BtlMath_CircleLineCross()
		{
			return 0;
		}

		//BattleField.c
		/* 引数、戻り値無し */
		/**
		 * バトルマネージャフラグをセットさせる. (単位系)
		 * BattleField.hを参照
		 * @param	stat	ステート
		 */
		public void BtlMgr_SetFlag(uint stat)
		{
			// Each eStatus value maps to the BattleManager flag of the same name. The value must
			// match exactly, so an OR of statuses does nothing unless it is one of the two
			// combinations listed below.
			switch (stat)
			{
				case (uint)eStatus.ACTIVE_SANDSTORM: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_SANDSTORM); break;
				case (uint)eStatus.ACTIVE_CUTIN: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_CUTIN); break;
				case (uint)eStatus.ACTIVE_MULTIPLE: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_MULTIPLE); break;
				case (uint)eStatus.ACTIVE_LVUP: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_LVUP); break;
				case (uint)eStatus.ACTIVE_AUTO: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_AUTO); break;
				case (uint)eStatus.ACTIVE_GAMEOVER: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_GAMEOVER); break;
				case (uint)eStatus.ACTIVE_TIMESTOP: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_TIMESTOP); break;
				case (uint)eStatus.ACTIVE_AURA: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_AURA); break;
				case (uint)eStatus.ACTIVE_HITSTOP: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_HITSTOP); break;

				case (uint)eStatus.DISABLE_FIELD: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.DISABLE_FIELD); break;
				case (uint)eStatus.DISABLE_SANDSTORM: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.DISABLE_SANDSTORM); break;
				case (uint)eStatus.DISABLE_CARD: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.DISABLE_CARD); break;
				case (uint)eStatus.DISABLE_REINFORCE: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.DISABLE_REINFORCE); break;

				case (uint)eStatus.FORBID_PAUSE: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.FORBID_PAUSE); break;
				case (uint)eStatus.FORBID_CUTIN: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.FORBID_CUTIN); break;
				case (uint)eStatus.FORBID_LEVELUP: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.FORBID_LEVELUP); break;

				case (uint)eStatus.NODISP_READY: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.NODISP_READY); break;
				case (uint)eStatus.NODISP_WIN: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.NODISP_WIN); break;
				case (uint)eStatus.FAST_READY: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.FAST_READY); break;

				case (uint)eStatus.DIRECT_WIN: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.DIRECT_WIN); break;
				case (uint)eStatus.ONESIDE_BATTLE: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ONESIDE_BATTLE); break;
				case (uint)eStatus.CHAIN_BATTLE: BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.CHAIN_BATTLE); break;

				//加算型 複合
				case (uint)(eStatus.ACTIVE_CUTIN | eStatus.ACTIVE_MULTIPLE): BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_SPECIAL); break;
				// Each combined value sets a separate flag of its own (ACTIVE_SPECIAL or
				// EXIT_BATTLE) rather than the two single flags. C# requires every case constant
				// to be distinct, so neither OR can equal a single eStatus value listed above.
				case (uint)(eStatus.FORBID_PAUSE | eStatus.FORBID_CUTIN): BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.EXIT_BATTLE); break;
				// Values not listed are ignored without error.
				default: break;
			}
		}
		public void BtlMgr_ResFlag(uint stat)
		{
			// The mirror of BtlMgr_SetFlag using DeleteFlag, with the same exact-match rule and
			// the same two combined cases.
			switch (stat)
			{
				case (uint)eStatus.ACTIVE_SANDSTORM: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_SANDSTORM); break;
				case (uint)eStatus.ACTIVE_CUTIN: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_CUTIN); break;
				case (uint)eStatus.ACTIVE_MULTIPLE: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_MULTIPLE); break;
				case (uint)eStatus.ACTIVE_LVUP: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_LVUP); break;
				case (uint)eStatus.ACTIVE_AUTO: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_AUTO); break;
				case (uint)eStatus.ACTIVE_GAMEOVER: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_GAMEOVER); break;
				case (uint)eStatus.ACTIVE_TIMESTOP: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_TIMESTOP); break;
				case (uint)eStatus.ACTIVE_AURA: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_AURA); break;
				case (uint)eStatus.ACTIVE_HITSTOP: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_HITSTOP); break;

				case (uint)eStatus.DISABLE_FIELD: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.DISABLE_FIELD); break;
				case (uint)eStatus.DISABLE_SANDSTORM: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.DISABLE_SANDSTORM); break;
				case (uint)eStatus.DISABLE_CARD: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.DISABLE_CARD); break;
				case (uint)eStatus.DISABLE_REINFORCE: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.DISABLE_REINFORCE); break;

				case (uint)eStatus.FORBID_PAUSE: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.FORBID_PAUSE); break;
				case (uint)eStatus.FORBID_CUTIN: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.FORBID_CUTIN); break;
				case (uint)eStatus.FORBID_LEVELUP: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.FORBID_LEVELUP); break;

				case (uint)eStatus.NODISP_READY: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.NODISP_READY); break;
				case (uint)eStatus.NODISP_WIN: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.NODISP_WIN); break;
				case (uint)eStatus.FAST_READY: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.FAST_READY); break;

				case (uint)eStatus.DIRECT_WIN: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.DIRECT_WIN); break;
				case (uint)eStatus.ONESIDE_BATTLE: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ONESIDE_BATTLE); break;
				case (uint)eStatus.CHAIN_BATTLE: BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.CHAIN_BATTLE); break;

				//加算型 複合
				case (uint)(eStatus.ACTIVE_CUTIN | eStatus.ACTIVE_MULTIPLE): BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_SPECIAL); break;
				case (uint)(eStatus.FORBID_PAUSE | eStatus.FORBID_CUTIN): BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.EXIT_BATTLE); break;
				default: break;
			}
		}
		/* 戻り値あり */
		/**
		 * バトルマネージャフラグを参照する. (単位系)
		 *  BattleField.hを参照
		 * @param	stat	ステート
		 * @return	結果(true:フラグON false:OFF)
		 */
		public bool BtlMgr_GetFlag(uint stat)
		{
			// The same mapping as the setters, read through IsFlag. A value not listed falls
			// through to return false, so false can mean either that the flag is off or that the
			// value is unknown.
			switch (stat)
			{
				case (uint)eStatus.ACTIVE_SANDSTORM: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_SANDSTORM);
				case (uint)eStatus.ACTIVE_CUTIN: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_CUTIN);
				case (uint)eStatus.ACTIVE_MULTIPLE: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_MULTIPLE);
				case (uint)eStatus.ACTIVE_LVUP: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_LVUP);
				case (uint)eStatus.ACTIVE_AUTO: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_AUTO);
				case (uint)eStatus.ACTIVE_GAMEOVER: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_GAMEOVER);
				case (uint)eStatus.ACTIVE_TIMESTOP: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_TIMESTOP);
				case (uint)eStatus.ACTIVE_AURA: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_AURA);
				case (uint)eStatus.ACTIVE_HITSTOP: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_HITSTOP);

				case (uint)eStatus.DISABLE_FIELD: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.DISABLE_FIELD);
				case (uint)eStatus.DISABLE_SANDSTORM: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.DISABLE_SANDSTORM);
				case (uint)eStatus.DISABLE_CARD: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.DISABLE_CARD);
				case (uint)eStatus.DISABLE_REINFORCE: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.DISABLE_REINFORCE);

				case (uint)eStatus.FORBID_PAUSE: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.FORBID_PAUSE);
				case (uint)eStatus.FORBID_CUTIN: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.FORBID_CUTIN);
				case (uint)eStatus.FORBID_LEVELUP: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.FORBID_LEVELUP);

				case (uint)eStatus.NODISP_READY: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.NODISP_READY);
				case (uint)eStatus.NODISP_WIN: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.NODISP_WIN);
				case (uint)eStatus.FAST_READY: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.FAST_READY);

				case (uint)eStatus.DIRECT_WIN: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.DIRECT_WIN);
				case (uint)eStatus.ONESIDE_BATTLE: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ONESIDE_BATTLE);
				case (uint)eStatus.CHAIN_BATTLE: return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.CHAIN_BATTLE);

				//加算型 複合
				case (uint)(eStatus.ACTIVE_CUTIN | eStatus.ACTIVE_MULTIPLE): return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_SPECIAL);
				case (uint)(eStatus.FORBID_PAUSE | eStatus.FORBID_CUTIN): return BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.EXIT_BATTLE);
				default: break;
			}
			return false;
		}
		public EMonsterSet BtlMgr_GetMonsterSet()
		{
			// Reads a static from the global-namespace BattleMonster class; global:: stops the
			// name from resolving to any same-named type inside elledex.
			return global::BattleMonster.MonsterSet;
		}
		//Eventコレを参照しまして状態を知るにゃ
		public int BtlMgr_GetSeq()
		{
			// The stored sequence moves only when this method is polled, and the call that
			// advances it returns the new value.
			switch (_BtlMgr_seq)
			{
				case 0://初期
				case 1://Ready後
					// 0 and 1 go straight to 2 once the manager reports neither preparation nor
					// start scroll; this method never sets 1.
					if (BattleManager.GetBattleManager.IsPreparation == false && BattleManager.GetBattleManager.IsStartScroll == false)
					{
						_BtlMgr_seq = 2;
					}
					break;
				case 2:
					// From 2 the sequence jumps to 7 once the battle end result is set. This
					// method leaves 3 to 7 as they are, so here 7 is final.
					if (BattleManager.GetBattleManager.IsSetBattleEndResult())
					{
						_BtlMgr_seq = 7;
					}
					break;
				case 3: break;
				case 4: break;
				case 5: break;
				case 6: break;
				case 7: break;
				default: break;
			}
			return _BtlMgr_seq;
		}
		public void BtlMgr_GainExpCore(int exp)
		{
		}
		public void BtlMgr_GainExp(int exp)
		{
		}
	}
}
