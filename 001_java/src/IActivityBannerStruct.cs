/*
 * Activity banner data: link URL, texture URL and texture, plus a texture callback setter and
 * trigger.
 */
using UnityEngine;
using System;

public interface IActivityBannerStruct
{
    string LinkURL { get;}
    string TextureURL { get; }
    Texture BannerTexture { get; }
    void SetBannerHandle(Action<Texture> iGetTexture);
    void ExecuteGetBannerHandle(Texture iTexture);
}
