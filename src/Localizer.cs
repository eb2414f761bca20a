/*
 * Resolves display text and a distance-unit choice from player preferences and a comma-separated
 * text resource. GetLanguage reads the stored language and falls back to English. UseMiles saves a
 * default unit on first use. GetStringForKey fills a static table once, using the column that
 * GetIndexForLanguage finds in the header row. Reset empties the table so the next lookup reloads
 * it for the current language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Localizer
{
    /// <summary>
    /// An empty table means nothing is loaded yet. GetStringForKey fills it and Reset clears it.
    /// </summary>
    private static Dictionary<string, string> translation = new Dictionary<string, string>();
    public static bool UseMiles()
    {
        // "invalid" means no unit is saved yet. The first call saves a default based on language,
        // so later calls just read it.
        string units = PlayerPrefs.GetString("units", "invalid");
        if (units.Equals("invalid"))
        {
            if (Localizer.GetLanguage().Equals(SystemLanguage.English))
            {
                PlayerPrefs.SetString("units", "miles");
            }
            else
            {
                PlayerPrefs.SetString("units", "km");
            }
            units = PlayerPrefs.GetString("units", "invalid");
        }
        return units.Equals("miles");
    }

    public static SystemLanguage GetLanguage()
    {
        SystemLanguage language;
        try
        {
            // Parsing ignores case and defaults to the system language's name. A stored value that
            // doesn't parse throws, which gives English.
            language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), PlayerPrefs.GetString("language", Application.systemLanguage.ToString()), true);
        }
        catch (Exception)
        {
            language = SystemLanguage.English;
        }
        return language;
    }

    public static void Reset()
    {
        Localizer.translation.Clear();
    }

    public static string GetStringForKey(string key, string obj = "")
    {
        if (Localizer.translation.Count == 0)
        {
            TextAsset t = (TextAsset)Resources.Load("translation", typeof(TextAsset));
            int keyRow = 1;
            string[] lines = t.text.Split('\n');
            // The header row names each column by language code.
            int languageColumn = Localizer.GetIndexForLanguage(lines[0].Split(','));
            for (int i = 1; i < lines.Length; i++)
            {
                string currentLine = lines[i];
                string[] column = currentLine.Split(',');
                // Column 1 holds the key, and a row without the language column stores the key
                // itself. An empty or one-field row (such as a trailing newline) holds no key.
                if (column.Length <= keyRow)
                {
                    continue;
                }
                // A later row with the same key overwrites an earlier one. With languageColumn 2,
                // "x,greet,Hello" stores greet→Hello and "x,greet" stores greet→greet.
                Localizer.translation[column[keyRow]] = (column.Length > languageColumn ? column[languageColumn] : column[keyRow]);
            }
        }
        string result;
        // An empty translation cell falls back to the key.
        if (Localizer.translation.ContainsKey(key) && Localizer.translation[key].Length > 0)
        {
            result = Localizer.translation[key];
        }
        else
        {
            result = key;
        }
        if (obj.Length > 0)
        {
            // "Found %1" with obj "coin" gives "Found coin". An empty obj leaves "%1" in place.
            result = result.Replace("%1", obj);
        }
        return result;
    }

    private static int GetIndexForLanguage(string[] column)
    {
        string language = "en";
        // Languages not listed here keep "en".
        switch (Localizer.GetLanguage())
        {
            case SystemLanguage.German:
                language = "de";
                break;
            case SystemLanguage.English:
                language = "en";
                break;
            case SystemLanguage.French:
                language = "fr";
                break;
            case SystemLanguage.Spanish:
                language = "es";
                break;
            case SystemLanguage.Dutch:
                language = "nl";
                break;
            case SystemLanguage.Italian:
                language = "it";
                break;
        }
        for (int i = 0; i < column.Length; i++)
        {
            if (column[i].Equals(language))
            {
                return i;
            }
        }
        // Column 1 is the key column, so lookups then return the keys themselves.
        return 1;
    }
}
