/*
 * Names one main game area per member, each with an Evnenia_Main prefix. Values count up from 0 in
 * declaration order, so any code that stores or compares them as numbers depends on this order.
 */
namespace Enum
{
    public enum AdhesiveMainType
    {
        /// <summary>
        /// Value 0, the default for an unset field of this enum type.
        /// </summary>
        Evnenia_Main_Global,
        Evnenia_Main_GlobalActivity,
        Evnenia_Main_Store,
        Evnenia_Main_Mail,
        Evnenia_Main_Friend,
        Evnenia_Main_Colosseum,
        Evnenia_Main_FuMo,
        Evnenia_Main_Story,
        Evnenia_Main_Role,
        Evnenia_Main_RoleList,
        Evnenia_Main_RoleSkill,
        Evnenia_Main_RoleEquipSell,
        Evnenia_Main_RoleEquip,
        Evnenia_Main_RoleEquipStrengthen,
        Evnenia_Main_RoleEquipGodMake,
        Evnenia_Main_Bag,
        Evnenia_Main_Lineup,
        Evnenia_Main_Soul,
        Evnenia_Main_SoulBallot,
        Evnenia_Main_SoulEquip,
        Evnenia_Main_SoulActivate,
        Evnenia_Main_SoulSell,
        Evnenia_Main_SoulComboSkill,
        Evnenia_Main_SoulList,
        Evnenia_Main_Fighting,
        Evnenia_Main_Dialog,
        Evnenia_Main_Account,
        Evnenia_Main_LoginBonus,
        /// <summary>
        /// Spelled without the underscore after Evnenia, unlike its neighbours; renaming it breaks
        /// every reference to it.
        /// </summary>
        EvneniaMain_Login,
        Evnenia_Main_Achievement,
        Evnenia_Main_Setting,
        Evnenia_Main_Guide,
        Evnenia_Main_Home,
        Evnenia_Main_CatTrader,
        Evnenia_Main_TrainingTrip,
        Evnenia_Main_Formation,
        Evnenia_Main_FuYing,
        Evnenia_Main_SpecailActivity,
        Evnenia_Main_ChatRoom,
    }
}
