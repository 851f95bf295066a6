/*
 * Drives the always-on game HUD: a top bar with player name, currencies, level and experience
 * ring, energy and spirit-power counters with recovery countdowns, a VIP digit badge and a
 * two-line chat bubble, plus a six-button bottom menu with lock icons, red-dot tips and tutorial
 * lights. DoStart must run first: it fills m_objectList through FindGameObject and
 * GetEnumFromString, draws everything once, wires button commands and subscribes OnMessageHandle
 * to DC. After that, DoGetMethod refreshes the countdowns, chat bubble and chapter deadline on
 * each call, and DC messages trigger targeted redraws. DoDestroy removes the subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using P31;
using UnityEngine;
using com.tencent.pandora;

/// <summary>
/// 基础界面 - Evnenia
/// </summary>
public class Evnenia_Global_PlayerInfo : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region 定义和成员 应该Object化

    /// <summary>
    /// 战力提示 - Key
    /// </summary>
    public const string keyOfRankOfFightingCapcity = "keyOfRankOfFightingCapcity";

    /// <summary>
    /// 游戏对象 - 枚举
    /// </summary>
    private enum eObjName
    {
        /// <summary>
        /// 无效
        /// </summary>
        None = -1,

        /// <summary>
        /// 基础底板
        /// </summary>
        background = 0,

        /// <summary>
        /// 玩家信息组
        /// </summary>
        playerInfoGroup,

        /// <summary>
        /// 锁住提示
        /// </summary>
        lockFunctionTip,

        /// <summary>
        /// 提示条字符
        /// </summary>
        tipBarText,

        /// <summary>
        /// 活动按钮
        /// </summary>
        activeBtn,

        /// <summary>
        /// 魂珠图标
        /// </summary>
        iconSoul,

        /// <summary>
        /// 金钱图标
        /// </summary>
        iconMoney,

        /// <summary>
        /// 充值币图标
        /// </summary>
        iconECoin,

        /// <summary>
        /// 玩家等级
        /// </summary>
        lv,

        /// <summary>
        /// 玩家头像
        /// </summary>
        playerIcon,

        /// <summary>
        /// 指向主角的头像按钮
        /// </summary>
        playerIconBtn,

        /// <summary>
        /// 经验值进度条
        /// </summary>
        expBar,

        /// <summary>
        /// 玩家名称
        /// </summary>
        playerName,

        /// <summary>
        /// 魂珠的数量
        /// </summary>
        soulStone,

        /// <summary>
        /// 金钱的数量
        /// </summary>
        money,

        /// <summary>
        /// 充值币的数量
        /// </summary>
        ecoin,

        /// <summary>
        /// 进步点碎片数量
        /// </summary>
        activeboll,

        /// <summary>
        /// 装备碎片数量
        /// </summary>
        equipfragment,

        /// <summary>
        /// 魂卡碎片数量
        /// </summary>
        soulcardfragment,

        /// <summary>
        /// 体力
        /// </summary>
        energyText,

        /// <summary>
        /// 体力数量
        /// </summary>
        energy,

        /// <summary>
        /// 体力进度条
        /// </summary>
        energyBar,

        /// <summary>
        /// 体力回复时间
        /// </summary>
        energyTime,

        /// <summary>
        /// 精神力
        /// </summary>
        spiritPowerText,

        /// <summary>
        /// 精神力数量
        /// </summary>
        spiritPower,

        /// <summary>
        /// 精神力进度条
        /// </summary>
        spiritPowerBar,

        /// <summary>
        /// 精神力回复时间
        /// </summary>
        spiritPowerTime,

        /// <summary>
        /// 购买等级个位
        /// </summary>
        viplv_1,

        /// <summary>
        /// Vip购买等级十位
        /// </summary>
        viplv_2,

        /// <summary>
        /// 购买等级背景
        /// </summary>
        Global_VipBg,

        /// <summary>
        /// 菜单按钮
        /// </summary>
        menuBtn,

        /// <summary>
        /// 菜单按钮提示
        /// </summary>
        menu,

        /// <summary>
        /// 聊天文字
        /// </summary>
        Text_content,

        /// <summary>
        /// 聊天文字2
        /// </summary>
        Text_content2,

        /// <summary>
        /// 聊天背景
        /// </summary>
        Chatbg,

        /// <summary>
        /// 商店按钮
        /// </summary>
        shopBtn,

        /// <summary>
        /// 商店按钮提示
        /// </summary>
        shop,

        /// <summary>
        /// 底部按钮组
        /// </summary>
        globalBtnGroup,

        /// <summary>
        /// 主页按钮提示
        /// </summary>
        globalBtnHome,

        /// <summary>
        /// 剧情按钮提示
        /// </summary>
        globalBtnStory,

        /// <summary>
        /// 伙伴按钮提示
        /// </summary>
        globalBtnRole,

        /// <summary>
        /// 武学按钮提示（伙伴按钮1）
        /// </summary>
        globalBtnWuYing,

        /// <summary>
        /// 符魔按钮提示（伙伴按钮2）
        /// </summary>
        globalBtnFuMo,

        /// <summary>
        /// 聚魂按钮提示（头像底下的按钮）
        /// </summary>
        globalBtnSoul,

        /// <summary>
        /// 对象个数
        /// </summary>
        MAX
    }


    /// <summary>
    /// 游戏对象 - 枚举
    /// </summary>
    private enum eObjMainBtnName
    {
        /// <summary>
        /// 无效
        /// </summary>
        None = -1,

        /// <summary>
        /// Index 0 of the two-slot array filled for each bottom button;
        /// SetGlobalButtonCommandAndGroup loads the normal icon asset into it.
        /// </summary>
        iconLight = 0,

        /// <summary>
        /// Index 1, which receives the dark icon asset; MAX (2) equals the length of the tempObj
        /// array built for each bottom button.
        /// </summary>
        iconDark,

        /// <summary>
        /// 对象个数
        /// </summary>
        MAX
    }
    
    /// <summary>
    /// 按钮组
    /// </summary>
    private ButtonGroup m_btnGroup;

    /// <summary>
    /// 锁住提示
    /// </summary>
    private bool isLockTiping = false;

    #region 对象赋值

    /// <summary>
    /// 游戏对象
    /// </summary>
    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    #endregion

    #endregion

    #region 公共函数

    /// <summary>
    /// 构造函数
    /// </summary>
    public Evnenia_Global_PlayerInfo()
        : base()
    {
        
    }

    /// <summary>
    /// Cached recovery time; TimeSpan.MaxValue is the sentinel for "not read yet", so one
    /// DoGetMethod pass reads DC once however many countdowns use it.
    /// </summary>
    System.TimeSpan m_span = System.TimeSpan.MaxValue;
    /// <summary>
    /// Lazily reads DC.remainRecoverEnergyTime on first use after a reset and returns the cached
    /// value afterwards; both the energy and the spirit-power countdown in DoGetMethod format this
    /// same span.
    /// </summary>
    System.TimeSpan GetSpan()
    {
        if(m_span == System.TimeSpan.MaxValue)
        {
            m_span = DC.remainRecoverEnergyTime;
        }
        return m_span;
    }
    /// <summary>
    /// Restores the sentinel so the next GetSpan call reads a fresh value from DC; DoGetMethod
    /// calls this at the end of each countdown pass.
    /// </summary>
    void ResetSpan()
    {
        m_span = System.TimeSpan.MaxValue;
    }

    /// <summary>
    /// 开始
    /// </summary>
    /// <param name="iTargetObject"></param>
    /// <param name="iDataCenter"></param>
    /// <param name="iAttentionData"></param>
    public void DoStart( GameObject iTargetObject, object iDataCenter, string iAttentionData )
    {
        // Must come before FindGameObject and every DC access, because DC and the later lookups
        // depend on the data centre passed in here.
        SetUpData( iDataCenter, string.Empty, null );
        FindGameObject( ref m_objectList, iTargetObject );

        // Fires the unread-mail and marquee commands at startup, before any display code runs;
        // neither needs m_objectList.
        ExceCommand( typeof( MailNumberOfUnreadCommand ).ToString() );

        ExceCommand( typeof( UI_Global_ShowMarquees ).ToString(), true );

        DC.tianMingService.initSectionSaveList();
        

        #region [天命章节限时活动] 检查是否拉取过数据
        // The SafeManager flag makes the limited-chapter list request go out only once, for as
        // long as the key stays set, however many times this HUD is started.
        if (!SafeManager.Instance.ContainsKey("TianMing_DailyChapterHaveRead"))
        {
            SafeManager.Instance.Set("TianMing_DailyChapterHaveRead", true);

            ExceCommand(typeof(ChapterLimitListRequestCommand).ToString());
        }
        #endregion

        // Seeds the chat-bubble timer so the first bubble change in DoGetMethod waits a full
        // Change_time (3000 ms) after start.
        lastChangeChatText = System.DateTime.Now;

        #region 界面显示设置
        // Initial draw order: static labels, player data, avatar, lock icons, then button
        // commands. SetGlobalButtonCommandAndGroup creates m_btnGroup, which UpdateGlobalBtnStatus
        // and UpdateTip need once the icon loads finish.
        DisplayStatic();
        DisplayPlayerInfo();
        UpdatePlayerIcon();
        UpdateGlobalBtnLock();
        SetGlobalButtonCommandAndGroup();
        #endregion

        #region 绑定事件

        // Clicks on the lockIcon child of each locked bottom button go to the On...ClickN
        // handlers, which show an unlock hint instead of opening the function. The Story button
        // gets no handler here.
        m_objectList[(int)eObjName.globalBtnHome].transform.Find("lockIcon").gameObject.AddComponent<EventHandlerBtnLogic>().OnClickHandler = OnBtnHomeClickN;
        m_objectList[(int)eObjName.globalBtnRole].transform.Find("lockIcon").gameObject.AddComponent<EventHandlerBtnLogic>().OnClickHandler = OnBtnRoleClickN;
        m_objectList[(int)eObjName.globalBtnWuYing].transform.Find("lockIcon").gameObject.AddComponent<EventHandlerBtnLogic>().OnClickHandler = OnBtnWuYingClickN;
        m_objectList[(int)eObjName.globalBtnFuMo].transform.Find("lockIcon").gameObject.AddComponent<EventHandlerBtnLogic>().OnClickHandler = OnBtnFuMoClickN;
        m_objectList[(int)eObjName.globalBtnSoul].transform.Find("lockIcon").gameObject.AddComponent<EventHandlerBtnLogic>().OnClickHandler = OnBtnSoulClickN;

        // From here on, DC messages reach OnMessageHandle until DoDestroy removes the handler.
        DC.OnMessageHandle += OnMessageHandle;
        #endregion

        // The chat bubble starts hidden; DoGetMethod shows it only after new chat content has
        // arrived.
        m_objectList[(int)eObjName.Chatbg].SetActive(false);

        // The maxima are read once at start. DoGetMethod compares live energy and spirit power
        // against these cached values, so a later change of the maximum in DC does not affect when
        // the countdowns hide.
        maxS = DC.maxSpiritPower;
        maxE = DC.maxEnergy;

        // The format string is fetched once and reused every tick; DoGetMethod fills it with
        // minutes and seconds, e.g. span 4:07 passes 4 and 7.
        TIME_FORMAT_MINUTE = DC.GetGameText(eGameText.TIME_FORMAT_MINUTE);

        // Starts the background request for the next free draw time only when the JyuHun
        // sub-function is already usable.
        if (DC.homePageService.CanUseSubFunction(eSubFunction.JyuHun))
        {
            DC.BackgroundResponseModule.StartBackgroundExecuteCmd(PacketType.NextFreeDrawTimeResPacket,
                typeof(NextFreeDrawTimeRequestCMD).ToString());
        }

    }

    /// <summary>
    /// Cached maximum spirit power; it stays -1 until DoStart runs.
    /// </summary>
    int maxS = -1;
    int maxE = -1;

    /// <summary>
    /// 倒计时格式
    /// </summary>
    string TIME_FORMAT_MINUTE = string.Empty;

    /// <summary>
    /// 执行获取数据
    /// </summary>
    /// <param name="iTargetObject"></param>
    /// <param name="iDataCenter"></param>
    /// <param name="iAttentionData"></param>
    public void DoGetMethod( GameObject iTargetObject, object iDataCenter, string iAttentionData )
    {
        // Redraws all player numbers on every call, then recomputes both countdown labels.
        DisplayPlayerInfo();
        #region 倒计时显示

        // At or above the cached maximum nothing is recovering, so the countdown label is cleared;
        // below it, e.g. energy 40 of 60, the remaining time is shown.
        if(DC.energy >= maxE)
        {
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.energyTime], false);
        }
        else
        {
            // Both branches use GetSpan, so when both stats are below maximum the span is read
            // from DC once and shared by the two labels.
            var span = GetSpan();
            ChangeText(string.Format(TIME_FORMAT_MINUTE, span.Minutes, span.Seconds), ref m_objectList[(int)eObjName.energyTime], false);
        }

        if(DC.spiritPower >= maxS)
        {
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.spiritPowerTime], false);
        }
        else
        {
            var span = GetSpan();
            ChangeText(string.Format(TIME_FORMAT_MINUTE, span.Minutes, span.Seconds), ref m_objectList[(int)eObjName.spiritPowerTime], false);
        }

        // Clears the cache so the next call shows a fresh remaining time instead of a frozen one.
        ResetSpan();

        #endregion

        // Runs the limited-chapter expiry check on every call.
        CheckChapterDeadline();

        // 聊天冒泡消息
        var tempNow = System.DateTime.Now;

        // 关掉聊天系统 关闭泡泡
        if(!CanPushChatContent)
        {
            ChatObjCtrl(false);
        }

        // The bubble changes at most once per Change_time. If nothing new has arrived since the
        // last shown text, the bubble hides; otherwise it shows the latest two lines. Either way
        // the timer restarts. Example: a message 1 s after the last change is shown 2 s later.
        if( (tempNow - lastChangeChatText).TotalMilliseconds > Change_time)
        {
            // Comparing only the first line is enough to detect new content, because every new
            // message rebuilds ChatContent with the sender name prefixed.
            if(OldChatContent == ChatContent)
            {
                ChatObjCtrl(false);
            }
            else
            {
                ChangeText(ChatContent, ref m_objectList[(int)eObjName.Text_content], false);
                ChangeText(ChatContent2, ref m_objectList[(int)eObjName.Text_content2], false);
                OldChatContent = ChatContent;
                ChatObjCtrl(true);
            }

            lastChangeChatText = System.DateTime.Now;
        }
    }

    /// <summary>
    /// Shows or hides both chat text lines and their background together, so the bubble never
    /// appears half drawn.
    /// </summary>
    void ChatObjCtrl(bool b)
    {
        m_objectList[(int)eObjName.Text_content].SetActive(b);
        m_objectList[(int)eObjName.Text_content2].SetActive(b);
        m_objectList[(int)eObjName.Chatbg].SetActive(b);
    }

    /// <summary>
    /// 执行销毁
    /// </summary>
    public void DoDestroy()
    {
        // Must mirror the subscription made in DoStart; otherwise DC would keep calling into a
        // destroyed HUD.
        DC.OnMessageHandle -= OnMessageHandle;
    }

    /// <summary>
    /// 接受消息通知的函数
    /// </summary>
    /// <param name="iMsgCode">事件类型</param>
    /// <param name="iSender">发送者</param>
    /// <param name="iObject">消息内容，由开发人员确保是否需要拆箱装箱处理，如果发送者直接传输目标类型对象，则不需要做转换即可获取使用</param>
    public void OnMessageHandle( int iMsgCode, string iSender, params object[] iObject )
    {
        // Message payloads arrive untyped in iObject, and each case casts element 0 or 1 to the
        // type its sender passes; a wrong type throws an invalid cast here.
        switch( (eMsgCode)iMsgCode )
        {
                #region 改变玩家信息
            case eMsgCode.UpdatePlayerInfo:
                DisplayPlayerInfo();
                break;
            #endregion

                #region 都开启功能 ，更新按钮锁状态
            case eMsgCode.OnFunctionUpdate:
                UpdateGlobalBtnLock();
                break;
            #endregion

                #region 打开或者关闭 背景
            case eMsgCode.ShowGlobalBackground:
                // iObject[0] is a boxed bool that toggles the full-screen background object.
                m_objectList[(int)eObjName.background].SetActive((bool)iObject[0]);
            break;
            #endregion

                #region 打开或者关闭 玩家信息
            case eMsgCode.OpenOrClosePlayerInfo:
                OpenOrClosePlayerInfo((bool)iObject[0]);
                break;
            #endregion

                #region 打开或者关闭 底部按钮
            case eMsgCode.OpenOrCloseGlobalButton:
                OpenOrCloseGlobalButton((bool)iObject[0]);
                break;
            #endregion

                #region 更新底部按钮状态
            case eMsgCode.UpdateGlobalBtnStatu:
                UpdateGlobalBtnStatus();
                break;
            #endregion

                #region 更新头像返回 
            case eMsgCode.ChangeIconOK:

                // The avatar is reloaded only when the first byte of the result is 0; any other
                // value leaves the current icon in place.
                if ((byte)iObject[0] == 0)
                {
                    UpdatePlayerIcon();
                }
            break;
            #endregion

                #region 更新大红点
            case eMsgCode.UpdateHomePageMessageCount:
                UpdateTip();
                break;

            case eMsgCode.TeachingTips:
                UpdateTipLight();
                break;
            #endregion

                #region 有新商城
            case eMsgCode.StoreProductListVersionRes:
                // A true flag marks the Billing function with an exclamation count of 1. The red
                // dot itself appears only on the next UpdateTip call.
                if ((bool)iObject[0])
                {
                        DC.homePageService.SetFunctionExclamation(eSubFunction.Billing, 1);
                }
                break;


            #endregion

                #region 更新VIP信息
            case eMsgCode.UpdateVipInfo:
                UpdateVip();
                break;
            #endregion

                #region 快捷提示条
            case eMsgCode.UpdateGlobalTipBar:
                OnRoleHomeClickN((string)iObject[0]);
                break;
            #endregion

                #region 广播
            #region 到达哪个章节
            case eMsgCode.Broadcast:
                {
                    // Broadcast payload: iObject[0] is a byte broadcast type and iObject[1] an int
                    // section id. Only ComboSkillOpenSection is handled, with a confirm-only
                    // dialog naming the section.
                    var type = (byte)iObject[0];
                    var sectionID = (int)iObject[1];
                    switch((eBroadcastType)type)
                    {
                    case eBroadcastType.ComboSkillOpenSection:
                        {
                        string tips = DC.GetGameText(eGameText.MSG_T_NEW_STORY_OPEN);
                        string contecnt = DC.GetGameText(eGameText.MSG_C_NEW_SECTION_OPEN,DC.GetSectionData(sectionID).sectionName);
                        DC.GetDialogController().ShowDialog(tips, contecnt, DC.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty,string.Empty, 0, isUseCancel:false);
                        }
                        break;
                    default: break;
                    }
                }
                break;
            #endregion

            #endregion

            #region 接受服务器下发的聊天内容
            // Server chat messages only rebuild the pending bubble text; DoGetMethod decides when
            // it is actually shown.
            case eMsgCode.GetChatRoomMsg:
                UpdateChatPushContent((ChatRoomMsgStruct)iObject[0]);
                break;
            #endregion

            // When this is turned off, UpdateChatPushContent ignores new messages and DoGetMethod
            // hides the bubble on each call.
            case eMsgCode.UpdateChatPushState:
                CanPushChatContent = (bool)iObject[0];
                break;

            case eMsgCode.FriendRankOfFightingCapacityOver:
                CheckCapacityOfFightAndShowOff();
                break;
        }
    }

    #region 聊天冒泡消息

    /// <summary>
    /// 上次改变聊天显示的时间
    /// </summary>
    System.DateTime lastChangeChatText;

    /// <summary>
    /// 冒泡的内容
    /// </summary>
    string ChatContent = string.Empty;
    /// <summary>
    /// Second bubble line; it holds the body text that did not fit on the first line.
    /// </summary>
    string ChatContent2 = string.Empty;
    // 上个显示了的字符
    string OldChatContent = string.Empty;
    /// <summary>
    /// 改变一次显示最小时间 3秒
    /// </summary>
    int Change_time = 3000;

    // 是否可以更新聊天内容
    bool CanPushChatContent = true;

    /// <summary>
    /// 更新玩家聊天的内容
    /// </summary>
    /// <param name="CRMS"></param>
    void UpdateChatPushContent(ChatRoomMsgStruct CRMS)
    {
        // 当前是否可以执行
        if (CRMS.type != 1)
            return;
        // 当前消息是否可以执行
        if (!CanPushChatContent)
            return;

        // Splits a type-1 chat message into two lines by display width: characters below 128 count
        // 1, others 2, and the count starts at 2, with the sender name counted first.
        string tempContent = string.Empty;
        string tempContent2 = string.Empty;
        // 长度
        int tempLength = 2;
        // 当前字体(1.第一行，2.第二行)
        int TempUIType = 0;
        
        // Example: sender "Bob" brings tempLength to 2 + 3 = 5 before any body text is counted.
        foreach (var o in CRMS.fromUserName)
        {
            tempLength += o < 128 ? 1 : 2;
        }

        foreach (var o in CRMS.body)
        {
            tempLength += o < 128 ? 1 : 2;

            if (TempUIType == 0)
            {
                tempContent += o;
            }
            else
            {
                tempContent2 += o;
            }

            if (tempLength >= 18)
            {
                if (TempUIType == 1)
                {
                    break;
                }
                TempUIType = 1;
                tempLength = 0;
            }
           
        }

        string tempChatContent = string.Format("<color=#ffcc22>[{0}]</color>{1}", CRMS.fromUserName, tempContent);

        ChatContent = tempChatContent;
        ChatContent2 = tempContent2;

    }

    #endregion

    /// <summary>
    /// Compares the stored limited-chapter window bounds, kept as ticks, with DC.Now. Once either
    /// bound has passed, it asks for a timing refresh.
    /// </summary>
    void CheckChapterDeadline()
    {
        //限时章节是否开启
        if (!DC.tianMingService.isShowActivityBook)
            return;

        // A zero bound means no window is stored, so nothing is checked until both bounds are set.
        if (DC.deadlineService.chapterLimitCheckStart == 0)
            return;

        if (DC.deadlineService.chapterLimitCheckEnd == 0)
            return;

        // The test fires when either bound is already earlier than now, i.e. as soon as the window
        // has started and again once it has ended, provided new bounds have been stored in
        // between.
        if (DC.deadlineService.chapterLimitCheckStart < DC.Now.Ticks || DC.deadlineService.chapterLimitCheckEnd < DC.Now.Ticks)
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)MessageTransmitter.AskRefreshTiming);

            // Zeroing both bounds makes the refresh message go out once per stored window instead
            // of on every DoGetMethod call.
            DC.deadlineService.chapterLimitCheckStart = 0;
            DC.deadlineService.chapterLimitCheckEnd = 0;
        }
    }

    #region 显示服务包信息

    /// <summary>
    /// 显示静态内容
    /// </summary>
    void DisplayStatic()
    {
        // Fixed labels are filled once from game text in DoStart; DisplayPlayerInfo does not touch
        // them.
        ChangeText(DC.GetGameText(eGameText.ENERGY), ref m_objectList[(int)eObjName.energyText], false);
        ChangeText(DC.GetGameText(eGameText.SPIRIT_POWER), ref m_objectList[(int)eObjName.spiritPowerText], false);
        ChangeText(DC.GetGameText(eGameText.MENU), ref m_objectList[(int)eObjName.menu], false);

        // The activity button is visible only while the web-activity switch is on, but its command
        // is bound either way.
        m_objectList[(int)eObjName.activeBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
        m_objectList[(int)eObjName.activeBtn].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Option_Activity).ToString());

    }

    /// <summary>
    /// 显示玩家数据
    /// </summary>
    void DisplayPlayerInfo()
    {
        #region 玩家信息
        ChangeText(DC.playerName, ref m_objectList[(int)eObjName.playerName], false);
        ChangeText(DC.ecoin.ToString(), ref m_objectList[(int)eObjName.ecoin], false);
        ChangeText(DisplayNumToChinese(DC.money), ref m_objectList[(int)eObjName.money], false);
        ChangeText(DisplayNumToChinese(DC.activeBoll), ref m_objectList[(int)eObjName.soulStone], false);
        #endregion

        #region 材料数量
        // Writes an item's amount into a label and shows "0" when DC has no such item.
        System.Action<int, GameObject> TempUpName = (iItemId, iObj) =>
        {
            var item = DC.GetItem(iItemId);
            if (item == null)
            {
                ChangeText("0", ref iObj, false);
            }
            else
            {
                ChangeText(item.amount.ToString(), ref iObj, false);
            }
        };
        // The two item ids stand for the soul-card and equipment fragment counts named by the
        // target labels.
        TempUpName(500024, m_objectList[(int)eObjName.soulcardfragment]);
        TempUpName(500025, m_objectList[(int)eObjName.equipfragment]);

        #endregion

        // The detail redraws run after the text fields and also apply VIP visibility, so one
        // DisplayPlayerInfo call refreshes the whole top bar.
        UpdateLvAndExp();

        UpdateEnergy();

        UpdateSpiritPower();

        UpdateVip();
    }

    /// <summary>
    /// 转换数字为 中文显示
    /// </summary>
    /// <param name="_Num"></param>
    /// <returns></returns>
    string DisplayNumToChinese(int _Num)
    {
        // Shortens a number to a single unit without rounding: 123456789 gives "1" plus the
        // hundred-million text, 56789 gives "5" plus the ten-thousand text, 9999 stays "9999".
        string tempReturn = string.Empty;

        string Num_Wan = DC.GetGameText(eGameText.TEN_THOUSAND);
        string Num_Yi = DC.GetGameText(eGameText.ONE_HUNDREND_MILLION);

        int tempContent = 0;
        int tempContent2 = 0;

        int temp = 0;

        // Hundred-million units take precedence. The ten-thousand part is taken from the
        // remainder, so 100050000 shows only "1" plus the hundred-million text.
        temp = _Num % _hunMillion;
        tempContent2 = _Num / _hunMillion;
        tempContent = temp / _tenThousand;

        if (tempContent2 != 0) { 
            tempReturn += tempContent2;
            tempReturn += Num_Yi;
        }
        else if (tempContent != 0)
        {
            tempReturn += tempContent;
            tempReturn += Num_Wan;
        }
        else
        {
            tempReturn += _Num;
        }

        return tempReturn;
    }

    /// <summary>
    /// Divisors used by DisplayNumToChinese: one hundred million and ten thousand.
    /// </summary>
    int _hunMillion = 100000000;
    int _tenThousand = 10000;
    #endregion

    #region 按钮事件处理

    /// <summary>
    /// 提示显示时间
    /// </summary>
    float _tipShowTime = 1.3f;

    /// <summary>
    /// 主页面提示
    /// </summary>
    /// <param name="iValue"></param>
    void OnBtnHomeClickN(int iValue)
    {
        // While a tip is already showing, isLockTiping is true and further clicks are ignored
        // until tipShow finishes.
        if (!isLockTiping)
            TeldatiaThread.Start(tipShow(DC.GetGameText(eGameText.UNLOCK_TIP_INFO, DC.GetGameText(eGameText.ONE), DC.GetGameText(eGameText.ONE)), _tipShowTime));
    }

    void OnBtnRoleClickN(int iValue)
    {
        if (!isLockTiping)
            TeldatiaThread.Start(tipShow(DC.GetGameText(eGameText.UNLOCK_TIP_INFO, DC.GetGameText(eGameText.ONE), DC.GetGameText(eGameText.ONE)), _tipShowTime));
    }

    void OnBtnWuYingClickN(int iValue)
    {
        // Makes the tip panel visible even when a tip is already running, in which case no new
        // text is set.
        m_objectList[(int)eObjName.lockFunctionTip].gameObject.SetActive(true);

        if (!isLockTiping)
            TeldatiaThread.Start(tipShow(DC.GetGameText(eGameText.UNLOCK_TIP_INFO, DC.GetGameText(eGameText.THREE), DC.GetGameText(eGameText.ONE)), _tipShowTime));
    }

    void OnBtnFuMoClickN(int iValue)
    {
        if (!isLockTiping)
            TeldatiaThread.Start(tipShow(DC.GetGameText(eGameText.UNLOCK_TIP_INFO, DC.GetGameText(eGameText.TWO), DC.GetGameText(eGameText.SEVEN)), _tipShowTime));
    }

    void OnBtnSoulClickN(int iValue)
    {
        if (!isLockTiping)
            TeldatiaThread.Start(tipShow(DC.GetGameText(eGameText.UNLOCK_TIP_INFO, DC.GetGameText(eGameText.ONE), DC.GetGameText(eGameText.EIGHT)), _tipShowTime));
    }

    void OnRoleHomeClickN(string _value)
    {
        if (!isLockTiping)
            TeldatiaThread.Start(tipShow(_value, _tipShowTime));
    }

    /// <summary>
    /// 提示彈出
    /// </summary>
    /// <param name="_value"></param>
    /// <param name="_delay"></param>
    /// <returns></returns>
    private IEnumerator tipShow(string _value, float _delay)
    {
        // Raises the lock and shows the panel with the text, waits _tipShowTime seconds (1.3 by
        // default), then clears the text, hides the panel and releases the lock, so only one tip
        // runs at a time.
        isLockTiping = true;
        m_objectList[(int)eObjName.lockFunctionTip].gameObject.SetActive(true);
        ChangeText(_value, ref m_objectList[(int)eObjName.tipBarText], false);
        yield return new WaitForSeconds(_delay);
        ChangeText(string.Empty, ref m_objectList[(int)eObjName.tipBarText], false);
        m_objectList[(int)eObjName.lockFunctionTip].gameObject.SetActive(false);
        isLockTiping = false;
    }

    #endregion

    #region 状态改变 图片更新

    /// <summary>
    /// 更新玩家头像
    /// </summary>
    void UpdatePlayerIcon()
    {
        // Falls back to the default soul-card icon when DC.playerIcon matches no goods entry.
        var icon = EquipItemProxy.GetGoods(DC.playerIcon);

        var tempObj1 = new GameObject[] { m_objectList[(int)eObjName.playerIcon] };
        string _iconPath = "soulcard_icon_default";
        if (icon != null)
        {
            _iconPath = icon.GetDetailProxy().assetLittleIcon;
        }

        // The icon is loaded asynchronously into the one-element array, and the callback copies
        // whatever object ends up in tempObj1[0] back into m_objectList.
        TeldatiaThread.Start(ChangeIconList(new string[] { _iconPath }, tempObj1, false, () =>
        {
            m_objectList[(int)eObjName.playerIcon] = tempObj1[0];
        }));
    }

    /// <summary>
    /// 更新玩家等级和主角经验条
    /// </summary>
    void UpdateLvAndExp()
    {
        #region 更新等级
        ChangeText(DC.playerLevel.ToString(), ref m_objectList[(int)eObjName.lv], false);
        #endregion

        #region 更新经验条
        TeldatiaCustomRing tempRing = (TeldatiaCustomRing)m_objectList[(int)eObjName.expBar].GetComponent<TeldatiaCustomRing>();

        // Guards the division: a maximum of 0 or less shows an empty ring instead of dividing by
        // zero.
        if (DC.playerMaxExp > 0)
        {
            tempRing.progress = (float)DC.playerExp / (float)DC.playerMaxExp;
        }
        else
        {
            tempRing.progress = 0;
        }
        #endregion
    }

    /// <summary>
    /// 更新体力和体力条
    /// </summary>
    void UpdateEnergy()
    {
        #region 体力更新
        // Energy within the limit prints as current/max. Above it, the label turns bold and the
        // current value is wrapped in the yellow colour text.
        if (DC.energy <= DC.maxEnergy)
        {
            ChangeText(DC.GetGameText(eGameText.DIVIDE, DC.energy, DC.maxEnergy)
                , ref m_objectList[(int)eObjName.energy], false);
        }
        else
        {
            m_objectList[(int)eObjName.energy].GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
            ChangeText(DC.GetGameText(eGameText.DIVIDE,
                DC.GetGameText(eGameText.COLOR_YELLOW, DC.energy),
                DC.maxEnergy)
                , ref m_objectList[(int)eObjName.energy], false);
        }

        //条
        TeldatiaLayerDefaultBar tempBar = (TeldatiaLayerDefaultBar)m_objectList[(int)eObjName.energyBar].GetComponent<TeldatiaLayerDefaultBar>();

        // The bar fraction is not clamped, so energy 120 of 100 sets barThumb to 1.2; a maximum of
        // 0 or less sets 0.
        if (DC.maxEnergy > 0)
        {
            tempBar.barThumb = (float)DC.energy / (float)DC.maxEnergy;
        }
        else
        {
            tempBar.barThumb = 0;
        }

        #endregion
    }

    /// <summary>
    /// 更新精神力和精神力条
    /// </summary>
    void UpdateSpiritPower()
    {
        #region 精神力更新
        if (DC.spiritPower <= DC.maxSpiritPower)
        {
            ChangeText(DC.GetGameText(eGameText.DIVIDE, DC.spiritPower, DC.maxSpiritPower)
                , ref m_objectList[(int)eObjName.spiritPower], false);
        }
        else
        {
            m_objectList[(int)eObjName.spiritPower].GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
            ChangeText(DC.GetGameText(eGameText.DIVIDE,
                DC.GetGameText(eGameText.COLOR_YELLOW, DC.spiritPower),
                DC.maxSpiritPower)
                , ref m_objectList[(int)eObjName.spiritPower], false);
        }

        //条
        TeldatiaLayerDefaultBar tempBar = (TeldatiaLayerDefaultBar)m_objectList[(int)eObjName.spiritPowerBar].GetComponent<TeldatiaLayerDefaultBar>();

        if (DC.maxSpiritPower > 0)
        {
            tempBar.barThumb = (float)DC.spiritPower / (float)DC.maxSpiritPower;
        }
        else
        {
            tempBar.barThumb = 0;
        }

        #endregion
    }

    void UpdateVip()
    {
        // With the store-exchange switch off, all VIP digit objects are hidden and nothing else is
        // drawn.
        if (!DC.functionStateService.isStoreExchangeCode)
        {
            m_objectList[(int)eObjName.viplv_1].SetActive(false);
            m_objectList[(int)eObjName.viplv_2].SetActive(false);
            m_objectList[(int)eObjName.Global_VipBg].SetActive(false);
            return;
        }

        // Splits the VIP level into digits. For 12: ones = 2, tens = (12 - 2) / 10 % 10 = 1. Only
        // the ones and tens digits are drawn.
        int tempDC_vip = DC.vip;
        int tempLv_1 = tempDC_vip % 10;
        int tempLv_2 = ((tempDC_vip - tempLv_1) / 10) % 10;
        int tempLv_3 = (tempDC_vip / 100);

        // Two-digit levels use viplv_2, where lvNum1 shows the tens digit and lvNum2 the ones
        // digit. Levels 0 to 9 use viplv_1 alone.
        if (tempDC_vip >= 10)
        {
            m_objectList[(int)eObjName.viplv_1].SetActive(false);
            m_objectList[(int)eObjName.viplv_2].SetActive(true);

            // Each digit moves the main texture horizontally by a tenth of its width per unit, so
            // digit 2 sets an x offset of 0.2.
            Vector2 TempTiling = new Vector2(tempLv_1 / 10f, 0);
            m_objectList[(int)eObjName.viplv_2].transform.FindChild("lvNum2").gameObject.renderer.material.SetTextureOffset("_MainTex", TempTiling);

            TempTiling = new Vector2(tempLv_2 / 10f, 0);
            m_objectList[(int)eObjName.viplv_2].transform.FindChild("lvNum1").gameObject.renderer.material.SetTextureOffset("_MainTex", TempTiling);
        }
        else
        {
            // Single-digit levels hide the two-digit badge and shift lvNum1 by ones / 10, e.g. 7
            // gives 0.7.
            m_objectList[(int)eObjName.viplv_1].SetActive(true);
            m_objectList[(int)eObjName.viplv_2].SetActive(false);

            Vector2 TempTiling = new Vector2(tempLv_1 / 10f, 0);
            m_objectList[(int)eObjName.viplv_1].transform.FindChild("lvNum1").gameObject.renderer.material.SetTextureOffset("_MainTex", TempTiling);


        }
    }

    #endregion

    #region 底部按钮组

    /// <summary>
    /// 设置底部按钮组的响应
    /// </summary>
    void SetGlobalButtonCommandAndGroup()
    {
        
        // Builds the ButtonGroup from the six bottom buttons. Each button gets its command, a
        // tutorial component and its two icons loaded asynchronously.
        m_btnGroup = m_objectList[(int)eObjName.globalBtnGroup].GetComponent<ButtonGroup>();
        // Counts the pending icon loads. Every completion callback decrements it, and when it
        // reaches 0 the selected button and red dots are drawn, after m_btnGroup has its members.
        int count = 6;
        GroupMember[] m_groupMembers = new GroupMember[count];

        System.Action _changeIconFinish = () =>
        {
            if ((--count) == 0)
            {
                UpdateGlobalBtnStatus();
                UpdateTip();
            }
        };

        System.Action<eObjName, eSubFunction, string> TempSetFunction = (_iObjEnum, _iGameFunctionEnum, _iCommand) =>
        {
            // The array slot comes from enum order: globalBtnHome sits right after globalBtnGroup,
            // so Home gets 0 and Soul gets 5. Reordering eObjName breaks this mapping.
            int index = (int)_iObjEnum - (int)(eObjName.globalBtnGroup) - 1;
            m_groupMembers[index] = new GroupMember();
            m_groupMembers[index].groupObject = m_objectList[(int)_iObjEnum];
            m_groupMembers[index].groupObject.GetComponent<ButtonExternBase>().SetCommand(_iCommand);

            // Adds the tutorial component only if it is missing, so a second call does not stack
            // duplicates.
            if (!m_groupMembers[index].groupObject.GetComponent<Evnenia_Global_Tutorial_Btn>()){ 
                m_groupMembers[index].groupObject.AddComponent<Evnenia_Global_Tutorial_Btn>();
            }
           
            // The two slots are filled by name through GetEnumMainBtnFromString: iconLight goes to
            // 0, iconDark to 1.
            GameObject[] tempObj = new GameObject[2];

            FindGameObject(ref tempObj, m_objectList[(int)_iObjEnum], GetEnumMainBtnFromString);

            // 图标
            TeldatiaThread.Start(ChangeIconList(new string[] { DC.homePageService.GetMainBtnAssetID(_iGameFunctionEnum), DC.homePageService.GetMainBtnDarkAssetID(_iGameFunctionEnum) }, new GameObject[]{
                tempObj[0],
                tempObj[1],
            }, false, _changeIconFinish));
        };

        TempSetFunction(eObjName.globalBtnHome, eSubFunction.Home, typeof(UI_Global_Home).ToString());
        TempSetFunction(eObjName.globalBtnStory, eSubFunction.TiamMain, typeof(UI_Global_Story).ToString());
        TempSetFunction(eObjName.globalBtnRole, eSubFunction.Partner, typeof(UI_Global_Role).ToString());
        TempSetFunction(eObjName.globalBtnWuYing, eSubFunction.WuYing, typeof(UI_Global_WuYing).ToString());
        TempSetFunction(eObjName.globalBtnFuMo, eSubFunction.FuMo, typeof(UI_Global_FuMo).ToString());
        TempSetFunction(eObjName.globalBtnSoul, eSubFunction.JyuHun, typeof(UI_Global_Soul).ToString());

        // The members are handed over at once, before any icon callback can reach
        // UpdateGlobalBtnStatus, which iterates m_btnGroup.groupMs.
        m_btnGroup.SetGroupObject(m_groupMembers);

        m_objectList[(int)eObjName.menuBtn].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Menu).ToString());
        m_objectList[(int)eObjName.shop].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Option_Store_AndSetKeyFromMenu).ToString());

        if (!m_objectList[(int)eObjName.menuBtn].GetComponent<Evnenia_Global_Tutorial_Btn>())
        {
            m_objectList[(int)eObjName.menuBtn].AddComponent<Evnenia_Global_Tutorial_Btn>();
        }

        // The avatar button is pointed at the player review screen.
        m_objectList[(int)eObjName.playerIconBtn].GetComponent<OpenReviewBtnLogic>().Target = OpenReviewBtnLogic.eTarget.GoToPlayerReview;
        
    }

    /// <summary>
    /// 更新底部菜单，显示选择
    /// </summary>
    void UpdateGlobalBtnStatus()
    {
        // SafeManager may hold a command to return to. If it matches a bottom button's command,
        // that button is marked selected and the command runs. UI_Global_FuYing has no button but
        // still runs. Anything else, or no command, deselects every button.
        var TempCommand = (string)SafeManager.Instance.Get("UI_Global_Back_Command", string.Empty);
        if (TempCommand != string.Empty)
        {
            foreach (var item in m_btnGroup.groupMs)
            {
                // Only the first matching member is selected and executed; the method then returns
                // without touching the others.
                if (item.groupObject.GetComponent<ButtonExternBase>().command == TempCommand)
                {
                    item.groupStatus = true;
                    ExceCommand(TempCommand);
                    TeldatiaDebug.Log("___________________" + item.groupObject.name + ":" + TempCommand);
                    return;
                }
            }

            // Runs after the loop, so it is reached only when no bottom button carries this
            // command.
            if (TempCommand == typeof(UI_Global_FuYing).ToString())
            {
                ExceCommand(TempCommand);
                return;
            }
        }

        // Reached when there is no stored command or it matched nothing; every button is then
        // shown unselected.
        m_btnGroup.SetAllGroupStatus(false);
    }

    /// <summary>
    /// 更新底部菜单，锁状态
    /// </summary>
    void UpdateGlobalBtnLock()
    {
        // A button's lockIcon is active exactly while DC reports its sub-function as unusable. The
        // click handlers bound in DoStart sit on that icon, so they respond only while it is
        // shown.
        System.Action<eObjName, eSubFunction> TempJudgeOpenorClose = (iEObjName, iEGameFunc) =>
        {
            //还没开启的功能显示锁
            m_objectList[(int)iEObjName].transform.Find("lockIcon").gameObject.SetActive(!DC.CanUseSubFunction(iEGameFunc));
        };

        TempJudgeOpenorClose(eObjName.globalBtnStory, eSubFunction.TiamMain);
        TempJudgeOpenorClose(eObjName.globalBtnRole, eSubFunction.Partner);
        TempJudgeOpenorClose(eObjName.globalBtnWuYing, eSubFunction.WuYing);
        TempJudgeOpenorClose(eObjName.globalBtnFuMo, eSubFunction.FuMo);
        TempJudgeOpenorClose(eObjName.globalBtnSoul, eSubFunction.JyuHun);
        TempJudgeOpenorClose(eObjName.globalBtnHome, eSubFunction.Home);

    }

    /// <summary>
    /// 更新Tip显示
    /// </summary>
    void UpdateTip()
    {
        // Reads each function's exclamation count and shows its marker when the count is above 0.
        // Home, FuMo and Billing use "tip"; Story and Role use "new"; WuYing and JyuHun also print
        // the count.
        Action<eObjName, eSubFunction> ActionUpdateTip = (iEObjName, iESubFunc) =>
        {
            var value = DC.homePageService.GetFunctionExclamation(iESubFunc);
            switch (iESubFunc)
            {
                case eSubFunction.Home:
                    m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject.SetActive(value > 0);
                    break;

                case eSubFunction.TiamMain:
                    {
                        m_objectList[(int)iEObjName].transform.FindTransform("new").gameObject.SetActive(value > 0);
                    }
                    break;

                case eSubFunction.Partner:
                    {
                        m_objectList[(int)iEObjName].transform.FindTransform("new").gameObject.SetActive(value > 0);
                    }
                    break;

                case eSubFunction.WuYing:
                    {
                        m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject.SetActive(value > 0);
                        GameObject tempText = m_objectList[(int)iEObjName].transform.FindTransform("text").gameObject;
                        ChangeText(value.ToString(), ref tempText, false);
                    }
                    break;

                case eSubFunction.FuMo:
                    {
                        m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject.SetActive(value > 0);
                    }
                    break;

                case eSubFunction.JyuHun:
                    {
                        m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject.SetActive(value > 0);
                        GameObject tempText = m_objectList[(int)iEObjName].transform.FindTransform("text").gameObject;
                        ChangeText(value.ToString(), ref tempText, false);
                    }
                    break;

                // The menu dot combines three functions: it shows if Backpack, Mail or Billing has
                // a count above 0.
                case eSubFunction.Menu:
                    {
                        var vale1 = DC.homePageService.GetFunctionExclamation(eSubFunction.Backpack);
                        var value2 = DC.homePageService.GetFunctionExclamation(eSubFunction.Mail);
                        var value3 = DC.homePageService.GetFunctionExclamation(eSubFunction.Billing);
                        m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject.SetActive((vale1 > 0) || (value2 > 0) || (value3 > 0)); 

                    }
                    break;

                case eSubFunction.Billing:
                    {
                        var value3 = DC.homePageService.GetFunctionExclamation(eSubFunction.Billing);
                        m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject.SetActive(value3 > 0);
                    }
                    break;

                default: break;
            }

        };

        ActionUpdateTip(eObjName.globalBtnHome, eSubFunction.Home);
        ActionUpdateTip(eObjName.globalBtnStory, eSubFunction.TiamMain);
        ActionUpdateTip(eObjName.globalBtnRole, eSubFunction.Partner);
        ActionUpdateTip(eObjName.globalBtnWuYing, eSubFunction.WuYing);
        ActionUpdateTip(eObjName.globalBtnFuMo, eSubFunction.FuMo);
        ActionUpdateTip(eObjName.globalBtnSoul, eSubFunction.JyuHun);
        ActionUpdateTip(eObjName.menuBtn, eSubFunction.Menu);
        ActionUpdateTip(eObjName.shopBtn, eSubFunction.Billing);
    }

    /// <summary>
    /// 更新提示灯显示
    /// </summary>
    void UpdateTipLight()
    {
        // Toggles each button's "tipLight" child from the teaching-tip state of its function; the
        // shop button is not included.
        Action<eObjName, eSubFunction> ActionUpdateTip = (iEObjName, iESubFunc) =>
        {
            var status = DC.homePageService.isMianFunctionTeachingTips(iESubFunc);
            m_objectList[(int)iEObjName].transform.FindTransform("tipLight").gameObject.SetActive(status);
        };

        ActionUpdateTip(eObjName.globalBtnHome, eSubFunction.Home);
        ActionUpdateTip(eObjName.globalBtnStory, eSubFunction.TiamMain);
        ActionUpdateTip(eObjName.globalBtnRole, eSubFunction.Partner);
        ActionUpdateTip(eObjName.globalBtnWuYing, eSubFunction.WuYing);
        ActionUpdateTip(eObjName.globalBtnFuMo, eSubFunction.FuMo);
        ActionUpdateTip(eObjName.globalBtnSoul, eSubFunction.JyuHun);
        ActionUpdateTip(eObjName.menuBtn, eSubFunction.Menu);
    }

    #endregion

    #region 打开或者关闭

    /// <summary>
    /// 打开或者关闭玩家信息
    /// </summary>
    /// <param name="iIsOpen"></param>
    void OpenOrClosePlayerInfo(bool iIsOpen)
    {
        m_objectList[(int)eObjName.playerInfoGroup].SetActive(iIsOpen);
    }

    /// <summary>
    /// 打开或者关闭底部按钮组
    /// </summary>
    /// <param name="iIsOpen"></param>
    void OpenOrCloseGlobalButton(bool iIsOpen)
    {
        m_objectList[(int)eObjName.globalBtnGroup].SetActive(iIsOpen);
    }

    #endregion

    #region 战力炫耀

    /// <summary>
    /// 检查是否需要显示战力炫耀
    /// </summary>
    private void CheckCapacityOfFightAndShowOff()
    {
        // Compares the current fighting capacity and friend ranking with stored values, and runs
        // the show-off message only when all three conditions hold.
        int value;
        short oldValue, newValue;
        bool isNewRank, isCanUseSubFunction, isHighest;

        var series = DC.partnerService;

        value = series.GetFightingCapacity();
        // Capacity must be strictly above the recorded highest; an equal value does not count.
        isHighest = value > series.GetHighestOfFightingCapacity();

        oldValue = DC.friendsService.GetRankOfFightingCapacity(RankDataFrom.LastTimeLogin);
        newValue = DC.friendsService.GetRankOfFightingCapacity(RankDataFrom.ThisTimeLogin);
        // A new rank means the stored rank number from the last login is larger than the current
        // one, e.g. 5 to 3.
        isNewRank = oldValue > newValue;

        isCanUseSubFunction = DC.CanUseSubFunction(eSubFunction.PartnerEquip);
        // This login's rank is saved as the last-login rank before the decision, whether or not
        // the message shows, so the same rank change triggers at most once.
        DC.friendsService.SetRankOfFightingCapacity(RankDataFrom.LastTimeLogin, newValue);

        // The current capacity value is passed as the command argument.
        if (isHighest && isNewRank && isCanUseSubFunction)
        {
            ExceCommand(typeof(UI_LineShowOffMessage).ToString(), value);
        }
    }

    #endregion

    #endregion

    #region 私有成员

    /// <summary>
    /// 得到主按键枚举
    /// </summary>
    /// <param name="iObjectName"></param>
    /// <returns></returns>
    int GetEnumMainBtnFromString(string iObjectName)
    {
        // Maps child names to eObjMainBtnName indices for FindGameObject; any other name gives
        // None (-1).
        eObjMainBtnName tempEnum;

        switch (iObjectName)
        {
            case "iconLight": tempEnum = eObjMainBtnName.iconLight; break;
            case "iconDark": tempEnum = eObjMainBtnName.iconDark; break;

            default: tempEnum = eObjMainBtnName.None; break;
        }

        return (int)tempEnum;
    }

    /// <summary>
    /// 根据名称获取对象枚举
    /// </summary>
    /// <param name="iObjectName">对象名称</param>
    /// <returns>对象枚举</returns>
    protected override int GetEnumFromString(string iObjectName)
    {
        // Maps scene object names to eObjName indices so FindGameObject can place each found
        // object into m_objectList. Renaming an object in the scene needs a matching change here.
        eObjName tempEnum;

        switch (iObjectName)
        {
            #region 主界面
            case "L_Global_Black": tempEnum = eObjName.background; break;
            case "V_Global_PayerInfo": tempEnum = eObjName.playerInfoGroup; break;
            case "L_Global_Caveat": tempEnum = eObjName.lockFunctionTip; break;
            case "barText": tempEnum = eObjName.tipBarText; break;
            case "activityBtnN01": tempEnum = eObjName.activeBtn; break;
            case "soul_icon": tempEnum = eObjName.iconSoul; break;
            case "coin_icon": tempEnum = eObjName.iconMoney; break;
            case "ecoin_icon": tempEnum = eObjName.iconECoin; break;
            case "lv": tempEnum = eObjName.lv; break;
            case "playerIcon": tempEnum = eObjName.playerIcon; break;
            case "playerIconTop": tempEnum = eObjName.playerIconBtn; break;
            case "expBar": tempEnum = eObjName.expBar; break;
            case "playerName": tempEnum = eObjName.playerName; break;
            case "soulStone": tempEnum = eObjName.soulStone; break;
            case "money": tempEnum = eObjName.money; break;
            case "ecoin": tempEnum = eObjName.ecoin; break;

            // The numbered text objects carry the material counts, with NumText1 and NumText2
            // written by DisplayPlayerInfo.
            case "NumText0": tempEnum = eObjName.activeboll; break;
            case "NumText1": tempEnum = eObjName.equipfragment; break;
            case "NumText2": tempEnum = eObjName.soulcardfragment; break;

            case "energyText": tempEnum = eObjName.energyText; break;
            case "energy": tempEnum = eObjName.energy; break;
            case "energyBar": tempEnum = eObjName.energyBar; break;
            case "energyTime": tempEnum = eObjName.energyTime; break;
            case "spiritPowerText": tempEnum = eObjName.spiritPowerText; break;
            case "spiritPower": tempEnum = eObjName.spiritPower; break;
            case "spiritPowerBar": tempEnum = eObjName.spiritPowerBar; break;
            case "spiritPowerTime": tempEnum = eObjName.spiritPowerTime; break;

            case "viplv_1": tempEnum = eObjName.viplv_1; break;
            case "viplv_2": tempEnum = eObjName.viplv_2; break;
            case "Global_VipBg": tempEnum = eObjName.Global_VipBg; break;

            case "L_Global_Menu": tempEnum = eObjName.menuBtn; break;
            case "menu": tempEnum = eObjName.menu; break;

            case "Text_content": tempEnum = eObjName.Text_content; break;
            case "Text_content2": tempEnum = eObjName.Text_content2; break;
            case "Chatbg": tempEnum = eObjName.Chatbg; break;

            case "L_Global_Shop": tempEnum = eObjName.shopBtn; break;
            case "shop": tempEnum = eObjName.shop; break;

            #endregion

            #region 底部按钮组
            case "V_Global_MainBtn": tempEnum = eObjName.globalBtnGroup; break;
            case "L_Global_Home": tempEnum = eObjName.globalBtnHome; break;
            case "L_Global_Story": tempEnum = eObjName.globalBtnStory; break;
            case "L_Global_Role": tempEnum = eObjName.globalBtnRole; break;
            case "L_Global_WuYing": tempEnum = eObjName.globalBtnWuYing; break;
            case "L_Global_FuMo": tempEnum = eObjName.globalBtnFuMo; break;
            case "L_Global_Soul": tempEnum = eObjName.globalBtnSoul; break;

            #endregion
            // Names not listed map to None (-1), which is outside every valid m_objectList index.
            default: tempEnum = eObjName.None; break;
        }

        return (int)tempEnum;
    }

    #endregion
}
