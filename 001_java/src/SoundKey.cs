/// <summary>
/// Asset ids of the sound effects the screens set on EffectPlayAudio.
/// </summary>
public static class SoundKey
{
    public const string se_ui_ban = "se_ui_ban";    //a locked button was pressed
}
