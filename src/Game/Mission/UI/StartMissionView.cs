/*
 * Copies caller-supplied values onto a mission start panel's serialized icon, labels and reward
 * container, and swaps one exact title for fixed replacement text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Mission.UI
{
    public class StartMissionView : MonoBehaviour
    {
        [SerializeField]
        private Image m_Icon;

        [SerializeField]
        private Text m_TitleLabel;

        [SerializeField]
        private Text m_DefinitionLabel;

        [SerializeField]
        private Text m_ObjectiveLabel;

        [SerializeField]
        private Transform m_RewardHolder;

        /// <summary>
        /// Lets other code parent reward entries under this container.
        /// </summary>
        public Transform GetRewardHolder()
        {
            return m_RewardHolder;
        }

        public void SetIcon(Sprite value)
        {
            m_Icon.sprite = value;
        }

        public void SetTitle(string value)
        {
            // Set first so any title without a matching case keeps the given text.
            m_TitleLabel.text = value;
            
            
           
            Debug.Log("valuem_TitleLabel1111111"+value);
            switch (value)
            {
                // The match is exact and case-sensitive, and only this one title is overridden.
                case "Angry Pencil" :
                    m_TitleLabel.text = "击杀愤怒的机器人";
                    break;
            }
        }

        public void SetDefinition(string value)
        {
            m_DefinitionLabel.text = value;
            Debug.Log("m_DefinitionLabel22222222"+value);
        }

        public void SetObjective(string value)
        {
            m_ObjectiveLabel.text = value;
            Debug.Log("m_ObjectiveLabel33333333"+value);
        }
    }
}
