/*
 * Parses a JSON table of shop records into a list of ShopInfozData objects. ShopData.Init reads
 * the "records" array from the root object and hands each element to ShopInfozData.Init, which
 * copies the named JSON fields into typed members. String members take the node's string value,
 * and numeric members use SimpleJSON's AsInt.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class ShopData
{
    public List<ShopInfozData> ShopInfo;

    public void Init(JSONClass rootClass)
    {
        // Each call builds a new list, so calling Init again replaces the earlier records instead
        // of appending to them.
        ShopInfo = new List<ShopInfozData>();

        // The root must hold the records under "records"; each element is read as an object.
        JSONArray dataArray = rootClass["records"].AsArray;
        for (int i = 0; i < dataArray.Count; i++)
        {
            ShopInfozData data = new ShopInfozData();
            data.Init(dataArray[i].AsObject);

            ShopInfo.Add(data);
        }
    }
}

public class ShopInfozData
{
    public int nIdx;
    public string szItemName;
    public string szItemName_key;
    public string szDesc;
    public string szDesc_key;
    public string szItemIcon;
    public int nItemInfoIdx;
    public int nBuyType;
    public int nBuyValue;
    public int nAmount;
    public int nTag;
    public int nTagValue;
    /// <summary>
    /// 2 or 99 lists the item; other values hide it.
    /// </summary>
    public int nUsed;
    /// <summary>
    /// Bit flags of the shops that sell the item: 1 the main shop, 2 the in-game shop, 4 the PvP shop.
    /// </summary>
    public int nActiveShop;

    /// <summary>
    /// Copies one record's fields by their JSON key names. Only the keys read here are filled; the
    /// other members keep their defaults.
    /// </summary>
    public void Init(JSONClass rootClass)
    {
        nIdx = rootClass["idx"].AsInt;
        szItemName = rootClass["item_name"];
        szItemName_key = rootClass["item_name_key"];
        szDesc = rootClass["desc"];
        szDesc_key = rootClass["desc_key"];
        szItemIcon = rootClass["item_icon"];
        nItemInfoIdx = rootClass["item_info_idx"].AsInt;
        nBuyType = rootClass["buy_type"].AsInt;
        nBuyValue = rootClass["buy_value"].AsInt;
        nAmount = rootClass["amount"].AsInt;
        nTag = rootClass["tag"].AsInt;
        nTagValue = rootClass["tag_value"].AsInt;
    }
}
