/*
 * Loads a tab-separated text asset into a key table on first use. get returns a key's text in the
 * current language, or the key itself when none is found. nextLang moves to the next language
 * index and raises the change event, so localized texts refresh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VerticalSys.Localization
{
    [CreateAssetMenu(menuName = "Manager/LocalizationManager", fileName = "LocalizationManager")]
    public class LocalizationManager : SingletonScriptableObject<LocalizationManager>
    {
        [Header("References")]
        public TextAsset localizationFile;
        public GameEvent changedLangEvent;

        [Header("State")]
        public int currentLanguage;
        public List<string> languages = new List<string>();

        Dictionary<string, string[]> table;

        // The file: a header line "Key<TAB>language...", then one line per key with its text in each language.
        void loadTable()
        {
            table = new Dictionary<string, string[]>();
            string[] lines = localizationFile.text.Replace("\r", "").Split('\n');
            // The header's first cell names the key column, so it is dropped, and language i sits
            // in column i + 1 of every row.
            languages = new List<string>(lines[0].Split('\t'));
            languages.RemoveAt(0);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split('\t');
                // Rows with no tab, such as a trailing empty line, are skipped; a repeated key
                // keeps its last row.
                if (cells.Length > 1)
                {
                    table[cells[0].Trim()] = cells;
                }
            }
        }

        public bool exists(string key)
        {
            if (table == null) loadTable();
            return key != null && table.ContainsKey(key.Trim());
        }

        public string get(string key)
        {
            if (!exists(key))
            {
                Debug.LogWarning("Missing localization key: " + key);
                return key;
            }
            string[] cells = table[key.Trim()];
            // Escaped \n sequences become line breaks. With currentLanguage 1, column 2 is read; a
            // row that is shorter returns the key.
            return cells.Length > currentLanguage + 1 ? cells[currentLanguage + 1].Replace("\\n", "\n") : key;
        }

        public void nextLang()
        {
            if (table == null) loadTable();
            currentLanguage = (currentLanguage + 1) % languages.Count;
            changedLangEvent.Raise();
        }
    }
}
