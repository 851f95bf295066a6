using System;
using UnityEngine;

/// <summary>
/// Product guide entry. The icon texture is delivered asynchronously the same way as the banner.
/// </summary>
public class ProductsLeadStruct : IProductsLeadStruct
{
    /// <summary>
    /// 產品ID
    /// </summary>
    private byte mProductsID;

    /// <summary>
    /// 圖示物件
    /// </summary>
    private Texture mTexture;

    /// <summary>
    /// 用以傳遞圖示的方法
    /// </summary>
    private Action<Texture> mGetTexture;

    /// <summary>
    /// 套件名稱
    /// </summary>
    private String mPackageName = String.Empty;

    /// <summary>
    /// 跳轉的URL
    /// </summary>
    private String mLinkURL = String.Empty;

    /// <summary>
    /// 圖示資訊URL
    /// </summary>
    private String mTextureURL = String.Empty;

    /// <summary>
    /// 產品導引: 構造
    /// </summary>
    public ProductsLeadStruct(byte iProductsID, String iPackageName, String iLinkURL, String iTextureURL)
    {
        this.mProductsID = iProductsID;
        this.mPackageName = iPackageName;
        this.mLinkURL = iLinkURL;
        this.mTextureURL = iTextureURL;
    }

    /// <summary>
    /// 產品ID
    /// </summary>
    public byte ProductsID
    {
        get
        {
            return this.mProductsID;
        }
    }

    /// <summary>
    /// 套件名稱
    /// </summary>
    public String PackageName
    {
        get
        {
            return this.mPackageName;
        }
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
    /// 圖示資訊URL
    /// </summary>
    public String TextureURL
    {
        get
        {
            return this.mTextureURL;
        }
    }

    /// <summary>
    /// 圖示物件
    /// </summary>
    public Texture IconTexture { get { return this.mTexture; } }

    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="iGetTexture"></param>
    public void SetIconHandle(Action<Texture> iGetTexture)
    {
        this.mGetTexture = iGetTexture;
    }

    /// <summary>
    /// 執行
    /// </summary>
    /// <param name="iTexture"></param>
    public void ExecuteGetIconHandle(Texture iTexture)
    {
        // The icon is stored even when no handler is registered, so a later reader still gets it
        // from IconTexture.
        this.mTexture = iTexture;
        if (this.mGetTexture != null)
        {
            this.mGetTexture(this.mTexture);
        }
    }
}
