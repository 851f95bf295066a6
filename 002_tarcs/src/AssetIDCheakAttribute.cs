/*
 * Attribute tagging a member with an asset-ID kind, _assetID by default.
 */
using System;

public class AssetIDCheakAttribute : Attribute {

	public AssetIDType IDType;
	public AssetIDCheakAttribute ( AssetIDType IDType = AssetIDType._assetID ) { this.IDType = IDType; }
	#region ENUM

	public enum AssetIDType
	{  
		_assetID = 0,
	}

	#endregion
}
