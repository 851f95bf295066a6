/*
 * Holds two server-supplied opening timestamps for the training trip and listens to data-module
 * messages while the service is alive. The handler tests for the achievement-list response and for
 * broadcasts but takes no action on either.
 */
using UnityEngine;

public class TrainingTripService : ServiceBase, ITrainingTripService
{
	public TrainingTripService() : base()
	{
		
	}
	
	public override void InitService()
	{
		this.dataModule.OnMessageHandle += MessageHandle_FromDataModule;
	}
	
	/// <summary>
	/// Pairs with InitService; removing the same delegate stops callbacks after teardown.
	/// </summary>
	public override void Destroy() 
	{
		this.dataModule.OnMessageHandle -= MessageHandle_FromDataModule;
	}

    // interface -- ITrainingTripService

	//server跳转时间时间戳（START）
	public long SnextOpenTime
	{
		get;
		set;
	}
    //非GMT时间
	public long nextOpenTime_datetime
	{
		get; set;
	}	
	
	private void MessageHandle_FromDataModule(int iMsgCode, string iToModule, params object[] iObject)
	{
		eMsgCode tMessageType = (eMsgCode)iMsgCode;
		
		// 成就列表服务器返回（也是登陆请求的返回值）
		if(iToModule == typeof(DataModule).ToString() && tMessageType == eMsgCode.AchievementListRes)
		{

		}

		// 后台广播
		if (tMessageType == eMsgCode.Broadcast)
		{
		}
	}	
}
