/*
 * Defines the ID ranges that classify goods, the base class for bag contents, and a type converter
 * that turns numeric strings into goods. Classification and creation are delegated to
 * EquipItemProxy, so the flags here must stay in step with its GetGoodsType checks.
 */
using System;
using System.ComponentModel;
using System.Globalization;

/// <summary>
/// 物品常量
/// </summary>
public class BagGoodsConst
{
    /// <summary>
    /// 武器标识
    /// </summary>
    public const int WEAPON_FALG = 4;
    /// <summary>
    /// 防具标识
    /// </summary>
    public const int ARMOR_FLAG = 8;
    /// <summary>
    /// 血玉标识
    /// </summary>
    public const int JADE_FLAG = 16;
    /// <summary>
    /// 物品标识
    /// </summary>
    public const int ITEM_FLAG = 32;
    /// <summary>
    /// 阵法天书标识
    /// </summary>
    public const int FORMATION_FLAG = 64;
    /// <summary>
    /// 宠物标识
    /// </summary>
    public const int PET_FLAG = 128;
    /// <summary>
    /// 魔将标识
    /// </summary>
    public const long SOULCARD_FLAG = 256;
    /// <summary>
    /// 前缀区间
    /// </summary>
    public const int SECTION_COUNT = 100000;
}

/// <summary>
/// 背包内的物品基类
/// </summary>
[TypeConverter(typeof(BagGoodsConverter))]
public class BagGoods
{
    /// <summary>
    /// Stays 0 when a goods object is created from an ID alone, as GetGoods does.
    /// </summary>
    public int pack_id = 0;

    /// <summary>
    /// Encodes the kind of goods in its range prefix, id / SECTION_COUNT.
    /// </summary>
    public int id = 0;
    /// <summary>
    /// 强制更新
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Update)]
    public int amount = -1;

    /// <summary>
    /// 构造函数
    /// </summary>
    public BagGoods()
    {
        
    }

    public eItemType GetGoodsType()
    {
        // Throws NotSupportedException when id falls in no known range.
        return EquipItemProxy.GetGoodsType(id);
    }

    public GoodsDetailProxy GetDetailProxy()
    {
        return new GoodsDetailProxy(GetDetailObject());
    }

    /// <summary>
    /// The base returns null, so GetDetailProxy on a plain BagGoods gives ERROR for name and icon
    /// and null for quality.
    /// </summary>
    protected virtual object GetDetailObject()
    {
        return null;
    }

    /// <summary>
    /// 把整数型的物品ID隐式转换为物品
    /// </summary>
    /// <param name="iID"></param>
    public static implicit operator BagGoods(int iID)
    {
        // Can yield null for an ID whose range is unknown or is the Pet range.
        return EquipItemProxy.GetGoods(iID);
    }
}

public class BagGoodsConverter : TypeConverter
{
    public BagGoodsConverter()
    {
        
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        int tValue = -1;

        if (destinationType.Equals(typeof(BagGoods)))
        {
            // Only numeric strings are converted; a non-string value fails the parse and falls
            // back to the base conversion.
            if (int.TryParse(value as string, out tValue))
            {
                return EquipItemProxy.GetGoods(tValue);
            }
            else
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
        else
        {
            // Other destination types are left to the base TypeConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
