/*
 * Status panel for one battle member. It loads the member's small icon asynchronously and plays
 * queued status texts one at a time. SetMemberData stores the data and starts Init. Push and Clear
 * manage the text queue. Update dequeues only while state is 0, then plays "into" and moves to
 * state 1. OnNotifyFinish returns the state to 0, so later texts wait until it is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
//当前状态
public class L_Fighting_status : MonoBehaviour
{
    



    MemberData memberData;
    Animator animator;
    /// <summary>
    /// 0 means idle and ready for the next text; 1 means a text is showing.
    /// </summary>
    int state = 0;
    Queue<string> queue = new Queue<string>();
    TeldatiaUIText teldatiaUIText;


    void Awake()
    {
        animator = GetComponent<Animator>();
        teldatiaUIText = transform.Find("root/text").GetComponent<TeldatiaUIText>();
    }


    IEnumerator Init()
    {
        ITeldatiaAssetModule assets = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();


        string iconAssetID = string.Empty;


        #region 兼容附魔boss数据结构
        // The icon source is chosen in order: FuMo boss data, then enemy data, then the partner's
        // detail.
        if (memberData.getFuMoBossDataStruct() != null)
        {
            iconAssetID = memberData.getFuMoBossDataStruct().assetLittleIcon;
        }
        else if (memberData.getEnemyDataStruct() != null)
        {
            iconAssetID = memberData.getEnemyDataStruct().assetLittleIcon;
        }
        else
        {
            iconAssetID = memberData.partner.detail.assetLittleIcon;
        }
        #endregion
        



        List<string> assetIDList = new List<string>();
        assetIDList.Add(iconAssetID);
        List<TeldatiaAssetModule.TeldatiaWWW> waits = assets.LoadMany(assetIDList);


        // Polls once per frame and relies on the asset module removing finished loads from the
        // returned list.
        while (waits.Count > 0)
            yield return null;




        Transform picture_root = transform.Find("root/picture_root");
        // Removes any previous icon, so setting member data again replaces the icon rather than
        // stacking another.
        picture_root.RemoveAllChildren();


        GameObject icon = assets.Instantiate(iconAssetID, picture_root);
        // Puts the icon on the panel's layer so the same camera culling applies to it.
        icon.layer = gameObject.layer;
    }



    public void SetMemberData(MemberData memberData)
    {
        this.memberData = memberData;


        StartCoroutine(Init());
    }



    public void Push(string text)
    {
        queue.Enqueue(text);
    }



    public void Clear()
    {
        queue.Clear();
    }



    // Update is called once per frame
    void Update()
    {
        string text;


        switch (state)
        {
            case 0:
                // Shows one text per cycle; for example, three pushes need three "into" plays,
                // each ended by OnNotifyFinish.
                if (queue.Count > 0)
                {
                    text = queue.Dequeue();
                    teldatiaUIText.textMember[0].attentionData = text;
                    animator.Play("into");
                    state = 1;
                }
                break;
        }
    }



    void OnNotifyFinish()
    {
        state = 0;
    }
}
