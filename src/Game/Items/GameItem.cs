using System;
using UnityEngine;

namespace Game.Items
{
    public class GameItem : MonoBehaviour
    {
        public ShopVariables ShopVariables = new ShopVariables();
    }

    /// <summary>
    /// How the shop shows an item and what it requires.
    /// </summary>
    [Serializable]
    public class ShopVariables
    {
        public Sprite ItemIcon;
        public int VipLvl;
        public int playerLvl;
    }
}
