/*
 * Runs one row of the lineup partner list: it shows a partner's icon, name and level and which
 * lineup action applies to that partner. The list screen sends "part,packId" text through
 * DoGetMethod; a new pack id reloads the display and button data, and each change refreshes the
 * action state. The action comes from the stored lineup and the selected part in SafeManager, and
 * it is refreshed again on every data-change message.
 */
using System;
using UnityEngine;
public class Evnenia_Lineup_RoleListContent : Evnenia_Base_Display, IDataCenterAdhesives
{
    private enum eObjName
    {
        None = -1,

        icon = 0,
        name = 1,
        lv = 2,
        clickBtn = 3,
        clickBtnN = 4,

        buttleChange = 5,
        buttleOn = 6,
        buttleOff = 7,
        buttleOffN = 8,

        MAX
    }

    /// <summary>
    /// -1 until the first attention text arrives, so the first valid pack id always triggers a
    /// display update.
    /// </summary>
    private int m_partnerPackId = -1;
    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX]; //建立物件列表

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        this.SetUpData(iDataCenter, string.Empty, iTargetObject); // 設置上自資料
        this.FindGameObject(ref m_objectList, iTargetObject); // 設置顯示用物件

        SetStaticDisplay();
        SetBtnLogicTarget();

        DC.OnMessageHandle += OnMessageHandle;
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Empty or unchanged text is ignored; the text after the first comma is parsed as the pack
        // id and must be a number.
        if (iAttentionData != string.Empty && AttentionData != iAttentionData)
        {
            AttentionData = iAttentionData;
            string[] _attention = AttentionData.Split(',');
            int _partnerPackId = Int32.Parse(_attention[1]);

            if (m_partnerPackId != _partnerPackId)
            {
                m_partnerPackId = _partnerPackId;
                UpdateDisplayValue();
            }

            SetButtonStatus();
        }
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
    }

    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)DataModuleMsgToKey.eType.sysDataSetChanged)
        {
            SetButtonStatus();
        }
    }

    /// <summary>
    /// Tapping the whole row opens the partner review; the click button changes the local lineup.
    /// SetBtnLogicMessage later gives both buttons their partner.
    /// </summary>
    private void SetBtnLogicTarget()
    {
        OpenReviewBtnLogic _openPartnerReview = this.AddComponent<OpenReviewBtnLogic>(TargetObject);
        _openPartnerReview.Target = OpenReviewBtnLogic.eTarget.GoToRoleReview;

        ChangeLineupBtnLogic _changeLineup = this.AddComponent<ChangeLineupBtnLogic>(m_objectList[(int)eObjName.clickBtn]);
        _changeLineup.Target = ChangeLineupBtnLogic.eTarget.ChangeLineupLocalBtn;

        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.clickBtn]);
    }
    private void SetBtnLogicMessage()
    {
        OpenReviewBtnLogic _openPartnerReview = TargetObject.GetComponent<OpenReviewBtnLogic>();
        _openPartnerReview.SetObjects(DC.GetPartner(m_partnerPackId));

        ChangeLineupBtnLogic _changeLineup = m_objectList[(int)eObjName.clickBtn].GetComponent<ChangeLineupBtnLogic>();
        _changeLineup.SetObjects(m_partnerPackId);
    }

    private void UpdateDisplayValue()
    {
        Partner partner = DC.GetPartner(m_partnerPackId);

        // The icon's renderer state is saved first and put back on the loaded icon, so loading
        // does not change whether the icon is shown.
        bool _meshStatus = m_objectList[(int)eObjName.icon].GetComponent<MeshRenderer>().enabled;
        GameObject[] _icon = new GameObject[1] { m_objectList[(int)eObjName.icon] };
        System.Action _func = () =>
        {
            m_objectList[(int)eObjName.icon] = _icon[0];
            m_objectList[(int)eObjName.icon].GetComponent<MeshRenderer>().enabled = _meshStatus;
        };
        TeldatiaThread.Start(ChangeIconList(new string[] { partner.detail.assetLittleIcon }, _icon, false, _func));

        ChangeText(partner.detail.name, ref m_objectList[(int)eObjName.name], false);
        ChangeText(DC.GetGameText(eGameText.LEVEL, partner.lv.ToString()), ref m_objectList[(int)eObjName.lv], false);

        SetBtnLogicMessage();
    }

    /// <summary>
    /// Counts empty slots among the three lineup slots, then finds the slot that holds this
    /// partner. In the selected part it shows the remove label; if at least two slots are empty,
    /// this partner is the only member and clickBtnN is shown too. In another slot it shows the
    /// change label; in no slot it shows the add label.
    /// </summary>
    private void SetButtonStatus()
    {
        int _selectLineupPartTab_Nth = (int)SafeManager.Instance.Get("Lineup_SelectLineupPartTab", -1);

        ResetBtn();

        Partner[] _partners = (Partner[])SafeManager.Instance.Get("Lineup_BattleArray", null);

        int _number = 0;
        for (int i = 0; i <= 2; i++)
        {
            if (_partners[i] == null)
            {
                _number++;
            }
        }

        for (int i = 0; i <= 2; i++)
        {
            if (_partners[i] != null && m_partnerPackId == _partners[i].pack_id)
            {
                if (i == _selectLineupPartTab_Nth)
                {
                    if (_number >= 2)
                    {
                        m_objectList[(int)eObjName.buttleOff].SetActive(true);
                        m_objectList[(int)eObjName.clickBtnN].SetActive(true);
                    }
                    else
                    {
                        m_objectList[(int)eObjName.buttleOff].SetActive(true);
                    }
                }
                else
                {
                    m_objectList[(int)eObjName.buttleChange].SetActive(true);
                }
                break;
            }
            else if (i == 2)
            {
                m_objectList[(int)eObjName.buttleOn].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides every action marker so that SetButtonStatus turns on exactly the one that applies.
    /// </summary>
    private void ResetBtn()
    {
        m_objectList[(int)eObjName.clickBtnN].SetActive(false);

        m_objectList[(int)eObjName.buttleChange].SetActive(false);

        m_objectList[(int)eObjName.buttleOff].SetActive(false);

        m_objectList[(int)eObjName.buttleOn].SetActive(false);
    }

    private void SetStaticDisplay()
    {
        ChangeText(DC.GetGameText(eGameText.ENABLE_PARTNER), ref m_objectList[(int)eObjName.buttleOn], true);
        ChangeText(DC.GetGameText(eGameText.DISABLE_PARTNER), ref m_objectList[(int)eObjName.buttleOff], true);
        ChangeText(DC.GetGameText(eGameText.DISABLE_PARTNER), ref m_objectList[(int)eObjName.buttleOffN], true);
        ChangeText(DC.GetGameText(eGameText.CHANGE_PARTNER), ref m_objectList[(int)eObjName.buttleChange], true);
    }
    /// <summary>
    /// Maps the row's child names to eObjName slots; any other name gives None.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "icon":
                return (int)eObjName.icon;

            case "name":
                return (int)eObjName.name;

            case "lv":
                return (int)eObjName.lv;

            case "clickBtn":
                return (int)eObjName.clickBtn;

            case "clickBtnN":
                return (int)eObjName.clickBtnN;

            case "buttleChange":
                return (int)eObjName.buttleChange;

            case "buttleOff":
                return (int)eObjName.buttleOff;

            case "buttleOn":
                return (int)eObjName.buttleOn;

            case "buttleOffN":
                return (int)eObjName.buttleOffN;

            default:
                return (int)eObjName.None;
        }
    }
}
