/*
 * Its newest awakened instance holds the gem packs that IAPController.Buy searches by item; each
 * pack pairs a shop item with its gem count and icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.IAP
{
    /// <summary>
    /// Holds the gem packs the shop offers.
    /// </summary>
    public class IAPMiamiManager : MonoBehaviour
    {
        public static IAPMiamiManager Instance;

        public List<GemPack> m_GemPacks = new List<GemPack>();

        private void Awake()
        {
            Instance = this;
        }
    }

    [Serializable]
    public class GemPack
    {
        public IAPController.Item Item;
        public int GemValue;
        public Sprite Icon;
    }
}
