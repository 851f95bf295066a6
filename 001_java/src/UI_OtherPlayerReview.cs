/// <summary>
/// The other player's review (Evnenia_Global_PlayerReview, opened through
/// OpenReviewBtnLogic.eTarget.GoToPlayerReview with the payload (player id, origin)).
/// </summary>
public static class UI_OtherPlayerReview
{
    /// <summary>The page the review opens on, given as the payload's origin (an eSubFunction).</summary>
    public enum EDefaultPage
    {
        Equipment = eSubFunction.PartnerEquip,  //the player's partners and their equipment, no buttons
    }
}
