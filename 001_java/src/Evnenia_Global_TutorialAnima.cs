/*
 * Shows one tutorial overlay object at a time, chosen by name from SafeManager. DoStart caches
 * every child listed in eObjName. Each DoGetMethod call checks the "BE_TutorialPlayAnima" flag;
 * when it is set, the call clears it, activates the object whose enum name equals the string
 * stored under "BE_TutorialAnimaID" and deactivates all the others. DoDestroy also clears the
 * flag.
 */
using UnityEngine;

public class Evnenia_Global_TutorialAnima : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Indexed by eObjName and filled by name through GetEnumFromString.
    /// </summary>
    private GameObject[] objectList = new GameObject[(int)eObjName.MAX];

    #region Call Back Functions
    /// <summary>
    /// Explicit interface implementations, callable only through IDataCenterAdhesives.
    /// </summary>
    void IDataCenterAdhesives.DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        // Uses the TargetObject property, not the parameter, after SetUpData has run.
        FindGameObject<Transform>(ref objectList, TargetObject);
    }

    void IDataCenterAdhesives.DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        // The flag defaults to false when absent; clearing it before SetObject makes each request
        // show once, and later calls do nothing until the flag is set again.
        if ((bool)SafeManager.Instance.Get("BE_TutorialPlayAnima", false))
        {
            SafeManager.Instance.Set("BE_TutorialPlayAnima", false);
            SetObject();
        }
    }

    void IDataCenterAdhesives.DoDestroy()
    {
        // Clearing here means a request left pending when the view closes is not acted on through
        // this instance.
        SafeManager.Instance.Set("BE_TutorialPlayAnima", false);
    }
    #endregion

    /// <summary>
    /// Member names must equal both the scene object names and the animation IDs, because SetObject
    /// compares each member's ToString() with the ID. There is no black_mask_plane_34 member, so
    /// that ID matches no slot.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        tutorial_ui_home_01,
        tutorial_ui_home_02,
        tutorial_ui_home_03,
        tutorial_ui_home_04,
        tutorial_ui_home_05,
        tutorial_ui_home_06,
        tutorial_ui_home_07,
        tutorial_ui_home_08,
        black_mask_plane_11,
        black_mask_plane_12,
        black_mask_plane_13,
        black_mask_plane_14,
        black_mask_plane_15,
        black_mask_plane_16,
        black_mask_plane_17,
        black_mask_plane_18,
        black_mask_plane_19,
        black_mask_plane_20,
        black_mask_plane_21,
        black_mask_plane_22,
        black_mask_plane_23,
        black_mask_plane_24,
        black_mask_plane_25,
        black_mask_plane_26,
        black_mask_plane_27,
        black_mask_plane_28,
        black_mask_plane_29,
        black_mask_plane_30,
        black_mask_plane_31,
        black_mask_plane_32,
        black_mask_plane_33,
        black_mask_plane_35,
        black_mask_plane_36,
        black_mask_plane_37,
        black_mask_plane_38,
        black_mask_plane_39,
        black_mask_plane_40,
        black_mask_plane_41,
        black_mask_plane_42,
        black_mask_plane_43,
        black_mask_plane_44,
        black_mask_plane_45,
        black_mask_plane_46,
        black_mask_plane_47,
        black_mask_plane_48,
        black_mask_plane_49,
        black_mask_plane_50,
        black_mask_plane_51,
        black_mask_plane_52,
        black_mask_plane_53,
        black_mask_plane_54,
        black_mask_plane_55,
        black_mask_plane_56,
        black_mask_plane_57,
        MAX,
    }

    /// <summary>
    /// Scene names map one-to-one onto identically named members.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "tutorial_ui_home_01": return (int)eObjName.tutorial_ui_home_01;
            case "tutorial_ui_home_02": return (int)eObjName.tutorial_ui_home_02;
            case "tutorial_ui_home_03": return (int)eObjName.tutorial_ui_home_03;
            case "tutorial_ui_home_04": return (int)eObjName.tutorial_ui_home_04;
            case "tutorial_ui_home_05": return (int)eObjName.tutorial_ui_home_05;
            case "tutorial_ui_home_06": return (int)eObjName.tutorial_ui_home_06;
            case "tutorial_ui_home_07": return (int)eObjName.tutorial_ui_home_07;
            case "tutorial_ui_home_08": return (int)eObjName.tutorial_ui_home_08;
            case "black_mask_plane_11": return (int)eObjName.black_mask_plane_11;
            case "black_mask_plane_12": return (int)eObjName.black_mask_plane_12;
            case "black_mask_plane_13": return (int)eObjName.black_mask_plane_13;
            case "black_mask_plane_14": return (int)eObjName.black_mask_plane_14;
            case "black_mask_plane_15": return (int)eObjName.black_mask_plane_15;
            case "black_mask_plane_16": return (int)eObjName.black_mask_plane_16;
            case "black_mask_plane_17": return (int)eObjName.black_mask_plane_17;
            case "black_mask_plane_18": return (int)eObjName.black_mask_plane_18;
            case "black_mask_plane_19": return (int)eObjName.black_mask_plane_19;
            case "black_mask_plane_20": return (int)eObjName.black_mask_plane_20;
            case "black_mask_plane_21": return (int)eObjName.black_mask_plane_21;
            case "black_mask_plane_22": return (int)eObjName.black_mask_plane_22;
            case "black_mask_plane_23": return (int)eObjName.black_mask_plane_23;
            case "black_mask_plane_24": return (int)eObjName.black_mask_plane_24;
            case "black_mask_plane_25": return (int)eObjName.black_mask_plane_25;
            case "black_mask_plane_26": return (int)eObjName.black_mask_plane_26;
            case "black_mask_plane_27": return (int)eObjName.black_mask_plane_27;
            case "black_mask_plane_28": return (int)eObjName.black_mask_plane_28;
            case "black_mask_plane_29": return (int)eObjName.black_mask_plane_29;
            case "black_mask_plane_30": return (int)eObjName.black_mask_plane_30;
            case "black_mask_plane_31": return (int)eObjName.black_mask_plane_31;
            case "black_mask_plane_32": return (int)eObjName.black_mask_plane_32;
            case "black_mask_plane_33": return (int)eObjName.black_mask_plane_33;
            case "black_mask_plane_35": return (int)eObjName.black_mask_plane_35;
            case "black_mask_plane_36": return (int)eObjName.black_mask_plane_36;
            case "black_mask_plane_37": return (int)eObjName.black_mask_plane_37;
            case "black_mask_plane_38": return (int)eObjName.black_mask_plane_38;
            case "black_mask_plane_39": return (int)eObjName.black_mask_plane_39;
            case "black_mask_plane_40": return (int)eObjName.black_mask_plane_40;
            case "black_mask_plane_41": return (int)eObjName.black_mask_plane_41;
            case "black_mask_plane_42": return (int)eObjName.black_mask_plane_42;
            case "black_mask_plane_43": return (int)eObjName.black_mask_plane_43;
            case "black_mask_plane_44": return (int)eObjName.black_mask_plane_44;
            case "black_mask_plane_45": return (int)eObjName.black_mask_plane_45;
            case "black_mask_plane_46": return (int)eObjName.black_mask_plane_46;
            case "black_mask_plane_47": return (int)eObjName.black_mask_plane_47;
            case "black_mask_plane_48": return (int)eObjName.black_mask_plane_48;
            case "black_mask_plane_49": return (int)eObjName.black_mask_plane_49;
            case "black_mask_plane_50": return (int)eObjName.black_mask_plane_50;
            case "black_mask_plane_51": return (int)eObjName.black_mask_plane_51;
            case "black_mask_plane_52": return (int)eObjName.black_mask_plane_52;
            case "black_mask_plane_53": return (int)eObjName.black_mask_plane_53;
            case "black_mask_plane_54": return (int)eObjName.black_mask_plane_54;
            case "black_mask_plane_55": return (int)eObjName.black_mask_plane_55;
            case "black_mask_plane_56": return (int)eObjName.black_mask_plane_56;
            case "black_mask_plane_57": return (int)eObjName.black_mask_plane_57;
        }
        // Any name not listed maps to None.
        return (int)eObjName.None;
    }

    #region private function
    /// <summary>
    /// 傳入的字串對到哪個GameObject，便將該Object打開，其他Object關閉。
    /// </summary>
    private void SetObject()
    {
        // An absent ID defaults to the empty string, which leaves every object as it is.
        string animaName = SafeManager.Instance.Get("BE_TutorialAnimaID", string.Empty).ToString();

        if (animaName != string.Empty)
        {
            // Example: ID "black_mask_plane_12" turns on slot 9 and turns off all others; a
            // non-empty ID matching no member turns every object off.
            for (int i = 0; i < (int)eObjName.MAX; i++)
            {
                if (((eObjName)i).ToString().Equals(animaName))
                {
                    // Every slot must have been found in DoStart, since SetActive is called on
                    // each one.
                    objectList[i].SetActive(true);
                }
                else
                {
                    objectList[i].SetActive(false);
                }
            }
        }
    }
    #endregion
}
