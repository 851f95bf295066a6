/*
 * Serves as the base for the services. It exposes the data module and references to other services
 * as settable members, which this class leaves null. It also gives empty virtual InitService and
 * Destroy hooks, which subclasses override to start and stop their work, as PartnerService does
 * with its message subscription.
 */
using UnityEngine;


public class ServiceBase : IServiceBase
{

    /// <summary>
    /// A public field, unlike the other members, which are auto-properties.
    /// </summary>
    public IChatRoomService chatRoomService;
    /// <summary>
    /// Subclasses call dataModule directly, so it has to be assigned before their methods run, or
    /// they throw a NullReferenceException.
    /// </summary>
    public DataModule dataModule { get; set; }

    public IEquipService equipService { get; set; }

    public IEnchService enchService { get; set; }

    public ISoulCardService soulCardService { get; set; }

    public IItemService itemService { get; set; }
    public IPartnerService partnerService { get; set; }
    public IBattleService battleService { get; set; }

    public IWuYingService wuYingService { get; set; }
    public ITianMingService tianMingService { get; set; }
    public IHomePageService homePageService { get; set; }
    public IFuMoService fuMoService { get; set; }
    public IBagService bagService { get; set; }
    public IMailService mailService { get; set; }
    public IFriendsService friendsService { get; set; }
    public INpcService npcService { get; set; }
    public IVIPService vipService { get; set; }
    public IPlayerService playerService { get; set; }
    public IStoreService storeService { get; set; }
    public IAchievementService achievementService { get; set; }
    public IConsumedItemService consumedItemService { get; set; }

    public IFunctionStateService functionStateService { get; set; }
    public ICatTraderService catTraderService { get; set; }
    public ITrainingTripService trainingTripService { get; set; }
    public IDeadlineService deadlineService { get; set; }
    public IFormationService formationService { get; set; }
    public IFuYingService fuYingService { get; set; }

    /// <summary>
    /// 初始化.
    /// </summary>
    public virtual void InitService() { }

    /// <summary>
    /// 释放.
    /// </summary>
    public virtual void Destroy() { }
}
