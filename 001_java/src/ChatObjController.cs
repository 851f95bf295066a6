/*
 * Builds a scrolling chat list: one instance of the slide component's targetObject per message of
 * the current chat type, parented under movingTarget. Each frame, Update stacks the instances
 * downward by line-count spacing, recomputes the total height, applies mouse drag to movingTarget
 * and, unless a drag was detected, pins the list to its bottom. NewMsgIsComeing adds instances for
 * new messages and then UpdateChatListContent rewrites each one's attentionData from the chat
 * service.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聊天内容的滑动列表
/// </summary>
public class ChatObjController : MonoBehaviour
{
    /// <summary>
    /// Height of the visible area; content shorter than this never scrolls, and the largest scroll
    /// offset is total height minus this value.
    /// </summary>
    const float CanBeMove = 590;

    GameObject ChatContentObj;
    TeldatiaLayerSlideAndExtern mSlid;

    GameObject movingTargetObject; //滑屏内容绑定

    List<GameObject> ChatObjs = new List<GameObject>();

    ChatRoomMsgStruct[] CRMSarray = new ChatRoomMsgStruct[0];

    /// <summary>
    /// Vertical spacing indexed by a message's line count minus one, covering one to three lines.
    /// </summary>
    Vector3[] ObjDistances =
    {
        new Vector3(0,  90, 0),  //一行
        new Vector3(0, 105, 0),  //两行
        new Vector3(0, 120, 0) , //三行
    };

    DataModule DC;

    // Use this for initialization
    void Start()
    {
        if (this.movingTargetObject == null)
        {
            movingTargetObject = transform.FindTransform("movingTarget").gameObject;
        }
        if (this.mSlid == null)
        {
            mSlid = this.transform.GetComponent<TeldatiaLayerSlideAndExtern>();
        }
        if (this.ChatContentObj == null)
        {
            ChatContentObj = mSlid.targetObject;
        }


        // Turns off isSlide on the slide component; scrolling here is done by MoveObj moving
        // movingTarget.
        mSlid.isSlide = false;
        DC = (DataModule)(TeldatiaModuleManager.Instance.FindModule<DataModule>() as DataModule);
        NewMsgIsComeing();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.movingTargetObject == null)
        {
            movingTargetObject = transform.FindTransform("movingTarget").gameObject;
        }
        if (this.mSlid == null)
        {
            mSlid = this.transform.GetComponent<TeldatiaLayerSlideAndExtern>();
        }
        if (this.ChatContentObj == null)
        {
            ChatContentObj = mSlid.targetObject;
        }
        #region 滑屏调用
        SettingObjPosition();
        TotalHighe = GetTotalHight();
        MoveObj();
        // Until a drag moves more than 3 units, or after a drag hits the upper limit and clears
        // BeMoved, the list snaps to its end each frame so the newest messages stay in view.
        if (!BeMoved)
            MoveToEnd();
        #endregion


    }

    float TotalHighe;
    /// <summary>
    /// 获取总计高度
    /// </summary>
    /// <returns></returns>
    float GetTotalHight()
    {
        float tempHIGHT = 0;
        if (CRMSarray.Length == 0) return tempHIGHT;
        foreach (var data in CRMSarray)
        {
            // e.g. three messages of 1, 2 and 1 lines give 90 + 105 + 90 = 285.
            tempHIGHT += ObjDistances[data.GetLineCount() - 1].y;
        }
        return tempHIGHT;
    }


    /// <summary>
    /// 同步位置
    /// </summary>
    void SettingObjPosition()
    {
        // The first message sits at y 255 and each next one is placed below the previous by the
        // previous message's spacing; e.g. a two-line first message puts the second at y 150.
        Vector3 beginPostion = new Vector3(0, 255, 0);
        for (int i = 0; i < ChatObjs.Count; i++)
        {
            if (i == 0)
            {
                ChatObjs[i].transform.localPosition = beginPostion;
            }
            else
            {
                int beforIndex = i - 1;
                Vector3 tv = ChatObjs[beforIndex].transform.localPosition;
                tv -= ObjDistances[CRMSarray[beforIndex].GetLineCount() - 1];
                ChatObjs[i].transform.localPosition = tv;
            }
        }
    }


    eChatType nowChatType = eChatType.eCT_World;
    /// <summary>
    /// 更新聊天内容
    /// </summary>
    public void UpdateChatListContent()
    {
        CRMSarray = DC.chatRoomService.GetChatList(nowChatType);
        if (CRMSarray.Length <= 0) return;
        for (int i = 0; i < CRMSarray.Length; i++)
        {
            TeldatiaAdhesives evnenia = ChatObjs[i].GetComponent<TeldatiaAdhesives>();
            // Text is the sender id and the body joined by ';'.
            evnenia.attentionData = CRMSarray[i].fullFromUserID + ";" + CRMSarray[i].body;
        }
    }


    /// <summary>
    /// 新消息开始
    /// </summary>
    public void NewMsgIsComeing()
    {
        CRMSarray = DC.chatRoomService.GetChatList(nowChatType);
        // Only the shortfall is instantiated; a negative count creates nothing, and instances are
        // never removed when the list shrinks.
        int needCreateCount = (CRMSarray.Length - ChatObjs.Count);
        for (int i = 0; i < needCreateCount; i++)
        {
            GameObject obj = Instantiate(ChatContentObj, this.transform.position, Quaternion.identity) as GameObject;
            obj.transform.parent = movingTargetObject.transform;
            ChatObjs.Add(obj);
        }
        UpdateChatListContent();
    }

    void MoveObj()
    {
        if (Input.GetMouseButton(0) == false) return;
        if (TotalHighe < CanBeMove) return;

        Vector3 lp = movingTargetObject.transform.localPosition;

        float maxHight = TotalHighe - CanBeMove;

        // Carries the last frame's end point over as this frame's start, so disMove is the
        // movement since the previous frame.
        if (StartY != NowY) { StartY = NowY; }

        float ny = Input.mousePosition.y;
        if (Input.GetMouseButtonDown(0))//记录点击起始点
        {
            StartY = ny;
            NowY = ny;
        }

        if (Input.GetMouseButton(0))//记录滑动终点
        {
            NowY = Input.mousePosition.y;
        }

        float disMove = NowY - StartY;
        if (Mathf.Abs(disMove) > 3.0f)
        {
            BeMoved = true;
        }

        // At or below 0 downward drags are ignored; past the top the list clamps to maxHight and
        // clears BeMoved so it resumes following the end.
        if (lp.y <= 0 && disMove < 0)
        {
            return;
        }
        if (lp.y + disMove < 0)
        {
            movingTargetObject.transform.localPosition = Vector3.zero;
        }
        else if (lp.y + disMove > maxHight)
        {
            movingTargetObject.transform.localPosition = new Vector3(0, maxHight, 0);
            BeMoved = false;
        }
        else
            movingTargetObject.transform.localPosition += new Vector3(0, disMove, 0);

    }

    bool BeMoved = false;
    float StartY = 0;
    float NowY = 0;
    void MoveToEnd()
    {
        if (TotalHighe < CanBeMove) return;

        float maxHight = TotalHighe - CanBeMove;

        movingTargetObject.transform.localPosition = new Vector3(0, maxHight, 0);
    }
}
