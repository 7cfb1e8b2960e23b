using System;
using System.Collections.Generic;
using System.Linq;
using Game.Character;

namespace Game.IAP
{
    /// <summary>
    /// The shop's items. There is no store: prices are empty and a pack is paid for with rewarded
    /// adverts before Buy grants it.
    /// </summary>
    public static class IAPController
    {
        public enum Item
        {
            NoAds,
            Money100,
            Money200,
            Gems1,
            Gems2,
            Gems3,
            Gems4
        }

        public class ItemInfo
        {
            public string FormattedPrice = string.Empty;
        }

        public static readonly Dictionary<Item, ItemInfo> Items =
            Enum.GetValues(typeof(Item)).Cast<Item>().ToDictionary(item => item, item => new ItemInfo());

        /// <summary>
        /// Adds the matching gem pack's gems to the player's balance.
        /// </summary>
        public static void Buy(Item item)
        {
            GemPack pack = IAPMiamiManager.Instance.m_GemPacks.Find(p => p.Item == item);
            PlayerInfoManager.Gems += pack.GemValue;
        }
    }
}
