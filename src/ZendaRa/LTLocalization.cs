using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// Texts by id from the table Localization: a row is the id, then one text per LanguageType
    /// in its order (EN, CN, ...). A language without its column reads EN; an unknown id reads
    /// as itself.
    /// </summary>
    public static class LTLocalization
    {
        public static LanguageType LanguageType = LanguageType.EN;

        private static Dictionary<string, string[]> texts;

        public static string GetText(string id)
        {
            if (texts == null)
            {
                texts = new Dictionary<string, string[]>();
                TextAsset data = Resources.Load(PathUtil.GetTableDataPath() + "Localization", typeof(TextAsset)) as TextAsset;
                foreach (string line in data.text.Split('\n'))
                {
                    string lineTrim = line.Trim('\r', '\n');
                    if (lineTrim.Length > 0)
                    {
                        string[] cells = lineTrim.Split('\t');
                        texts[cells[0]] = cells;
                    }
                }
            }
            string[] row;
            if (!texts.TryGetValue(id, out row))
            {
                return id;
            }
            int column = 1 + (int)LanguageType;
            return column < row.Length ? row[column] : row[1];
        }

        public static void ChangeLocalizationText(this Text text, string id)
        {
            text.text = GetText(id);
        }
    }
}
