/*
 * Bridges a scene object to a logic object that implements IDataCenterAdhesives. In Start, if none
 * was assigned, it creates that object by reflection from the type name in
 * AdhesivesFunctionString. If no data source was set, it looks up the "DataModule" module, then
 * calls DoStart once. After that, Update calls DoGetMethod every frame and OnDestroy calls
 * DoDestroy. The component disables itself when the type or the data source cannot be found, and
 * Unity then stops calling its Update.
 */
using System;
using UnityEngine;
using Enum;
/// <summary>
/// Teldatia 小用品
/// </summary>
public class TeldatiaAdhesives : MonoBehaviour {
    /// <summary>
    /// Left null in the inspector, this is filled from the "DataModule" module in Start.
    /// </summary>
    public object dataSource;

    public string attentionData = string.Empty;

    /// <summary>
    /// If this is already set before Start runs, the reflection step is skipped and this object is
    /// used as it is.
    /// </summary>
    public IDataCenterAdhesives _IDataCenterAdhesives;
    /// <summary>
    /// Type.GetType resolves a name without an assembly part only in the calling assembly and the
    /// core library. Activator.CreateInstance also needs a public parameterless constructor.
    /// </summary>
    public string AdhesivesFunctionString = string.Empty;

    #region 分類
    public AdhesiveMainType evneniaMainType;
    #endregion

    #region 功能
    public Evnenia_GlobalFunctionType Evnenia_GlobalFunction;
    public Evnenia_GlobalActivityFunctionType Evnenia_GlobalActivityFunction;
    public Evnenia_StoreFunctionType Evnenia_StoreFunction;
    public Evnenia_MailFunctionType Evnenia_MailFunction;
    public Evnenia_FriendFunctionType Evnenia_FriendFunction;
    public Evnenia_ColosseumFunctiontype Evnenia_ColosseumFunction;
    public Evnenia_FuMoFunctionType Evnenia_FuMoFunction;
    public Evnenia_StoryFunctionType Evnenia_StoryFunction;
    public Evnenia_RoleFunctionType Evnenia_RoleFunction;
    public Evnenia_RoleListFunctionType Evnenia_RoleListFunction;
    public Evnenia_RoleSkillFunctionType Evnenia_RoleSkillFunction;
    public Evnenia_RoleEquipSellFunctionType Evnenia_RoleEquipSellFunction;
    public Evnenia_RoleEquipFunctionType Evnenia_RoleEquipFunction;
    public Evnenia_RoleEquipStrengthenFunctionType Evnenia_RoleEquipStrengthenFunction;
    public Evnenia_RoleEquipGodMakeFunctionType Evnenia_RoleEquipGodMakeFunction;
    public Evnenia_BagFunctionType Evnenia_BagFunction;
    public Evnenia_GuideFunctionType Evnenia_GuideFunction;
    public Evnenia_LineupFunctionType Evnenia_LineupFunction;
    public Evnenia_SoulFunctionType Evnenia_SoulFunction;
    public Evnenia_SoulBallotFunctionType Evnenia_SoulBallotFunction;
    public Evnenia_SoulEquipFunctionType Evnenia_SoulEquipFunction;
    public Evnenia_SoulActivateFunctionType Evnenia_SoulActivateFunction;
    public Evnenia_SoulSellFunctionType Evnenia_SoulSellFunction;
    public Evnenia_SoulComboSkillFunctionType Evnenia_SoulComboSkillFunction;
    public Evnenia_SoulListFunctionType Evnenia_SoulListFunction;
    public Evnenia_FightingFunctionType Evnenia_FightingFunction;
    public Evnenia_DialogFunctionType Evnenia_DialogFunction;
    public Evnenia_AccountFunctionType Evnenia_AccountFunction;
    public Evnenia_LoginBonusType Evnenia_LoginBonusFunction;
    public Evnenia_LoginType Evnenia_LoginFunction;
    public Evnenia_AchievementType Evnenia_AchievementFunction;
    public Evnenia_SettingType Evnenia_SettingFunction;
    //Teldatia
    public Evnenia_HomeFunctionType Evnenia_HomeFunction;
    public Evnenia_CatTraderFunctionType Evnenia_CatTraderFunction;
    public Evnenia_TrainingTripFunctionType Evnenia_TrainingTripFunction;
    public Evnenia_FormationFunctionType Evnenia_FormationFunction;
    public Evnenia_FuYingFunctionType Evnenia_FuYingFunction;
    public Evnenia_SpecialActivityFunctionType Evnenia_SpecialActivityFunction;
    public Evnenia_ChatRoomFunctionType Evnenia_ChatRoomFunction;
    #endregion

    void Start() {
        if (_IDataCenterAdhesives == null) {
            // Type.GetType returns null when the name is not found, and no instance is created then.
            Type mytype = Type.GetType(AdhesivesFunctionString);
            object Base_Display = mytype != null ? Activator.CreateInstance(mytype) : null;

            // Disabling here does not return; the null cast below then disables again and leaves
            // Start.
            if (Base_Display == null) {
                enabled = false;
            }

            // If the created type does not implement IDataCenterAdhesives, the cast gives null,
            // and the component then disables itself.
            _IDataCenterAdhesives = Base_Display as IDataCenterAdhesives;
            if (_IDataCenterAdhesives == null) {
                enabled = false;
                return;
            }
        }

        if (dataSource == null) {
            dataSource = TeldatiaModuleManager.Instance.FindModule("DataModule");

            // If the module is still missing, the check below skips DoStart, and disabling stops
            // Update.
            if (dataSource == null) {
                enabled = false;
            }
        }

        if (dataSource != null && gameObject != null) {
            _IDataCenterAdhesives.DoStart(gameObject, dataSource, attentionData);
        }
    }

    void Update() {
        // A disabled component gets no Update, so this check only matters if dataSource or the
        // object is cleared after Start.
        if (dataSource != null && gameObject != null) {
            _IDataCenterAdhesives.DoGetMethod(gameObject, dataSource, attentionData);
        }
    }

    private void OnDestroy() {
        // DoDestroy can run even when Start skipped DoStart (for example, with no data source), so
        // implementations must cope with a DoStart that never happened.
        if (_IDataCenterAdhesives != null) {
            _IDataCenterAdhesives.DoDestroy();
        }
    }
}
