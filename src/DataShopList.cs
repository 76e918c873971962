/*
 * Editor-created asset listing the purchasable boats and stages, plus integer settings for the
 * random purchase cost, rewarded-video points and daily video limits.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DataShopList.asset", menuName = "Inventory/ShopList", order = 1)]
public class DataShopList : ScriptableObject
{
    public List<DataBoat> itemList;
    public List<DataStage> stageList;

    public int costRandomBuy;
    public int prizePointsRewardedVideo;
    public int numberMatchesToShowAds;
    public int numberDailyRewaredVideo;
    public int numberDailyNewLifeVideo;
}
