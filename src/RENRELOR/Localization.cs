using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// The texts by key in the languages of UI/Localization.txt (a key column, then one column a
    /// language), in the language that Options holds; a key with no text reads as itself.
    /// </summary>
    public class Localization : StaticBehaviour, ILocalization
    {
        private List<SystemLanguage> languages;
        private Dictionary<string, string[]> texts;

        public override StaticType StaticType { get { return StaticType.Localization; } }

        public List<SystemLanguage> AvailableLanguages { get { Load(); return languages; } }

        public string Localize(string key)
        {
            Load();
            string[] row;
            int column = languages.IndexOf((SystemLanguage)StaticContainer.Options.Language);
            return texts.TryGetValue(key, out row) && column >= 0 ? row[column] : key;
        }

        private void Load()
        {
            if (texts != null) return;
            using (StreamReader reader = new StreamReader(typeof(Localization).Assembly.GetManifestResourceStream("UI.Localization.txt")))
            {
                string[][] rows = reader.ReadToEnd().Split('\n').Where(l => l.Trim().Length > 0).Select(l => l.TrimEnd('\r').Split('\t')).ToArray();
                languages = rows[0].Skip(1).Select(l => (SystemLanguage)Enum.Parse(typeof(SystemLanguage), l)).ToList();
                texts = rows.Skip(1).ToDictionary(r => r[0], r => r.Skip(1).ToArray());
            }
        }
    }
}
