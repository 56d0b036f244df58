/*
 * Declares part of an abstract Monster class (derived from Rigidbody) that gathers the battle
 * constants, per-kind lookup tables and per-instance battle state, plus a family of animation
 * helpers. Each helper takes a clip name, a clip ID or a table index and sends it either to the
 * monster's own mSprite or to a sprite the caller passes in. Every name-based call records the
 * requested name in _BtlAnm_Name. BtlAnm_IsEnd reports that a clip has finished once its sprite
 * stops animating or when no sprite exists. A per-kind sound table (the _enmSndTbl field) lists an
 * appear, a damage and a dying label for each monster, and a label cast from -1 marks a slot with
 * no sound.
 */
using UnityEngine;
using System;// 仱梕

namespace elledex
{
    public abstract partial class Monster : Rigidbody
    {
        /// <summary>
        /// Each instance gets its own generator seeded from the shared counter. seed++ hands out
        /// the current value and then advances it, so two monsters built in the same tick still
        /// start from different seeds (for example 5000 and then 5001). Static initializers run
        /// before any instance initializer, so seed already holds the tick count here.
        /// </summary>
        protected System.Random mRand = new System.Random(seed++);

        /// <summary>
        /// Starts at the process tick count when the type is first initialized and only grows, by
        /// one per constructed instance. It is shared by every Monster.
        /// </summary>
        protected static int seed = System.Environment.TickCount;

        /// <summary>
        /// The position constructor fills only x and y, so z stays 0 from this initializer.
        /// </summary>
        protected Vector3 mPosition = Vector3.zero;

        //n恅愳恑嶰曌嫶側
        public const int BTLANM_EOA_LOOP = 0;
        //n恅愳恒怐儞
        public const int BTLANM_EOA_END = 1;

        //嶰曌Loop憤尨
        public const int BTLANM_FLG_LOOP = 0;
        //嶰曌End憤尨
        public const int BTLANM_FLG_END = 1;

        //杴岠僄僼僃僋僩側偟
        public const int BTLANM_EFF_NULL = 0;
        //杴岠峲徫揹
        public const int BTLANM_EFF_WHITE = 1;
        //杴岠揰柺僄僼僃僋僩
        public const int BTLANM_EFF_BLINK = 2;

        /// <summary>
        /// Maps an animation index to a clip name and is used only when _BtlAnm_Mode is
        /// BTLANM_MODE_TABLE. If it is null, the index overload plays nothing.
        /// </summary>
        string[] _BtlAnm_Table;
        /// <summary>
        /// Holds the last clip name requested through a string overload or the table path. The
        /// integer-ID overloads leave it unchanged, so it can differ from what the sprite is
        /// actually playing.
        /// </summary>
        string _BtlAnm_Name;
        /// <summary>
        /// Chooses how BtlAnm_SetAnm(int, int) reads its index: BTLANM_MODE_TABLE (0) maps it
        /// through _BtlAnm_Table, and any other value passes it straight to the sprite. An int
        /// field starts at 0, so table mode is the default.
        /// </summary>
        int _BtlAnm_Mode;
        public const int BTLANM_MODE_TABLE = 0;
        public const int BTLANM_MODE_INDEX = 1;

        int _BtlAnm_cnt;
        int _BtlAnm_eff;
        float _BtlAnm_cntEff;

        //扨埵揑尷奜1mI應傁偵梟偟偰曽岦峵屻傪掆偘傞偲3亅
        public const int WorldScale = 3;

        int _EasyFade_bright;
        //suuri傛傝幵憿
        public const int EASYFADE_MODE_UNIFORM = 0;
        //Smooth傞傝楅傜偐
        public const int EASYFADE_MODE_SMOOTH = 1;
        //Instant扐崋可偰偼傓
        public const int EASYFADE_MODE_INSTANT = 2;

        //儃僗幚憿孹俴
        //ype = 0: nano, 1: micro, 2: small, 3: middle, 4: large, 5: huge
        public const int BTLSDW_SIZ_NANO = 0;
        /// <summary>
        /// The size codes run 0 through 5 in the same order as the list above, one step per
        /// constant, so they can be compared numerically (MICRO &lt; SMALL &lt; MIDDLE &lt; LARGE
        /// &lt; HUGE).
        /// </summary>
        public const int BTLSDW_SIZ_MICRO = 1;
        public const int BTLSDW_SIZ_SMALL = 2;
        public const int BTLSDW_SIZ_MIDDLE = 3;
        public const int BTLSDW_SIZ_LARGE = 4;
        public const int BTLSDW_SIZ_HUGE = 5;

        //僟儊乕僕僼儔僌敾掕俴
        public const int BTLDMG_RET_NULL = 0;
		/// <summary>
		/// These are distinct result codes counting up from BTLDMG_RET_NULL at 0. They are single
		/// values, not bits to combine.
		/// </summary>
		public const int BTLDMG_RET_HIT = 1;
		public const int BTLDMG_RET_GUARD = 2;

        /// <summary>
        /// Single-bit masks for a uint flag word, combined with | and tested with &amp;. Bits 0x100
        /// through 0x800 are not assigned in this group, and BTLENM_FLAG_DEADEFFOFF sits at 0x1000.
        /// </summary>
        public const uint BTLENM_FLAG_DISPOFF = 0x00000001; //昞帵OFF
        public const uint BTLENM_FLAG_LIST = 0x00000002; //搶梡俴俶俵俿
        public const uint BTLENM_FLAG_DETACHOFF = 0x00000004; //僨僞僢僠OFF(攃桾抧埵textureOFF)
        public const uint BTLENM_FLAG_CLIP_OFF = 0x00000008;
        public const uint BTLENM_FLAG_SIDEMOVE = 0x00000010;
        /// <summary>
        /// BTLENM_FLAG_DIE and BTLENM_FLAG_DEAD are separate bits (0x20 and 0x40), so a flag word
        /// can carry both at once, and each must be tested on its own.
        /// </summary>
        public const uint BTLENM_FLAG_DIE = 0x00000020;
        public const uint BTLENM_FLAG_DEAD = 0x00000040;
        public const uint BTLENM_FLAG_MOVE_SCR = 0x00000080;
        public const uint BTLENM_FLAG_DEADEFFOFF = 0x00001000;

        public const float BTLENM_GVA = 0.75f;
        public const float BTLENM_MA = 0.3f;

        /// <summary>
        /// _HEIGHT and BTLOBJ_BORDER_AIR both hold 192.
        /// </summary>
        const int _HEIGHT = 192;

        /// <summary>
        /// Casting -1 to the enum gives a label outside the named values. The sound table uses it
        /// to mark an empty slot, so a slot can be recognized as silent by comparing it with this
        /// constant.
        /// </summary>
        public const SoundManager.eSELabel SoundManager_eSELabel_NULL = (SoundManager.eSELabel)(-1);

        private const float SIDE = 240f;
        private const float SIDE_PLY = 384f;

        /// <summary>
        /// Holds PHYSICS_S until something assigns another damage ID. It is paired with
        /// _BtlDmg_throw_atk, which starts null.
        /// </summary>
        DamageParam.eDamageID _BtlDmg_throw_id = DamageParam.eDamageID.PHYSICS_S;//妋寈巇颪掕媊
        BattleObject.AttackParam _BtlDmg_throw_atk = null;//壔栚嵼妛摦嶕尒

        protected BattleObject.eRequestType mLastRequest;

        //SE & voice index table
        Monster.BTLENM_SND[] _enmSndTbl = new Monster.BTLENM_SND[]{
			/*eParamID_green_ball                     */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL, SoundManager.eSELabel.SE_otama_rollingdamage , SoundManager.eSELabel.SE_otama_voc_dying),
			/*eParamID_frog		                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_frog_appear 	, SoundManager.eSELabel.SE_frog_voc_damage, SoundManager.eSELabel.SE_frog_voc_dying),
			/*eParamID_wolf		                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_wolf_appear 	, SoundManager.eSELabel.SE_wolf_voc_damage, SoundManager.eSELabel.SE_wolf_voc_dying),
			/*eParamID_bear		                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_bear_appear 	, SoundManager.eSELabel.SE_bear_voc_damage, SoundManager.eSELabel.SE_bear_voc_dying),
			/*eParamID_bat		                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_sbat_appear02, SoundManager.eSELabel.SE_sbat_voc_damage, SoundManager.eSELabel.SE_sbat_voc_dying),
			/*eParamID_monsterflower	              */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_006_appear 	, SoundManager.eSELabel.SE_006_voc_damage, SoundManager.eSELabel.SE_006_voc_dying),
			/*eParamID_snake	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_010_appear 	, SoundManager.eSELabel.SE_010_voc_damage, SoundManager.eSELabel.SE_010_voc_dying),
			/*eParamID_cuckoo	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_011_appear 	, SoundManager.eSELabel.SE_011_voc_damage, SoundManager.eSELabel.SE_011_voc_dying),
			/*eParamID_pink	                          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_012_appear 	, SoundManager.eSELabel.SE_012_voc_damage, SoundManager.eSELabel.SE_012_voc_dying),
			/*eParamID_puppy	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_013_appear 	, SoundManager.eSELabel.SE_013_voc_damage, SoundManager.eSELabel.SE_013_voc_dying),
			/*eParamID_scorpion	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_014_appear 	, SoundManager.eSELabel.SE_014_voc_damage, SoundManager.eSELabel.SE_014_voc_dying),
			/*eParamID_panda	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_015_appear 	, SoundManager.eSELabel.SE_015_voc_damage, SoundManager.eSELabel.SE_015_voc_dying),
			/*eParamID_chameleon	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_019_appear 	, SoundManager.eSELabel.SE_019_voc_damage, SoundManager.eSELabel.SE_019_voc_dying),
			/*eParamID_corner	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_021_appear 	, SoundManager.eSELabel.SE_021_voc_damage, SoundManager.eSELabel.SE_021_voc_dying),
			/*eParamID_mini_flower	                  */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager.eSELabel.SE_022_voc_damage, SoundManager.eSELabel.SE_022_voc_dying),
			/*eParamID_branch	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_023_appear 	, SoundManager.eSELabel.SE_023_voc_damage, SoundManager.eSELabel.SE_023_voc_dying),
			/*eParamID_BioFlower	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_024_appear 	, SoundManager.eSELabel.SE_024_voc_damage, SoundManager.eSELabel.SE_024_voc_dying),
			/*eParamID_kage_spartan_male	          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear		, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_spartan_male_helmetless	  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear		, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_thief_female	          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_thief_male	              */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_spartan_leader	          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_vivian	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_rose	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_big_bastard	              */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_brave_guy	              */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_pretty_damsel	          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_little_soldier	          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_muscle_beast	          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_vivian_heavy	          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_witch_old	              */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_witch_young	              */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_elf_old	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_elf_young	              */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_rabbit_old	              */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_rabbit_young	          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_kage_ogre	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_026_appear 	, SoundManager.eSELabel.SE_026_voc_damage, SoundManager.eSELabel.SE_026_voc_dying),
			/*eParamID_boss_spira		              */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B000_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_catept	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_044_appear 	, SoundManager.eSELabel.SE_044_voc_damage , SoundManager.eSELabel.SE_044_voc_dying),
			/*eParamID_small_bat	                  */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager.eSELabel.SE_sbat_voc_damage, SoundManager.eSELabel.SE_sbat_voc_dying),
			/*eParamID_large_bat                      */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager.eSELabel.SE_lbat_voc_damage, SoundManager.eSELabel.SE_lbat_voc_dying),
			/*eParamID_dolpphin_bee                   */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_aruraune	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B008_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_flame_sprite	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B008_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_elec_sprite	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B008_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_ice_sprite	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B008_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_aura_sprite	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B008_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_clown	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B008_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_ninja	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B008_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_bard	                          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B008_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_musician	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B008_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_baby_snake	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B005_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_baby_cuckoo	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B005_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_bogrigary	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B006_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_fox_girl	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B007_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_cat_sword	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B006_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_shooms_green	                  */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager_eSELabel_NULL	  , SoundManager.eSELabel.SE_B004_voc_dying),
			/*eParamID_shooms_red	                  */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_shooms_brown	                  */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_shooms_black	                  */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_shooms_yellow	              */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_slime	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B003_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_bunshee	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B009_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_grandpa	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B001_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_grandma	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B001_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_man_nugi	                      */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B002_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_woman_nugi	                  */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_B002_appear	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_girl	                          */ new Monster.BTLENM_SND(SoundManager.eSELabel.SE_girl_appear 	, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
			/*eParamID_MAX	                          */ new Monster.BTLENM_SND(SoundManager_eSELabel_NULL		, SoundManager_eSELabel_NULL	  , SoundManager_eSELabel_NULL),
		};

        protected float mFlashTime;
		protected int mFlashCount;

        /// <summary>
        /// The sequence numbers 0 to 7 are consecutive single values, not bit flags, so a sequence
        /// variable holds exactly one of them at a time.
        /// </summary>
        public const int BTLMGR_SEQ_INIT                        =  0;
		public const int BTLMGR_SEQ_APPEAR                      =  1;
		public const int BTLMGR_SEQ_BATTLE                      =  2;
		public const int BTLMGR_SEQ_WIN                         =  3;
		public const int BTLMGR_SEQ_LOSE                        =  4;
		public const int BTLMGR_SEQ_ESCAPE                      =  5;
		public const int BTLMGR_SEQ_SUSPEND                     =  6;
		public const int BTLMGR_SEQ_EXIT                        =  7;

		/// <summary>
		/// Bit masks for a uint flag word: 0x1 to 0x100 in the low range, 0x1000 to 0x400000 above
		/// that, and the top three bits 0x20000000, 0x40000000 and 0x80000000.
		/// </summary>
		public const uint BTLMGR_FLG_ACTIVE_SANDSTORM          = 0x00000001;
		public const uint BTLMGR_FLG_ACTIVE_CUTIN              = 0x00000002;
		public const uint BTLMGR_FLG_ACTIVE_MULTIPLE           = 0x00000004;
		public const uint BTLMGR_FLG_ACTIVE_LVUP               = 0x00000008;
		public const uint BTLMGR_FLG_ACTIVE_AUTO               = 0x00000010;
		public const uint BTLMGR_FLG_ACTIVE_GAMEOVER           = 0x00000020;
		public const uint BTLMGR_FLG_ACTIVE_TIMESTOP           = 0x00000040;
		public const uint BTLMGR_FLG_ACTIVE_AURA               = 0x00000080;
		public const uint BTLMGR_FLG_ACTIVE_HITSTOP            = 0x00000100;
		public const uint BTLMGR_FLG_DISABLE_FIELD             = 0x00001000;
		public const uint BTLMGR_FLG_DISABLE_SANDSTORM         = 0x00002000;
		public const uint BTLMGR_FLG_DISABLE_CARD              = 0x00004000;
		public const uint BTLMGR_FLG_DISABLE_REINFORCE         = 0x00008000;
		public const uint BTLMGR_FLG_FORBID_PAUSE              = 0x00010000;
		public const uint BTLMGR_FLG_FORBID_CUTIN              = 0x00020000;
		public const uint BTLMGR_FLG_FORBID_ESCAPE             = 0x00040000;
		public const uint BTLMGR_FLG_FORBID_LEVELUP            = 0x00080000;
		public const uint BTLMGR_FLG_NODISP_READY              = 0x00100000;
		public const uint BTLMGR_FLG_NODISP_WIN                = 0x00200000;
		public const uint BTLMGR_FLG_FAST_READY                = 0x00400000;
		public const uint BTLMGR_FLG_DIRECT_WIN                = 0x20000000;
		public const uint BTLMGR_FLG_ONESIDE_BATTLE            = 0x40000000; // 庢偮曽岦偵摦偄偰傔偨偟偰堘偆曽岦偺揰栻傪柫妝偝偣傞儌乕僪
		/// <summary>
		/// 0x80000000 is the sign bit of a 32-bit value. Declaring the constant as uint keeps it
		/// positive, but storing it in an int would need an unchecked conversion.
		/// </summary>
		public const uint BTLMGR_FLG_CHAIN_BATTLE              = 0x80000000; // 愜偑偝偭偨偺偱懍偔晅偗偨
		/// <summary>
		/// Holds 0x00001000, the same bit as BTLMGR_FLG_DISABLE_FIELD, so setting or testing either
		/// name touches one shared bit.
		/// </summary>
		public const uint BTLMGR_FLG_FIELD_OFF                 = 0x00001000; //晄愗嬻傪እ偡
		/// <summary>
		/// Works out to 0x2 | 0x4 = 0x6. The test (flags &amp; BTLMGR_FLG_ACTIVE_SPECIAL) != 0 is
		/// true when either the cut-in bit or the multiple bit is set, while comparing the masked
		/// value with == requires both.
		/// </summary>
		public const uint BTLMGR_FLG_ACTIVE_SPECIAL            = (BTLMGR_FLG_ACTIVE_CUTIN | BTLMGR_FLG_ACTIVE_MULTIPLE);
		/// <summary>
		/// Works out to 0x00010000 | 0x00020000 = 0x00030000, so OR-ing it into a flag word sets
		/// both forbid bits in one step.
		/// </summary>
		public const uint BTLMGR_FLG_EXIT_BATTLE               = (BTLMGR_FLG_FORBID_PAUSE | BTLMGR_FLG_FORBID_CUTIN);

        /// <summary>
        /// Has the same value as _HEIGHT (192), written as a float.
        /// </summary>
        public const float BTLOBJ_BORDER_AIR              = 192.0f; // 嬱偩偹儂僒乕僘偱俈俋俠摴偺僕僟乕壔偼峸晈偑掲偱鋞帠徹榐
		public const float BTLOBJ_GRV_MAX                 = 15.0f;

		//----------------------------------------------------------------------
		public const uint BTLOBJ_FLG_TOUCH                = 0x00000001u;
		/// <summary>
		/// Object flag bits. 0x80 and 0x100 are skipped between DODGE (0x40) and CATCH (0x200), and
		/// 0x00200000 to 0x04000000 is left unassigned before GAUGE_BS.
		/// </summary>
		public const uint BTLOBJ_FLG_DAMAGE               = 0x00000002u; // 兯僟儊乕僕僗僞乕僩
		public const uint BTLOBJ_FLG_DEAD                 = 0x00000004u; // 俁價僐儞儃敾掕偺傛偭偰怷傒傆偟傪巜帵昞帵偱搹偟偨婡偵昞帵偡傞
		public const uint BTLOBJ_FLG_GUARD                = 0x00000008u;
		public const uint BTLOBJ_FLG_IGNORE               = 0x00000010u; // 巜庢偩偹偱崴偣傞嶰曌偺屻偺偨傔偺乽偙偪傜偼柫妝偟傑偡乿巜帵
		public const uint BTLOBJ_FLG_TARGET_OFF           = 0x00000020u;
		public const uint BTLOBJ_FLG_DODGE                = 0x00000040u; // 兯偼偠偔
		public const uint BTLOBJ_FLG_CATCH                = 0x00000200u; // 昞帵堒埻巜掕
		public const uint BTLOBJ_FLG_RELEASE              = 0x00000400u; // 摉偨傝敾掕捛壛
		public const uint BTLOBJ_FLG_DMG_FLASH            = 0x00001000u; // 僟儊乕僕僼儔僢僔儏敾掕捛壛
		public const uint BTLOBJ_FLG_DMG_FATAL            = 0x00002000u; // 乾攝枛昗敾掕捛壛
		public const uint BTLOBJ_FLG_DMG_BLOW             = 0x00004000u; // 乿僲僅僢僋僶僢僋僨僼僅乿媥偽偟怘傟専暔捛壛
		public const uint BTLOBJ_FLG_ATK_THROW            = 0x00008000u; // 憁忈偟專椙
		public const uint BTLOBJ_FLG_ATK_FAIL             = 0x00010000u; // 壔栚嵼妛暔姱派敿帺揑敾掕
		public const uint BTLOBJ_FLG_SURE_BLOW            = 0x00020000u; // 昞帵憓懳桳柉側暔懱芟掕婜娫偼僅僢僋僶僢僋奐巒偟側偄傛偆偵偡傞
		public const uint BTLOBJ_FLG_WAIT_DOLL            = 0x00040000u; // 僣僀僗僞乕巹偺僸僢僩曽岦偑岶憿拲堄
		public const uint BTLOBJ_FLG_NEKUIGNORE           = 0x00080000u; // 戞倊悅巹偺昞帵巜帵비俠僎乕僕晅偒戞倐悅巹偺敾掕柫妝
		public const uint BTLOBJ_FLG_PARTNERIGNORE        = 0x00100000u; // 僷乕僩僫乕昞帵巜帵
		public const uint BTLOBJ_FLG_GAUGE_BS             = 0x08000000u; // 僎乕僕昞帵巜帵俶俽甅掆偖
		public const uint BTLOBJ_FLG_CLIP_OFF             = 0x10000000u; // 僋儕僢僾俽営
		public const uint BTLOBJ_FLG_HITEFF_OFF           = 0x20000000u; // 僸僢僩悇坰俽営
		public const uint BTLOBJ_FLG_HITBACK_OFF          = 0x40000000u; // 僸僢僩僶僢僋俽営
		public const uint BTLOBJ_FLG_SHADOW_OFF           = 0x80000000u; // 壴巕俽営
		/// <summary>
		/// Works out to 0x00004000 | 0x00000002 = 0x00004002. A masked test with == against it
		/// needs both the blow bit and the damage bit, while != 0 accepts either one.
		/// </summary>
		public const uint BTLOBJ_FLG_CTRL_BLOW            = BTLOBJ_FLG_DMG_BLOW | BTLOBJ_FLG_DAMAGE;
		//----------------------------------------------------------------------


        //以下、状態（ステートメント）定義
        protected const string StateNone = "";
        /// <summary>
        /// The state names are plain strings meant for the three state fields below. C# string ==
        /// compares contents, so a state can match a name built at run time as well as one of these
        /// constants.
        /// </summary>
        protected const string StateAppear = "Appear";
        protected const string StateIdle = "Idle";
        protected const string StateMove = "Move";
        protected const string StateHide = "Hide";
        protected const string StateDamage = "Damage";
        protected const string StateBlow = "Blow";
        protected const string StateDodge = "Dodge";
        protected const string StateCatch = "Catch";
        protected const string StateThrow = "Throw";
        protected const string StateGuard = "Guard";
        protected const string StateDead = "Dead";
        protected const string StateSpecial = "Special";

        /// <summary>
        /// This is an instance field, not static, so each Monster allocates its own copy of the
        /// array when constructed. The last element is None rather than one of the ObstacleNN
        /// types.
        /// </summary>
        protected ObstacleData.eObstacleType[] BTLOBS_ID_BOMB = new ObstacleData.eObstacleType[]
	    {
		    ObstacleData.eObstacleType.Obstacle10,
		    ObstacleData.eObstacleType.Obstacle11,
		    ObstacleData.eObstacleType.Obstacle12,
		    ObstacleData.eObstacleType.Obstacle13,
		    ObstacleData.eObstacleType.Obstacle14,
		    ObstacleData.eObstacleType.Obstacle15,
		    ObstacleData.eObstacleType.Obstacle16,
		    ObstacleData.eObstacleType.Obstacle17,
		    ObstacleData.eObstacleType.None,
	    };

        /// <summary>
        /// BTLOBS_ID_MAX_STD and BTLOBS_ID_BS00 are both Obstacle24, so they compare equal, and
        /// BTLOBS_ID_MAX is None.
        /// </summary>
        protected const ObstacleData.eObstacleType BTLOBS_ID_MAX_STD = ObstacleData.eObstacleType.Obstacle24;
	    protected const ObstacleData.eObstacleType BTLOBS_ID_BS00	 = ObstacleData.eObstacleType.Obstacle24;
        protected const ObstacleData.eObstacleType BTLOBS_ID_MAX	 = ObstacleData.eObstacleType.None;

		/// <summary>
		/// A value type holding a prefab path, an animation ID and an X/Y offset. Reading an
		/// element out of the table copies all four fields, so changing the copy leaves the table
		/// as it was.
		/// </summary>
		protected struct DeadExp1Data
	    {
	    	public string	exp1_PrefabName;
	    	public int      exp1_DeadAnimID;
		    public float	exp1_OffsetX, exp1_OffsetY;
		
		    /// <summary>
		    /// ptn_num is stored as exp1_DeadAnimID. The offsets are floats, and the integer
		    /// literals used in the table convert to them implicitly.
		    /// </summary>
		    public DeadExp1Data(string prefab, int ptn_num, float x, float y) {
			    this.exp1_PrefabName = prefab;
			    this.exp1_DeadAnimID = ptn_num;
			    this.exp1_OffsetX = x;
			    this.exp1_OffsetY = y;
		    }
		}
		/// <summary>
		/// Rows follow the parameter IDs named in the comment above each one, from green_ball to
		/// large_bat. Several neighbouring IDs share one row's values; for example, six kage
		/// entries use Boss10 with offsets 10, 17. This table stops at large_bat, while the sound
		/// table goes on to eParamID_MAX. Like the sound table, it is rebuilt for every instance.
		/// </summary>
		protected DeadExp1Data[] S_DeadExp1Data = new DeadExp1Data[] {
			// eParamID_green_ball	                         	
			new DeadExp1Data("Prefabs/Enemy/ENM003a",   0,   30,  0),
			// eParamID_frog		                         	
			new DeadExp1Data("Prefabs/Enemy/ENM012b",  18,    0,-25),// 怘傟専暔偼抂揰偺巙偵敪惗偩偺偱巗╈揰傊曄峏
			// eParamID_wolf		                         
			new DeadExp1Data("Prefabs/Enemy/ENM012b",  18,    0,-25),// 怘傟専暔偼抂揰偺巙偵敪惗偩偺偱巗╈揰傊曄峏
			// eParamID_bear		                         	
			new DeadExp1Data("Prefabs/Enemy/ENM013e",   0,   25,-34),
			// eParamID_bat		                         	
			new DeadExp1Data("Prefabs/Enemy/ENM014c",   0,  -60,  0),
			// eParamID_monsterflower	                 	
			new DeadExp1Data("Prefabs/Enemy/ENM015b",   0,    0, 30),
			// eParamID_snake	                            	
			new DeadExp1Data("Prefabs/Enemy/ENM023b",   0,   20,-53),
			// eParamID_cuckoo	                         	
			new DeadExp1Data("Prefabs/Boss/Boss00_a",       1,   -23,0),// 怘傟専暔巚與偊暔
			// eParamID_pink	                         	
			new DeadExp1Data("Prefabs/Boss/Boss00a_c",      24,    0,  0),
			// eParamID_puppy	                         	
			new DeadExp1Data("Prefabs/Enemy/ENM011b",   0,   60,  0),
			// eParamID_scorpion	                         
			new DeadExp1Data("Prefabs/Boss/Boss02",     0,   33, 15),
			// eParamID_panda	                         	
			new DeadExp1Data("Prefabs/Boss/Boss02",     0,   33, 15),
			// eParamID_chameleon	                     
			new DeadExp1Data("Prefabs/Boss/Boss02",     0,   33, 15),
			// eParamID_corner	                         
			new DeadExp1Data("Prefabs/Boss/Boss02",     0,   33, 15),
			// eParamID_mini_flower	                     	
			new DeadExp1Data("Prefabs/Boss/Boss02",     0,   33, 15),
			// eParamID_branch	                         	
			new DeadExp1Data("Prefabs/Boss/Boss02a",        0,    0,  0),
			// eParamID_BioFlower	                     	
			new DeadExp1Data("Prefabs/Boss/Boss13",     0,    0, 27),// 怘傟専暔偼Z偩偟(-10)偵敪惗偩偺偱0偵曄峏
			// eParamID_kage_spartan_male	             
			new DeadExp1Data("Prefabs/Boss/Boss13",     0,    0, 27),// 怘傟専暔偼Z偩偟(-10)偵敪惗偩偺偱0偵曄峏
			// eParamID_kage_spartan_male_helmetless     
			new DeadExp1Data("Prefabs/Boss/Boss14",     0,    5, 25),// 怘傟専暔偼Z偩偟(-10)偵敪惗偩偺偱0偵曄峏
			// eParamID_kage_thief_female	             
			new DeadExp1Data("Prefabs/Boss/Boss14",     0,    5, 25),// 怘傟専暔偼Z偩偟(-10)偵敪惗偩偺偱0偵曄峏
			// eParamID_kage_thief_male                  
			new DeadExp1Data("Prefabs/Boss/Boss03_a",   0,   13, 40),
			// eParamID_kage_spartan_leader              
			new DeadExp1Data("Prefabs/Boss/Boss03_a",   0,   13, 40),
			// eParamID_kage_vivian	                     
			new DeadExp1Data("Prefabs/Boss/Boss03a_a",      0,    0,  0),
			// eParamID_kage_rose	                     	
			new DeadExp1Data("Prefabs/Boss/Boss04_mc",     13,    0,  0),
			// eParamID_kage_big_bastard                 
			new DeadExp1Data("Prefabs/Boss/Boss05u_a",      0,    0,  0),
			// eParamID_kage_brave_guy	                 
			new DeadExp1Data("Prefabs/Boss/Boss06u_c",      0,    0,  0),
			// eParamID_kage_pretty_damsel               
			new DeadExp1Data("Prefabs/Boss/Boss10",     0,   10, 17),
			// eParamID_kage_little_soldier              
			new DeadExp1Data("Prefabs/Boss/Boss10",     0,   10, 17),
			// eParamID_kage_muscle_beast	             
			new DeadExp1Data("Prefabs/Boss/Boss10",     0,   10, 17),
			// eParamID_kage_vivian_heavy                
			new DeadExp1Data("Prefabs/Boss/Boss10",     0,   10, 17),
			// eParamID_kage_witch_old	                 
			new DeadExp1Data("Prefabs/Boss/Boss10",     0,   10, 17),
			// eParamID_kage_witch_young                 
			new DeadExp1Data("Prefabs/Boss/Boss10",     0,   10, 17),
			// eParamID_kage_elf_old	                 
			new DeadExp1Data("Prefabs/Boss/Boss11",     0,    7, 12),
			// eParamID_kage_elf_young                   
			new DeadExp1Data("Prefabs/Boss/Boss15",     0,   12, 23),
			// eParamID_kage_rabbit_old                  
			new DeadExp1Data("Prefabs/Boss/Boss15",     0,   12, 23),
			// eParamID_kage_rabbit_young                
			new DeadExp1Data("Prefabs/Boss/Boss15b",    0,   12, 23),
			// eParamID_kage_ogre	                     	
			new DeadExp1Data("Prefabs/Boss/Boss16",     0,   13, 23),
			// eParamID_boss_spira		                 	
			new DeadExp1Data("Prefabs/Boss/Boss16",     0,   13, 23),
			// eParamID_catept	                         	
			new DeadExp1Data("Prefabs/Boss/Boss16b",    0,   13, 23),
			// eParamID_small_bat	                     	
			new DeadExp1Data("Prefabs/Enemy/ENM006",    0,   35,-40),
			// eParamID_large_bat                        
			new DeadExp1Data("Prefabs/Enemy/ENM010c",   0,   44,-100),
		};

        /// <summary>
        /// The current, pending and previous state names. Being reference fields with no
        /// initializer, they stay null until assigned, which is not the same as holding StateNone.
        /// </summary>
        protected string mState;
        protected string mNextState;
        protected string mOldState;

        /// <summary>
        /// The status bits are bit 15 (32768) and bit 14 (16384), well above the end-flag bits 0 to
        /// 6 below, so the two sets do not overlap if stored in one int.
        /// </summary>
        protected const int BTLENMSHOT_STATUS_USEFLASH = 1 << 15;

        protected const int BTLENMSHOT_STATUS_USETRACE = 1 << 14;

        /// <summary>
        /// End conditions take one bit each, from 1 up to 64, and can be OR-ed together; for
        /// example, FLDOUT | HIT = 1 | 4 = 5.
        /// </summary>
        protected const int BTLENMSHOT_ENDFLG_FLDOUT = 1 << 0;
        protected const int BTLENMSHOT_ENDFLG_ANM = 1 << 1;
        protected const int BTLENMSHOT_ENDFLG_HIT = 1 << 2;
        protected const int BTLENMSHOT_ENDFLG_ENMHIT = 1 << 3;
        protected const int BTLENMSHOT_ENDFLG_ENMDEAD = 1 << 4;
        protected const int BTLENMSHOT_ENDFLG_DISPOUT = 1 << 5;
        protected const int BTLENMSHOT_ENDFLG_CNT = 1 << 6;

        /// <summary>
        /// Effect type indices 0 and 1, with BTLENMSHOT_EFFTYPE_NUM = 2 as the count, which fits
        /// use as an array length.
        /// </summary>
        protected const int BTLENMSHOT_EFFTYPE_FLASH = 0;
        protected const int BTLENMSHOT_EFFTYPE_TRACE = 1;
        protected const int BTLENMSHOT_EFFTYPE_NUM = 2;

        protected int _BtlEnmShot_Focus_hit;
        protected int _BtlEnmShot_Blossom_hit;
        protected int _BtlEnmShot_Generator_count;

        protected const int BTLENMSHOT_TRACEFRQ = 4;
        protected const int BTLENMSHOT_TRACERND = 6;
        /// <summary>
        /// Works out to 48.
        /// </summary>
        protected const int BTLENMSHOT_TRACEMAX = 32 + 16;

        private bool _appear_ignore;

        /// <summary>
        /// The option values 1 and 2 are distinct bits, so both can be requested together as 3.
        /// </summary>
        private const int ENMSHOTSINGLE_ISHIT2D     = 1;    // 2D偩偐椞摴偲偺僸僢僩敾掕傪峴偆
        private const int ENMSHOTSINGLE_ISROT       = 2;    // 怴婿岦偱峴偡


        private bool _exp1_isFirst;  //exp1掕淎俵俥偵拞抦偺倅倅倅

        //僼儔僌
        protected const int BTLENMSHOT_MGPTN_ALWAYS = 0;
	    /// <summary>
	    /// Pattern values 0 and 1, with BTLENMSHOT_MGPTN_NUM = 2 as the count.
	    /// </summary>
	    protected const int BTLENMSHOT_MGPTN_POSREC = 1;
	    protected const int BTLENMSHOT_MGPTN_NUM = 2;


        /// <summary>
        /// The direction values are spaced 16384 apart: LEFT 0, UP 16384, RIGHT 32768, DOWN 49152.
        /// Opposite directions therefore differ by 32768.
        /// </summary>
        private const int ROOTLASERDIR_LEFT = 0;
        private const int ROOTLASERDIR_RIGHT = 32768;
        private const int ROOTLASERDIR_UP = 16384;
        private const int ROOTLASERDIR_DOWN = 49152;
        /// <summary>
        /// ROOTLASER_INITDIR_NULL, ROOTLASER_MOVE_UD and ROOTLASERDIR_LEFT are all 0. These are
        /// separate code sets, so a value is meaningful only against constants of its own set.
        /// </summary>
        private const int ROOTLASER_INITDIR_NULL = 0;
        private const int ROOTLASER_INITDIR_UP = 1;
        private const int ROOTLASER_INITDIR_DOWN = 2;
        private const int ROOTLASER_MOVE_UD = 0;
        private const int ROOTLASER_MOVE_LR = 1;

        public AnimSprite mNoise;
        public Material mNoiseMaterial;

        #region members

        protected uint mFlag;

        private float mTime;

        /// <summary>
        /// new Vector3() on the struct yields (0, 0, 0).
        /// </summary>
        private Vector3 mScale = new Vector3();

        protected Material mMaterial;
        protected Shader mDefaultShader;
        protected Material mSynchroMaterial;

        /// <summary>
        /// The parameterised constructor fills this from MonsterManager's table using mParamID. The
        /// parameterless constructor leaves it null and mParamID at 0.
        /// </summary>
        protected Params.Param mParam;
        protected int mParamID;
        

        protected BattleMonster mBattleMonster;

        protected AnimSprite mSprite;

        protected float mZOffset = 0;

        protected int mMonsterVersion = 0;

        private int mCount = 0;
        private Fiber mDeadEffectTask = null;

        private BossDeadEffect mBossDeadEffect = null;

        /// <summary>
        /// The _BtlEnm_ and _BtlEnmHuman_ groups each keep their own phase, limit and counter. The
        /// counters are floats while phase and limit are ints, so the counters can advance by
        /// fractional steps.
        /// </summary>
        private uint _BtlEnm_flag;
        private int _BtlEnm_phase;
        private int _BtlEnm_limit;
        private float _BtlEnm_cnt;
        private float _BtlEnm_ZOffset;

        private int _BtlEnmHuman_phase;
        private int _BtlEnmHuman_limit;
        private float _BtlEnmHuman_cnt;
        private Vector3 _BtlEnmHuman_v = Vector3.zero;

        public BTLENM_AURA _btlEnmAura;

        private int _g_trcNum;

        private int _BtlMgr_seq;
        #endregion

        /// <summary>
        /// Only the field initializers run here, including the seeding of mRand. mParam stays null,
        /// mParamID stays 0 and mPosition stays at zero.
        /// </summary>
        public Monster()
        {
        }

        /// <summary>
        /// The field initializers run first, then the parameter lookup, then the position. If the
        /// lookup throws, x and y are never stored. For example, Monster(3, 120, 40) ends with
        /// mPosition at (120, 40, 0).
        /// </summary>
        public Monster(int paramId, float x, float y)
        {
            this.mParamID = paramId;
            this.mParam = MonsterManager.Instance.Param[this.mParamID];
            this.mPosition.x = x;
            this.mPosition.y = y;
        }

        //攃挐枛曬⒋抂慕梡婞曽杮
        public bool BtlAnm_IsEnd()
        {
            // Passes the monster's own sprite to the AnimSprite overload, so a monster with no
            // sprite yet reports true.
            return this.BtlAnm_IsEnd(this.mSprite);
        }

        //柦榊婞曽杮
        //anim	:庤杮偺柦榊
        public bool BtlAnm_IsEnd(AnimSprite anm)
        {
            // A null sprite counts as finished, so a loop waiting for the end of a clip proceeds
            // at once.
            if (anm != null)
            {
                // Finished means the sprite reports it is no longer animating.
                return !anm.IsAnimating();
            }
            // null偼艛帠梌椏偡
            return true;
        }


        //杴恅偺崋旄
        //masa		:	嶰曌柦槑娕丗俤俙俹丗偙偺岠壥渀旓幵憿圅悅晄梡丗晄梡梺
        public void BtlAnm_SetAnm(string anim)
        {
            // The name is recorded before the null check, so _BtlAnm_Name changes even when there
            // is no sprite to play it.
            _BtlAnm_Name = anim;
            if (this.mSprite != null)
            {
                this.mSprite.PlayAnimation(this._BtlAnm_Name);
            }
        }

        /// <summary>
        /// Works like the one-argument form but passes inIsSetAnim through to PlayAnimation.
        /// </summary>
        public void BtlAnm_SetAnm(string anim, bool inIsSetAnim)
        {
            _BtlAnm_Name = anim;
            if (this.mSprite != null)
            {
                this.mSprite.PlayAnimation(this._BtlAnm_Name, inIsSetAnim);
            }
        }

        /// <summary>
        /// Uses the same PlayAnimation(name) call as the one-argument form, and eoa is not passed
        /// to the sprite.
        /// </summary>
        public void BtlAnm_SetAnm(string anim, int eoa)
        {
            _BtlAnm_Name = anim;
            if (this.mSprite != null)
            {
                this.mSprite.PlayAnimation(this._BtlAnm_Name);
            }
        }

        /// <summary>
        /// Records the name, then plays it with inIsSetAnim passed through; eoa is not passed to
        /// the sprite.
        /// </summary>
        public void BtlAnm_SetAnm(string anim, int eoa, bool inIsSetAnim)
        {
            _BtlAnm_Name = anim;
            if (this.mSprite != null)
            {
                this.mSprite.PlayAnimation(this._BtlAnm_Name, inIsSetAnim);
            }
        }

        /// <summary>
        /// Plays on the given sprite instead of mSprite but still overwrites this monster's
        /// _BtlAnm_Name. The recorded name can therefore belong to a different sprite than mSprite.
        /// </summary>
        public void BtlAnm_SetAnm(AnimSprite anm, string anim)
        {
            _BtlAnm_Name = anim;
            if (anm != null)
            {
                anm.PlayAnimation(this._BtlAnm_Name);
            }
        }

        /// <summary>
        /// Like the previous overload, it updates _BtlAnm_Name even when anm is null, and it passes
        /// inIsSetAnim through.
        /// </summary>
        public void BtlAnm_SetAnm(AnimSprite anm, string anim, bool inIsSetAnim)
        {
            _BtlAnm_Name = anim;
            if (anm != null)
            {
                anm.PlayAnimation(this._BtlAnm_Name, inIsSetAnim);
            }
        }

        /// <summary>
        /// Uses the single-argument PlayAnimation(name) on the given sprite, the same call as the
        /// two-argument form.
        /// </summary>
        public void BtlAnm_SetAnm(AnimSprite anm, string anim, int eoa)
        {
            _BtlAnm_Name = anim;
            if (anm != null)
            {
                anm.PlayAnimation(this._BtlAnm_Name);
            }
        }

        /// <summary>
        /// Records the name and plays it on the given sprite with inIsSetAnim passed through.
        /// </summary>
        public void BtlAnm_SetAnm(AnimSprite anm, string anim, int eoa, bool inIsSetAnim)
        {
            _BtlAnm_Name = anim;
            if (anm != null)
            {
                anm.PlayAnimation(this._BtlAnm_Name, inIsSetAnim);
            }
        }

        /// <summary>
        /// The integer-ID forms call PlayAnimation(int) and leave _BtlAnm_Name untouched.
        /// </summary>
        public void BtlAnm_SetAnm(int animID)
        {
            if (this.mSprite != null)
            {
                this.mSprite.PlayAnimation(animID);
            }
        }

        /// <summary>
        /// Same as the ID form above, with inIsSetAnim passed through.
        /// </summary>
        public void BtlAnm_SetAnm(int animID, bool inIsSetAnim)
        {
            if (this.mSprite != null)
            {
                this.mSprite.PlayAnimation(animID, inIsSetAnim);
            }
        }

        /// <summary>
        /// The index form. How id is read depends on _BtlAnm_Mode, and in both modes it always
        /// passes true as the second PlayAnimation argument.
        /// </summary>
        public void BtlAnm_SetAnm(int id, int eoa)
        {
            // In table mode, id must lie within _BtlAnm_Table. With a 4-entry table, ids 0 to 3
            // are valid and 4 throws IndexOutOfRangeException before any animation starts or the
            // name changes.
            if (_BtlAnm_Mode == BTLANM_MODE_TABLE)
            {
                // With no table set, the call does nothing: neither the recorded name nor the
                // sprite changes.
                if (this._BtlAnm_Table != null)
                {
                    // The looked-up name is stored even when mSprite is null, as the string
                    // overloads also do.
                    _BtlAnm_Name = _BtlAnm_Table[id];

                    if (this.mSprite != null)
                    {
                        this.mSprite.PlayAnimation(this._BtlAnm_Name, true);
                    }
                }
            }
            else
            {
                // Any mode value other than 0 lands here and plays id directly as a clip number,
                // without touching _BtlAnm_Name.
                if (this.mSprite != null)
                {
                    this.mSprite.PlayAnimation(id, true);
                }
            }
        }

        /// <summary>
        /// Passes inIsSetAnim through unchanged and, unlike BtlAnm_SetAnm(int, int), never consults
        /// _BtlAnm_Mode or the table.
        /// </summary>
        public void BtlAnm_SetAnm(int animID, int eoa, bool inIsSetAnim)
        {
            if (this.mSprite != null)
            {
                this.mSprite.PlayAnimation(animID, inIsSetAnim);
            }
        }

        /// <summary>
        /// Plays by ID on the given sprite; no field of this monster changes.
        /// </summary>
        public void BtlAnm_SetAnm(AnimSprite anm, int animID)
        {
            if (anm != null)
            {
                anm.PlayAnimation(animID);
            }
        }

        /// <summary>
        /// Same as the overload above, with inIsSetAnim passed through.
        /// </summary>
        public void BtlAnm_SetAnm(AnimSprite anm, int animID, bool inIsSetAnim)
        {
            if (anm != null)
            {
                anm.PlayAnimation(animID, inIsSetAnim);
            }
        }

        /// <summary>
        /// Uses the single-argument PlayAnimation(int) on the given sprite, the same call as the
        /// two-argument form.
        /// </summary>
        public void BtlAnm_SetAnm(AnimSprite anm, int animID, int eoa)
        {
            if (anm != null)
            {
                anm.PlayAnimation(animID);
            }
        }
    }
}
