/*
 * Runs one passive-skill upgrade button. The skill index comes from the GameObject's name. Init
 * loads the icon, cost, description and level from SkillData, and CheckCanBuy tints the button
 * grey or blue by comparing the cost with the pear balance. LevelUp spends pears to raise the
 * level, refreshes the display and plays a short jump dance on the shared character, then reverts
 * to the home dance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    public class SkillButton : MonoBehaviour
    {
        [Header("SkillIndex")]
        [SerializeField]
        private Image skillIcon;
        [SerializeField]
        private Text skillName;
        [SerializeField]
        private Text skillLevel;
        [SerializeField]
        private Text costText;
        [SerializeField]
        private Text discriptText;
        private LanguageTransText discriptTransText;
        [SerializeField]
        private Button buyButton;


        [Header("Particle")]
        [SerializeField]
        private ParticleSystem touchParticle;
        [SerializeField]
        private ParticleSystem lepieParticle;

        private int skillValue;
        private int skillCost;

        [SerializeField]
        [Header("Lepie")]
        LepieDanceTest lepieDance;
        [SerializeField]
        private UI_BBoing ui_BBoing;
        /// <summary>
        /// Static, so it is shared by every SkillButton. Only one jump dance can run at a time,
        /// however many buttons are pressed.
        /// </summary>
        private static bool isJumping = false;

        [Header("other")]
        [SerializeField]
        private ToInApp toInApp;

        void Start()
        {
            // The GameObject name must parse as an integer, or int.Parse throws. A button named
            // "3" maps to skill index 2, and the icon lookup adds the 1 back.
            skillValue = int.Parse(gameObject.name);
            skillValue--;
            Init();
            // Init must run before CheckCanBuy, because skillCost stays 0 until Init reads it.
            CheckCanBuy();
        }

        private void OnEnable()
        {
            CheckCanBuy();
            gameObject.transform.localScale = Vector3.one;
        }

        public void CheckCanBuy()
        {
            if (skillCost > MoneyData.Pear)
            {
                Debug.Log("Gary");
                buyButton.targetGraphic.color = new Color(116.0f / 255.0f, 116.0f / 255.0f, 116.0f / 255.0f, 1);
            }
            else
            {
                buyButton.targetGraphic.color = new Color(41.0f / 255.0f, 186.0f / 255.0f, 1, 1);
            }
        }

        /// <summary>
        /// When the player can't afford the upgrade, the ticket or pear store opens instead and
        /// nothing is spent.
        /// </summary>
        public void LevelUp()
        {
            if (skillCost > MoneyData.Pear)
            {
                toInApp.ToPear();
                return;
            }
            SkillData.Instance.LevelUp((E_SkillPassive)skillValue);
            lepieParticle.Play();
            touchParticle.Play();
            // The cost deducted here is the one read before this level-up, because Init only
            // refreshes skillCost to the next level's cost afterwards.
            MoneyData.Addpear(-skillCost);
            Init();
            CheckCanBuy();

            if (!isJumping)
            {
                lepieDance.ChangeDance(3001, 1);
                isJumping = true;
                // Invoke calls StopDance by its string name, so renaming that method silently
                // stops the character from returning to the home dance.
                Invoke("StopDance", 1.2f);
            }
            ui_BBoing.Bboing();
            SoundControl.PlaySound(E_SoundType.LevelUp);
        }

        public void StopDance()
        {
            // Returns the character to the home dance value and sets it repeating, then clears the
            // shared flag so another button can trigger the jump.
            lepieDance.ChangeDance(LepieDanceTest.GetHomeDanceValue, 1);
            lepieDance.SetRepeat(LepieDanceTest.GetHomeDanceValue);
            isJumping = false;
        }

        public void Init()
        {
            skillIcon.sprite = IconContainer.GetSkillIcon(skillValue + 1);
            skillCost = SkillData.Instance.GetCost((E_SkillPassive)skillValue);


            // Holds both language versions of the description so the text can follow the current
            // language.
            discriptTransText = new LanguageTransText(discriptText, SkillData.Instance.GetSkillDiscript((E_SkillPassive)skillValue, E_Language.Korea),
                SkillData.Instance.GetSkillDiscript((E_SkillPassive)skillValue, E_Language.English));
            if (costText != null)
            {
                costText.text = skillCost.ToString();
            }
            skillLevel.text = "LV. " + SkillData.Instance.GetLevel(skillValue);
        }
    }
}
