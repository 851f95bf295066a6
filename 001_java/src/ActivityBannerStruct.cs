using System;
using UnityEngine;

/// <summary>
/// Activity banner that holds link and image URLs. The texture arrives later through
/// ExecuteGetBannerHandle.
/// </summary>
public class ActivityBannerStruct : IActivityBannerStruct
{
    /// <summary>
    /// 貼圖物件
    /// </summary>
    private Texture mTexture;

    /// <summary>
    /// 用以傳遞貼圖的方法
    /// </summary>
    private Action<Texture> mGetTexture;

    /// <summary>
    /// 跳轉的URL
    /// </summary>
    private String mLinkURL = String.Empty;

    /// <summary>
    /// 貼圖資訊URL
    /// </summary>
    private String mTextureURL = String.Empty;

    /// <summary>
    /// 活動Baner: 構造
    /// </summary>
    public ActivityBannerStruct(String iLinkURL, String iTextureURL)
    {
        this.mLinkURL = iLinkURL;
        this.mTextureURL = iTextureURL;
    }

    /// <summary>
    /// 跳轉的URL
    /// </summary>
    public String LinkURL
    {
        get
        {
            return this.mLinkURL;
        }
    }

    /// <summary>
    /// 貼圖資訊URL
    /// </summary>
    public String TextureURL
    {
        get
        {
            return this.mTextureURL;
        }
    }

    /// <summary>
    /// 貼圖物件
    /// </summary>
    public Texture BannerTexture { get { return this.mTexture; } }

    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="iGetTexture"></param>
    public void SetBannerHandle(Action<Texture> iGetTexture)
    {
        this.mGetTexture = iGetTexture;
    }

    /// <summary>
    /// 執行
    /// </summary>
    /// <param name="iTexture"></param>
    public void ExecuteGetBannerHandle(Texture iTexture)
    {
        // The texture is stored before the callback runs, so BannerTexture is already set inside
        // the handler. With no handler set, it is only stored.
        this.mTexture = iTexture;
        if (this.mGetTexture != null)
        {
            this.mGetTexture(this.mTexture);
        }
    }
}
