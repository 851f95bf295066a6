/*
 * Exposes fixed build settings, the login intent and the channel platform, as static readonly
 * values that cannot change at runtime.
 */
using UnityEngine;

public static class ClientVersionInfo {
	static readonly eLogin_intent login_intentType = eLogin_intent.developer;

	public static eLogin_intent GetLoginIntent() {
		return login_intentType;
	}
	
	static readonly eChannel_platform_type channel_platformType = eChannel_platform_type.ANDROID_MYCARD;
	public static eChannel_platform_type GetChannel_CurrentPlatform_type()
	{
		return channel_platformType;
	}
	
	/// <summary>
	/// Returns the enum member's name directly rather than reading the field.
	/// </summary>
	public static string GetChannel_CurrentPlatform_String () {
		return eChannel_platform_type.ANDROID_MYCARD.ToString();
	}
}
