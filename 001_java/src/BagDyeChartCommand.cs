/// <summary>
/// Commands that take no arguments and only set or remove entries in the shared SafeManager store,
/// where other bag code reads them as state. The weapon, armor and blood jade commands all write
/// the same key, "Bag_Switch_Equip", each with its own item type. One command sets "Bag_Sell_Flag"
/// and another removes it, one sets "Bag_Sell_Equip", and one flips "Bag_Auto_Sell_Equip" each time
/// it runs.
/// </summary>
public class Bag_SelectEquipWeapon : ICommand
{
	public Bag_SelectEquipWeapon()
	{
	}

	public void Execute( params System.Object[] iArgs )
	{
		SafeManager.Instance.Set( "Bag_Switch_Equip", eItemType.Weapon );
	}
}

public class Bag_SelectEquipArmor : ICommand
{
	public Bag_SelectEquipArmor()
	{
	}

	public void Execute( params System.Object[] iArgs )
	{
		SafeManager.Instance.Set( "Bag_Switch_Equip", eItemType.Armor );
	}
}

public class Bag_SelectEquipBloodjade : ICommand
{
	public Bag_SelectEquipBloodjade()
	{
	}

	public void Execute( params System.Object[] iArgs )
	{
		SafeManager.Instance.Set( "Bag_Switch_Equip", eItemType.BloodJade );
	}
}

public class Bag_SelectSellEquip : ICommand
{
	public Bag_SelectSellEquip()
	{
	}

	public void Execute( params System.Object[] iArgs )
	{
		TeldatiaDebug.LogWarning("Add Bag_Sell_Flag" );
		SafeManager.Instance.Set( "Bag_Sell_Flag", true );
	}
}

public class Bag_SellEquip : ICommand
{
	public Bag_SellEquip()
	{
	}

	public void Execute( params System.Object[] iArgs )
	{
		SafeManager.Instance.Set( "Bag_Sell_Equip", true );
	}
}

public class Bag_ReturnSelectSellEquip : ICommand
{
	public Bag_ReturnSelectSellEquip()
	{
	}

	public void Execute( params System.Object[] iArgs )
	{
		TeldatiaDebug.LogWarning("Remove Bag_Sell_Flag" );
		SafeManager.Instance.Remove( "Bag_Sell_Flag" );
	}
}

public class Bag_AutoSellFlag : ICommand
{
	public Bag_AutoSellFlag()
	{
	}
	
	public void Execute( params System.Object[] iArgs )
	{
        TeldatiaDebug.LogWarning("AutoSell Bag_Auto_Sell_Equip" );
		// The presence of the key is the toggle: a missing key is added as true and an existing
		// one is removed, so two runs in a row leave the store as it started.
		if( SafeManager.Instance.ContainsKey( "Bag_Auto_Sell_Equip" ) )
		{
			SafeManager.Instance.Remove( "Bag_Auto_Sell_Equip" );
		}
		else
		{
			SafeManager.Instance.Set( "Bag_Auto_Sell_Equip", true );
		}
	}
}
