/*
 * Declares settable properties for one data module and ten services, so a single implementing
 * object can hand each service to its callers.
 */
using UnityEngine;

public interface IServiceBase
{
    DataModule dataModule { get; set; }
    IEquipService equipService { get; set; }
    IEnchService enchService { get; set; }
    ISoulCardService soulCardService { get; set; }
    IItemService itemService { get; set; }
    IPartnerService partnerService { get; set; }
    IBattleService battleService { get; set; }
    IWuYingService wuYingService { get; set; }
    ITianMingService tianMingService { get; set; }
    IHomePageService homePageService { get; set; }
    IFuMoService fuMoService { get; set; }
}
