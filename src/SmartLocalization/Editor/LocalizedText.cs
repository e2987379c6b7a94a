/*
 * Keeps a UI Text showing the string stored under localizedKey for the current language,
 * refreshing it whenever LanguageManager announces a language change and unsubscribing when
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    /// <summary>
    /// Localized text.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        private Text                        textObject;         // Cached text component
        public string    localizedKey        = "INSERT_KEY_HERE";// Key to be localized

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            textObject = GetComponent<Text>();
			
			LanguageManager thisLanguageManager = LanguageManager.Instance;
            // Subscribing first and then calling the handler once sets the text at start and keeps
            // it updated later.
            thisLanguageManager.OnChangeLanguage += OnChangeLanguage;		
            OnChangeLanguage(thisLanguageManager);
        }

        /// <summary>
        /// Raises the destroy event.
        /// </summary>
        void OnDestroy()
        {
            // Checked first so that teardown does not reach Instance when no manager exists.
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }

        void OnChangeLanguage(LanguageManager languageManager)
        {
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }
}
