/*
 * Holds the product, role and server details of one purchase, all as plain strings. The
 * constructor only copies its arguments into the public fields, and EXT becomes an empty string
 * when it is omitted. No value is checked or converted here.
 */
using UnityEngine;

public class AnySDKPayObject {
	public string
		Product_Id,
		Product_Name,
		Product_Price,
		Product_Count,
		Role_Id,
		Role_Name,
		Role_Grade,
		Role_Balance,
		Server_Id,
		EXT;
	
	public AnySDKPayObject(string Product_Id,
	                       string Product_Name,
	                       string Product_Price,
	                       string Product_Count,
	                       string Role_Id,
	                       string Role_Name,
	                       string Role_Grade,
	                       string Role_Balance,
	                       string Server_Id,
		string EXT = "")
	{
		this.Product_Id = Product_Id;
		this.Product_Name = Product_Name;
		this.Product_Price = Product_Price;
		this.Product_Count = Product_Count;
		this.Role_Id = Role_Id;
		this.Role_Name = Role_Name;
		this.Role_Grade = Role_Grade;
		this.Role_Balance = Role_Balance;
		this.Server_Id = Server_Id;
		this.EXT = EXT;
	}
}
