using UnityEngine;
using System.Linq;

/// <summary>
/// 社交分享連鍵的CustomLogic
/// </summary>
public class Evnenia_Friend_ShareBtn : ButtonCustomLogic
{
    /// <summary>
    /// 社交平台種類
    /// </summary>
	public int socialNum = (int)SocialManager.type.None;

	public override void CustomLogic(params object[] iArgs)
	{
		if(socialNum != (int)SocialManager.type.None)
		{
            // This array is stored under the same key by Evnenia_Friend_ShareCodeReward.SetObject,
            // which adds this component, so it is set before any click reaches here.
            var platforms = SafeManager.Instance.Get("BE_FriendListPlatform",null) as SocialPlatformData[];
            SocialPlatformData[] platformloop = null;
            platformloop =platforms.Where((_social) => _social.socialPlatform == socialNum)
                                       .ToArray();
						
			if(platformloop!=null && platformloop.Length > 0)
			{
                // Random.Range with int arguments excludes the maximum, so the index is always
                // between 0 and Length - 1 and one matching row is picked at random.
                SocialPlatformData platformData = platformloop[Mathf.FloorToInt(Random.Range(0, platformloop.Length))];
				switch(platformData.socialPlatform)
				{
                    case (sbyte)SocialManager.type.Facebook:
							((TeldatiaModuleManager.Instance.FindModule<GUIFacebookModule>()) as GUIFacebookModule).PostInviteCode(platformData);
					    break;
				}
			}

		}
	}
}
