using UnityEngine;
using UnityEngine.UI;

namespace Game.GlobalComponent
{
    /// <summary>
    /// A list row with an icon and a label.
    /// </summary>
    public class BonusInfoPrimitive : MonoBehaviour
    {
        [SerializeField] private Image m_Icon;
        [SerializeField] private Text m_Label;

        public void SetIcon(Sprite value)
        {
            m_Icon.sprite = value;
        }

        public void SetLabel(string value)
        {
            m_Label.text = value;
        }
    }
}
