/*
 * Describes a read-only product entry with a byte ID, package, link, texture and icon, plus a pair
 * of icon callback methods.
 */
using UnityEngine;
using System;

public interface IProductsLeadStruct
{
    byte ProductsID { get; }
    string PackageName { get; }
    string LinkURL { get; }
    string TextureURL { get; }
    Texture IconTexture { get; }
    void SetIconHandle(Action<Texture> iGetTexture);
    void ExecuteGetIconHandle(Texture iTexture);
}
