/*
 * Writes the localized text for its key into the TMP_Text on the same object. This happens when
 * enabled, at Start and whenever the language-change event fires. A disabled component or an empty
 * key leaves the text as it is.
 */
using TMPro;
using UnityEngine;

namespace VerticalSys.Localization
{
    public class LocalizedText : MonoBehaviour
    {
        public string key;

        void OnEnable()
        {
            OnLocalize();
        }

        void Start()
        {
            LocalizationManager.Instance.changedLangEvent.register(OnLocalize);
            OnLocalize();
        }

        void OnDestroy()
        {
            LocalizationManager.Instance.changedLangEvent.unregister(OnLocalize);
        }

        public void OnLocalize()
        {
            if (enabled && !string.IsNullOrEmpty(key))
            {
                GetComponent<TMP_Text>().text = Localization.Get(key);
            }
        }
    }
}
