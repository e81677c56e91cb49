/*
 * Shows a random line from the script data in a bubble with a bounce and a sound, and ignores
 * further requests for two seconds after each one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    public class LepieScriptBubble : MonoBehaviour
    {
        [SerializeField]
        private UI_BBoing uI_BBoing;
        [SerializeField]
        private Text scriptText;

        bool isShowing = false;

        public void ShowScript()
        {
            if (isShowing)
                return;
            isShowing = true;
            uI_BBoing.Bboing();

            // Redraws until the script for the current language is non-empty, so a line that has
            // text in only one language is skipped in the other.
            while (true)
            {
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                    scriptText.text = LepieScriptDataContainer.GetRandomScript().script_k;
                else
                    scriptText.text = LepieScriptDataContainer.GetRandomScript().script_e;

                if (scriptText.text != string.Empty)
                    break;
            }
            SoundControl.PlaySound(E_SoundType.NodeAdd);

            // Invoke looks the method up by name, so renaming SetNotShowing leaves the bubble
            // locked.
            Invoke("SetNotShowing", 2f);
        }

        public void SetNotShowing()
        {
            isShowing = false;
        }
    }
}
