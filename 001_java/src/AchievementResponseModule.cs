/*
 * Handles the server's achievement replies. A followed-list reply refreshes the achievement
 * service, its tip count and the login progress shown in local notifications. A reward reply
 * grants items or shows an error dialog. OnMessageHandle is the single entry point and routes by
 * packet type to one of the two handlers. Both handlers recompute the tip count before posting a
 * numbered message to DataModule.
 */
using UnityEngine;
using Data.LogicDataStorage;

public class AchievementResponseModule : ResponseBaseModule
{
    private void OnAchievemenList(GamePacket iSendPacket, GamePacket iResPacket)
    {
        // The reply is cast with as and used without a null check, so this handler relies on being
        // routed only for AchievementFollowedListResPacket.
        AchievementFollowedListResPacket mPacket = iResPacket as AchievementFollowedListResPacket;
        dataCenter.achievementService.SetAchievementRuningList(mPacket.AchievementID, mPacket.condition, mPacket.isDone);
        dataCenter.achievementService.SetTipCount();
        ModuleMessage(typeof(DataModule), 209);

        // Runs after the service has been refreshed above, so the progress it reads comes from the
        // new list.
        SetContinusLoginAchCurrentCount();
    }
    private void SetContinusLoginAchCurrentCount()//連續登入的進度條以成就為主
    {
        IDataForGUI _dataForGUI = (TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule).dataCenter;
        // Starting at -1 makes the result the largest progress among IDs 27 to 41; for example,
        // progresses of 3, 5 and 0 give 5.
        int _currentCount = -1;
        for (int mID = 27; mID <= 41; mID++)//連續登入成就 27 ~ 41
        {
            int _result = _dataForGUI.achievementService.GetAchievementProcess(mID);
            
            if (_result > _currentCount)
            {
                _currentCount = _result;
            }
        }

        LocalNotification_PORPG.instance.SetAchievementCondition_CurrentCount(_currentCount);
    }
    private void OnAchievementReward(GamePacket iSendPacket, GamePacket iResPacket)
    {
        AchievementRewardResPacket mResPacket = iResPacket as AchievementRewardResPacket;
        AchievementRewardPacket mSendPacket = iSendPacket as AchievementRewardPacket;

        dataCenter.GetDialogController().CloseLoading();
        string mTitle = dataCenter.GetGameText(eGameText.FUMO_GOT_REWARD);
        switch (mResPacket.error_code)
        {
            // Code 0 is success: the achievement is dropped from the service and non-empty equip
            // and item arrays are added. The reward box command still gets the raw arrays even
            // when one is null or empty.
            case 0:
                dataCenter.achievementService.RemoveAchievement(mSendPacket.AchievementID);
                if (mResPacket.equips_data != null && mResPacket.equips_data.Length > 0) dataCenter.AddEquips(mResPacket.equips_data);
                if (mResPacket.items_data != null && mResPacket.items_data.Length > 0) dataCenter.AddItems(mResPacket.items_data);

                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUI_Global_SixFrameBox).ToString(), mResPacket.items_data, mResPacket.equips_data, null);
                break;
            // Code 1 also drops the achievement locally besides showing its dialog, whereas codes
            // 2 to 5 only show a dialog and any other code shows nothing.
            case 1:
                dataCenter.achievementService.RemoveAchievement(mSendPacket.AchievementID);
                dataCenter.GetDialogController().ShowDialog(mTitle, dataCenter.GetGameText(eGameText.MSG_C_CONDITION_ALREADY_RECEIVING), dataCenter.GetGameText(eGameText.CONFIRM));                
                break;
            case 2:
                dataCenter.GetDialogController().ShowDialog(mTitle, dataCenter.GetGameText(eGameText.MSG_C_CONDITION_LESS), dataCenter.GetGameText(eGameText.CONFIRM));
                break;
            case 3:
                dataCenter.GetDialogController().ShowDialog(mTitle, dataCenter.GetGameText(eGameText.MSG_C_EQUIP_SPACE_FULL), dataCenter.GetGameText(eGameText.CONFIRM));
                break;
            case 4:
                dataCenter.GetDialogController().ShowDialog(mTitle, dataCenter.GetGameText(eGameText.MSG_T_PACK_FULL_MSG), dataCenter.GetGameText(eGameText.CONFIRM));
                break;
            case 5:
                dataCenter.GetDialogController().ShowDialog(mTitle, dataCenter.GetGameText(eGameText.MSG_C_CONDITION_NONE), dataCenter.GetGameText(eGameText.CONFIRM));
                break;
        }
        // Runs for every code and after any removal above, so the tip count never includes an
        // achievement just removed.
        dataCenter.achievementService.SetTipCount();
        ModuleMessage(typeof(DataModule), 210, mResPacket.error_code);
    }

    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        switch (iPacketType)
        { 
            case PacketType.AchievementFollowedListResPacket:
                OnAchievemenList(iSendPacket, iResPacket);
                break;
            case PacketType.AchievementRewardResPacket:
                OnAchievementReward(iSendPacket, iResPacket);
                break;
        }
    }
}
