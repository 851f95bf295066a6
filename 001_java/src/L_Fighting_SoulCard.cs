/*
 * Shows a team's combo cards when FightingCombo arrives, using the same subscribe-in-Start,
 * unsubscribe-in-OnDestroy pattern as the other fighting widgets. The payload [int team_id, string
 * text, Object[] cards] selects the team's entry in every per-team array. The text goes to both
 * the main and black text, the three card prefabs fill three slots, and the team animator plays
 * its entry state.
 */
using UnityEngine;
using AssemblyCSharp;

public class L_Fighting_SoulCard : MonoBehaviour
{
    public Animator[] teams;
    public Transform[] cards1;
    public Transform[] cards2;
    public Transform[] cards3;
    public TeldatiaUIText[] texts;
    public TeldatiaUIText[] text_blacks;

    private IDataForGUI dc;
    /// <summary>
    /// Indexed by team_id, so only teams 0 and 1 have an entry state.
    /// </summary>
    private string[] stateNames = new string[2]{
        "in_1p",
        "in_2p"
    };

    void Start()
    {
        GUIModule guiModule = TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule;
        dc = guiModule.dataCenter;
        dc.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandler);
    }

    void OnDestroy()
    {
        dc.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandler);
    }

    protected void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        eMsgCode msgCode = (eMsgCode)iMsgCode;
        switch (msgCode)
        {
            case eMsgCode.FightingCombo:
                int team_id = (int)iObject[0];
                string text = (string)iObject[1];
                Object[] cards = (Object[])iObject[2];
                texts[team_id].textMember[0].attentionData = text;
                text_blacks[team_id].textMember[0].attentionData = text;
                Instantiate(cards[0], cards1[team_id]);
                Instantiate(cards[1], cards2[team_id]);
                Instantiate(cards[2], cards3[team_id]);

                teams[team_id].Play(stateNames[team_id]);
                break;
        }
    }
    /// <summary>
    /// Empties parent before adding, so each slot holds one card at a time. A null original yields
    /// an empty GameObject. The copy's world position, rotation and lossyScale are reapplied as
    /// local values, so the prefab's own transform becomes an offset within the slot.
    /// </summary>
    public GameObject Instantiate(Object original, Transform parent)
    {
        //先清空所有子物体
        foreach (Transform t in parent)
        {
            Destroy(t.gameObject);
        }


        // The one-argument call resolves to Object.Instantiate, not this two-argument overload.
        GameObject go = original == null ? new GameObject() : Instantiate(original) as GameObject;
        Vector3 p = go.transform.position;
        Quaternion r = go.transform.rotation;
        Vector3 s = go.transform.lossyScale;
        go.transform.parent = parent;
        go.transform.localPosition = p;
        go.transform.localRotation = r;
        go.transform.localScale = s;

        return go;
    }
}
