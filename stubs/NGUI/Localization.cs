// Stand-in for NGUI's Localization: texts by key in the current language, read from the Localization.csv table embedded with the game.
using System.Collections.Generic;
using System.IO;

public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> texts;
    static string current;

    /// <summary>
    /// A language column name of the table (EN, CN, KOR, JP); the first column until one is set.
    /// </summary>
    public static string language
    {
        get
        {
            Load();
            return current;
        }
        set
        {
            Load();
            current = value;
        }
    }

    /// <summary>
    /// The key's text in the current language, or the key itself when the table has none.
    /// </summary>
    public static string Get(string key)
    {
        Load();
        int column = System.Array.IndexOf(languages, current);
        string[] row;
        if (column < 0 || key == null || !texts.TryGetValue(key, out row) || column >= row.Length)
        {
            return key;
        }
        return row[column];
    }

    static void Load()
    {
        if (texts != null)
        {
            return;
        }
        texts = new Dictionary<string, string[]>();
        using (Stream stream = typeof(Localization).Assembly.GetManifestResourceStream("Localization.csv"))
        using (StreamReader reader = new StreamReader(stream))
        {
            string[] header = reader.ReadLine().Split(',');
            languages = new string[header.Length - 1];
            System.Array.Copy(header, 1, languages, 0, languages.Length);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] cells = line.Split(',');
                if (cells.Length < 2)
                {
                    continue;
                }
                string[] row = new string[cells.Length - 1];
                System.Array.Copy(cells, 1, row, 0, row.Length);
                texts[cells[0]] = row;
            }
        }
        current = languages[0];
    }
}
