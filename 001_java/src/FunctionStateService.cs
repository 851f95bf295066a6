/*
 * Holds on/off switches for several client features as plain settable boolean properties that
 * other code writes and reads, with no logic of its own.
 */
using System;

public class FunctionStateService : ServiceBase, IFunctionStateService
{
    public Boolean isAdvertisement { set; get; }
    public Boolean isStoreExchangeCode { set; get; }
    public Boolean isSamsungCommit { set; get; }
    public Boolean isVisitCodeOpen { set; get; }
    public Boolean isHomepageAnnouncement { set; get; }
    public Boolean isFBShare_Open { set; get; }
	public Boolean isWebView_Switch { set; get; }
	public Boolean isAllWeb_Switch{ set; get; }
}
