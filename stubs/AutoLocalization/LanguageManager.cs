// Stand-in for the AutoLocalization package (LanguageManager, Languages, Singleton<T>): a plain
// table lookup. The table ships with the game (src/Localization.tsv): a key, then one column per
// filled language, named in the header. English, and any key or language the table lacks, give
// the key itself.
using System;
using System.Collections.Generic;
using System.IO;

public class Singleton<T> where T : new()
{
    public static T instance { get; } = new T();
}

namespace AutoLocalization
{
    public enum Languages { English, Italian, Spanish, French, German, Dutch, Portuguese, Russian, Chinese, Japanese, Turkish, Arabic, Indonesian }

    public class LanguageManager : Singleton<LanguageManager>
    {
        readonly Dictionary<(string, Languages), string> meanings = new Dictionary<(string, Languages), string>();

        public LanguageManager()
        {
            var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.tsv"));
            var columns = lines[0].Split('\t');
            for (int i = 1; i < lines.Length; i++)
            {
                var cells = lines[i].Split('\t');
                for (int c = 1; c < cells.Length && c < columns.Length; c++)
                    if (cells[c].Length > 0) meanings[(cells[0], Enum.Parse<Languages>(columns[c]))] = cells[c];
            }
        }

        public string GetMeaning(string key, Languages language) =>
            language != Languages.English && meanings.TryGetValue((key, language), out var meaning) ? meaning : key;
    }
}
