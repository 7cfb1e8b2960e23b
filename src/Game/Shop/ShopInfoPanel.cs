using Game.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Shop
{
    /// <summary>
    /// Shows the selected item's base info: its name.
    /// </summary>
    public class ShopInfoPanel : MonoBehaviour
    {
        [SerializeField] private Text m_NameLabel;

        public virtual void ShowInfo(GameItem incItem)
        {
            m_NameLabel.text = incItem.name;
        }
    }
}
