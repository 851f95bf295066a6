/*
 * Holds soul draw results in one shared instance: ItemWithDraw for a single item, plus a
 * byte-keyed dictionary for multi-draw goods. setDrawResultsToGoodsBox flattens the batches, drops
 * nulls and numbers them from 1. getAryOfBagGoodsOfDrawResult reshuffles values among the keys on
 * every call before returning them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
public class JuHunDrawMember
{

    private const byte index = 1;
    public Item ItemWithDraw;
    List<BagGoods> goodsWithDraw = new List<BagGoods>();
    Dictionary<byte, BagGoods> drawOfResultBox = new Dictionary<byte, BagGoods>();

    private JuHunDrawMember()
    {
    }
    public static JuHunDrawMember instance = new JuHunDrawMember();

    public void ClearClassField()
    {
        ItemWithDraw = null;
        drawOfResultBox.Clear();
    }

    public BagGoods[] getAryOfBagGoodsOfDrawResult()
    {
        randomAryOfDictionaryKey();
        return drawOfResultBox.Values.ToArray<BagGoods>();
    }

    public void setDrawResultsToGoodsBox(params BagGoods[][] drawOfGoods)
    {
        if (drawOfGoods == null)
        {
            throw new ArgumentNullException("It is Null for the argument of drawOfGoods");
        }

        foreach (BagGoods[] eachDrawInGoods in drawOfGoods)
        {
            goodsWithDraw.AddRange(eachDrawInGoods);
        }

        setTenDrawResultToDictionaryBox();
    }

    private void setTenDrawResultToDictionaryBox()
    {
        drawOfResultBox.Clear();
        // Keys start at 1 to match the range the shuffle uses. The byte counter wraps after 255,
        // after which Add throws on a repeated key.
        byte count = 1;

        foreach (BagGoods eachResult in goodsWithDraw)
        {
            if (eachResult != null)
            {
                drawOfResultBox.Add(count++, eachResult);
            }
        }

        goodsWithDraw.Clear();
    }

    private void randomAryOfDictionaryKey()
    {
        BagGoods temp, other;
        byte rndPoint;
        for (byte end = (byte)drawOfResultBox.Count; end > default(byte); end--)
        {
            // Unity's int Range excludes the maximum, so rndPoint is 1..end-1, or 1 when end is 1.
            // With 3 entries, key 3 swaps with 1 or 2, then key 2 swaps with 1.
            rndPoint = (byte)UnityEngine.Random.Range(1, end);

            drawOfResultBox.TryGetValue(rndPoint, out temp);
            drawOfResultBox.TryGetValue(end, out other);

            drawOfResultBox[rndPoint] = other;
            drawOfResultBox[end] = temp;
        }
    }

}
