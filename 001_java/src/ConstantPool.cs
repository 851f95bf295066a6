/// <summary>
/// Holds string keys used across the battle code: asset IDs for life bars, the chest, stone, weapon
/// and effect prefabs; sound effect IDs; names of scene objects and attach points; and layer names.
/// All of them are const, so C# copies each value into every place that uses it. A changed value
/// only takes effect where the using code is compiled again. The keys match resources by exact
/// text, so changing a value here breaks lookups unless the asset or sound with that name is
/// renamed too. The value of DieLayer is the same layer name that Camera3DScript removes from its
/// culling mask.
/// </summary>
public class ConstantPool
    {
        /// <summary>
        /// Used as a prefix, so the full key is built by adding text to this value.
        /// </summary>
        public const string FloatText = "FloatText";                                        //飘字文件前缀名
        public const string Lifebar = "lifebar";                                        //红色生命条
        public const string Lifebar2 = "lifebar2";                                        //蓝色生命条
        public const string SE_WIN = "se_ui_win";                            //胜利音
        public const string SE_LOSE = "se_ui_lost";                            //失败音
        public const string SE_REVIVE = "se_revive";                            //复活音

        public const string SE_WALK = "se_walk";                                        //脚步声
        public const string Chest = "chest";                                            //宝箱
        public const string Stone = "stone";                                            //宝石
        public const string weapon = "weapon";                                            //武器
        public const string vfx01_particle = "vfx01_particle";            //奥义火焰特效
        public const string passive_vfx = "passive_vfx";                                //被动技受击特效
        public const string stageRoot = "stageRoot";                                //场景root

        /// <summary>
        /// Single attach-point object names. ActorData's dummyL and dummyR are lists parsed from
        /// settings instead.
        /// </summary>
        public const string dummy_L = "dummy_L";
        public const string dummy_R = "dummy_R";

        public const string  heal_effect = "heal_effect";
        public const string  combo = "combo";
        public const string SE_MSG = "se_ui_msg";
        public const string SE_PICKUP = "se_ui_pickup";
        public const string SE_YES = "se_ui_yes";
        public const string SE_NO = "se_ui_no";

        //Buff冒泡音效
        public const string se_buff = "se_buff";
        /// <summary>
        /// Debuff counterpart of se_buff.
        /// </summary>
        public const string se_debuff = "se_debuff";

        //连击音效
        public const string se_combo = "se_combo";

        //发动卡片技能音效
        public const string se_cardAct = "se_cardAct";

        //经验值战斗加载音效大
        public const string se_soulloot_01 = "se_soulloot_01";

        //经验值战斗加载音效小
        public const string se_soulloot_02 = "se_soulloot_02";

        //攻击力上升Camera粒子特效
        public const string buff_attack_skill_vfx = "buff_attack_skill_vfx";

        //血量上升Camera粒子特效
        public const string buff_blood_skill_vfx = "buff_blood_skill_vfx";

        //防御力上升Camera粒子特效
        public const string buff_defense_skill_vfx = "buff_defense_skill_vfx";

        //攻击力下降技能Camera粒子特效
        public const string debuff_attack_skill_vfx = "debuff_attack_skill_vfx";

        //血量下降技能Camera粒子特效
        public const string debuff_blood_skill_vfx = "debuff_blood_skill_vfx";

        //防御力下降技能Camera粒子特效
        public const string debuff_defense_skill_vfx = "debuff_defense_skill_vfx";

        //2连击3连击粒子特效的Camera
        public const string zoom_camera_root = "zoom_camera_root";

        //2连击粒子特效Camera开始
        public const string combo_start_x2_vfx = "combo_start_x2_vfx";

        //3连击粒子特效Camera开始
        public const string combo_start_x3_vfx = "combo_start_x3_vfx";

        //英雄所在画面的层级
        public const string BattleSceneLayer = "BattleScene";

        //默认层级
        public const string DefaultLayer = "Default";

        //死亡层级
        public const string DieLayer = "Die";
		
		//2连击/3连击Camera
		public const string zoom_camera = "zoom_camera";
        /// <summary>
        /// Same naming style as stageRoot above: the text of an object name, not an asset file.
        /// </summary>
        public const string buffRoot = "buffRoot";

        //怒气值满了
        public const string se_ui_spfull = "se_ui_spfull";
        /// <summary>
        /// Sound key kept next to se_ui_spfull.
        /// </summary>
        public const string se_ui_spskill = "se_ui_spskill";

}
