/*
 * Drives the fighting-stage overlay. Awake caches child transforms by name and subscribes
 * OnMessageHandler to OnMessageEvent. Each incoming eMsgCode then shows a panel, updates a bar or
 * rewrites texts. The handler casts args by position, so each sender must pass the types and order
 * its case expects. FightingFuMoHPBarEnabled can switch the level bar either way; every other
 * panel is only switched on here.
 */
using UnityEngine;

/// <summary>
/// Evnenia_Fighting_StageControl
/// </summary>
public class Evnenia_Fighting_StageControl : Evnenia_0
{

    //# Fighting
    Transform L_Fighting_FightingTip;
    Transform L_Fighting_PVE_Scroll;
    Transform L_Fighting_Crusade;
    Transform L_Fighting_Destroy;
    Transform L_Fighting_Fail;
    Transform L_Fighting_Showdown;
    Transform L_Fighting_Victory;
    Transform L_Fighting_Bar;
        /// <summary>
        /// Children of L_Fighting_Bar, looked up under it in Awake; the indentation mirrors the
        /// hierarchy.
        /// </summary>
        Transform bar;
        Transform value;
        Transform lv;
    Transform L_Fighting_Vs;
        /// <summary>
        /// Left and right fighter name, portrait container and health bar under L_Fighting_Vs. Lhp
        /// and Rhp are the fills inside the two bar objects.
        /// </summary>
        Transform LhpText;
        Transform LhpPhto_Icon;
        Transform LhpBar;
            Transform Lhp;
        Transform RhpText;
        Transform RhpPhto_Icon;
        Transform RhpBar;
            Transform Rhp;

    Transform chapterName;
    Transform partName;

    public Evnenia_Fighting_StageControl()
    {
    }

    public override void Awake()
    {
        //# Fighting
        Transform t = transform;
        // Each child is searched under its parent, so a parent that is not found makes the next
        // Find on it throw. Only L_Fighting_FightingTip is null-checked later.
        L_Fighting_FightingTip = t.Find(@"L_Fighting_FightingTip");
        L_Fighting_PVE_Scroll = t.Find(@"L_Fighting_PVE_Scroll");
        chapterName = L_Fighting_PVE_Scroll.Find(@"chapterName");
        partName = L_Fighting_PVE_Scroll.Find(@"partName");
        L_Fighting_Crusade = t.Find(@"L_Fighting_Crusade");
        L_Fighting_Destroy = t.Find(@"L_Fighting_Destroy");
        L_Fighting_Fail = t.Find(@"L_Fighting_Fail");
        L_Fighting_Showdown = t.Find(@"L_Fighting_Showdown");
        L_Fighting_Victory = t.Find(@"L_Fighting_Victory");
        L_Fighting_Bar = t.Find(@"L_Fighting_Bar");
        bar = L_Fighting_Bar.Find(@"bar");
        value = L_Fighting_Bar.Find(@"value");
        lv = L_Fighting_Bar.Find(@"lv");
        L_Fighting_Vs = t.Find(@"L_Fighting_Vs");
        LhpText = L_Fighting_Vs.Find(@"LhpText");
        LhpPhto_Icon = L_Fighting_Vs.Find(@"LhpPhto_Icon");
        LhpBar = L_Fighting_Vs.Find(@"LhpBar");
        Lhp = LhpBar.Find(@"Lhp");
        RhpText = L_Fighting_Vs.Find(@"RhpText");
        RhpPhto_Icon = L_Fighting_Vs.Find(@"RhpPhto_Icon");
        RhpBar = L_Fighting_Vs.Find(@"RhpBar");
        Rhp = RhpBar.Find(@"Rhp");

        // Subscribing in Awake means the handler is live before any Start runs.
        OnMessageEvent += new System.Action<eMsgCode, object[]>(OnMessageHandler);
    }
    

	protected override void Start()
    {
    }

    private void OnMessageHandler(eMsgCode iMsgCode, object[] args)
    {
        switch (iMsgCode)
        {
            case eMsgCode.FightingTitle:
                // args[0] is the chapter name and args[1] the part name. The scroll panel is
                // enabled before ButtonDown is called on its TeldatiaLayerBase.
                ChangeText(chapterName, (string)args[0]);
                ChangeText(partName, (string)args[1]);
                L_Fighting_PVE_Scroll.gameObject.SetActive(true);
                L_Fighting_PVE_Scroll.GetComponent<TeldatiaLayerBase>().ButtonDown();
                break;
            case eMsgCode.FightingCrusade:
                L_Fighting_Crusade.gameObject.SetActive(true);
                break;
            case eMsgCode.FightingDestroy:
                L_Fighting_Destroy.gameObject.SetActive(true);
                break;
            case eMsgCode.FightingFail:
                L_Fighting_Fail.gameObject.SetActive(true);
                break;
            case eMsgCode.FightingShowdown:
                L_Fighting_Showdown.gameObject.SetActive(true);
                break;
            case eMsgCode.FightingVictory:
                L_Fighting_Victory.gameObject.SetActive(true);
                break;

            case eMsgCode.FightingFuMoHPBarEnabled:
                // args[0] must be a boxed bool, and it turns the level bar on or off.
                L_Fighting_Bar.gameObject.SetActive((bool)args[0]);
                break;
            case eMsgCode.FightingFuMoHPBar:
                TeldatiaLayerDefaultBar barLayerDefault = bar.GetComponent<TeldatiaLayerDefaultBar>();
                // args[0] is the fill as a float fraction. The label shows it rounded up to a
                // whole percent, so 0.423 gives CeilToInt(42.3) = 43 and the text "43".
                float _value = (float)args[0];
                barLayerDefault.barThumb = _value;

                TeldatiaUIText autxTemp = value.GetComponent<TeldatiaUIText>();
                autxTemp.textMember[0].attentionData = (Mathf.CeilToInt(_value * 100)).ToString();
                autxTemp.SetTextColorAndContent();
                break;
            case eMsgCode.FightingFuMoLv:
                // args[0] is passed as the argument for the LEVEL game text.
                ChangeText(lv, eGameText.LEVEL, args[0]);
                break;

            case eMsgCode.FightingFightingTip:
                string strTop = (string)args[0];
                string strBot = (string)args[1];

                // A top string of "-1" suppresses the tip entirely. The tip is also skipped if its
                // panel was not found in Awake.
                if (L_Fighting_FightingTip != null && strTop != "-1")
                {
                    // Each line is written to both its text and its textShadow child so the shadow
                    // copy matches.
                    ChangeText(L_Fighting_FightingTip.Find(@"text1/text"), strTop);
                    ChangeText(L_Fighting_FightingTip.Find(@"text1/textShadow"), strTop);
                    ChangeText(L_Fighting_FightingTip.Find(@"text2/text"), strBot);
                    ChangeText(L_Fighting_FightingTip.Find(@"text2/textShadow"), strBot);

                    L_Fighting_FightingTip.gameObject.SetActive(true);
                }
                break;

            case eMsgCode.FightingvsHpName:
                ChangeText(LhpText, (string)args[0]);
                ChangeText(RhpText, (string)args[1]);
                break;
            case eMsgCode.FinghtingvsIcon:
                // args[0] and args[1] are the left and right portrait assets, loaded into the
                // LhpPhto and RhpPhto objects in that order.
                GameObject leftImageObj = LhpPhto_Icon.Find(@"LhpPhto").gameObject;
                GameObject rightImageObj = RhpPhto_Icon.Find(@"RhpPhto").gameObject;


                TeldatiaThread.Start(
                    ChangeIconList(
                        new string[] { (string)args[0], (string)args[1] },
                        new GameObject[] { leftImageObj, rightImageObj },
                        false,
                        () =>
                        {
                            // After loading completes, every direct child of both portrait
                            // containers is put on the FightingUI layer; deeper descendants are
                            // not touched.
                            int LCHitTest = LayerMask.NameToLayer(@"FightingUI");
                            for (int i = 0; i < LhpPhto_Icon.GetChildCount(); i++)
                                LhpPhto_Icon.GetChild(i).gameObject.layer = LCHitTest;
                            for (int i = 0; i < RhpPhto_Icon.GetChildCount(); i++)
                                RhpPhto_Icon.GetChild(i).gameObject.layer = LCHitTest;
                        },
                        false
                    )
                );
                break;
            case eMsgCode.FinghtingvsHpBar:
                TeldatiaLayerDefaultBar leftHpLayerDefault = Lhp.GetComponent<TeldatiaLayerDefaultBar>();
                TeldatiaLayerDefaultBar rightHpLayerDefault = Rhp.GetComponent<TeldatiaLayerDefaultBar>();
                // args[0] and args[1] are the left and right fill values, assigned straight to
                // barThumb.
                leftHpLayerDefault.barThumb = (float)args[0];
                rightHpLayerDefault.barThumb = (float)args[1];
                break;

            case eMsgCode.FightingVs:
                L_Fighting_Vs.gameObject.SetActive(true);
                break;
        }
    }
}
