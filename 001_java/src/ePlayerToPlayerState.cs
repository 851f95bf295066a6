/// <summary>
/// The server's answer to a friend request between two players (the friend mail's accept reply,
/// MailFriendResultResPacket.error_code): the same codes GUIFriendModule reads for a join request.
/// </summary>
public enum ePlayerToPlayerState
{
    AGREE = 0,                  //accepted: the two are friends now
    TARGET_FRIENDS_FULL = -1,   //the other player's friend list is full
    MY_FRIENDS_FULL = -2,       //the player's own friend list is full
    NICKNAME_NOT_FOUND = -3,    //the other player does not exist
}
