// Replacement for the SmartLocalization plug-in's LanguageManager: not the plug-in's code. It reads
// the language file of a culture, Languages/<culture>.txt under the resources folder (key=value
// lines), en-US at first.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager : MonoBehaviour
    {
        public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

        public event ChangeLanguageEventHandler OnChangeLanguage;

        static LanguageManager instance;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static bool HasInstance { get { return instance != null; } }

        // Made on first use, on an object of its own, as the plug-in does.
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
                    instance.Load("en-US");
                }
                return instance;
            }
        }

        public void ChangeLanguage(string languageCode)
        {
            Load(languageCode);
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        // Null for a key that the language does not hold.
        public string GetTextValue(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : null;
        }

        void Load(string languageCode)
        {
            texts.Clear();
            foreach (string line in File.ReadAllLines(Path.Combine(Resources.Folder(), "Languages", languageCode + ".txt")))
                if (line.Contains('=')) texts[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }
    }
}
