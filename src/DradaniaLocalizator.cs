/*
 * Loads one shared key-to-text table from a Lang/ text resource picked by the system language, and
 * looks up strings by key. The instance is created on first access to Instance. Spanish and
 * Catalan keep their own file and every other language uses English; a missing file also falls
 * back to English. Each entry is cut at "[]" plus a newline, then at ';' into key and text.
 */
using System.Collections.Generic;
using UnityEngine;

public class DradaniaLocalizator
{
    private static DradaniaLocalizator _instance;
    public string language { get; private set; }
    Dictionary<string, string> localizedEntries;

    DradaniaLocalizator()
    {
        string idioma = GetIdioma();
        this.language = idioma;
        TextAsset txt = (TextAsset)Resources.Load("Lang/" + idioma, typeof(TextAsset));

        //Si no encuentra el archivo del idioma usamos el de ingles
        if (txt == null)
        {
            txt = (TextAsset)Resources.Load("Lang/English", typeof(TextAsset));
            this.language = "English";
        }

        localizedEntries = GetDictionaryFromTxt(txt);
    }

    public static DradaniaLocalizator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DradaniaLocalizator();
            }

            return _instance;
        }

    }

    /// <summary>
    /// Any system language other than Spanish or Catalan becomes English, e.g. German becomes
    /// "English".
    /// </summary>
    string GetIdioma()
    {
        string language = Application.systemLanguage.ToString();

        if (language != "Spanish" && language != "Catalan")
        {
            language = "English";
          
        }
        

        return language;
    }

    Dictionary<string, string> GetDictionaryFromTxt(TextAsset txt)
    {

        Dictionary<string, string> dictionary = new Dictionary<string, string>();

        // Entries end with "[]" plus a newline, Windows or Unix, e.g. "exit;Salir[]".
        string[] entries = txt.text.Split(new string[] { "[]\r\n", "[]\n" },System.StringSplitOptions.RemoveEmptyEntries);
    
        foreach (string s in entries)
        {
            // Empty parts are dropped, so "a;;b" yields two parts. A text containing ';' yields
            // more than two parts.
            string[] key_entry = s.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

            //Debug por si las moscas
            if (key_entry.Length != 2)
            {
                Debug.Log("El archivo tendria que tener 2 valores y tiene: " + key_entry.Length);
                Debug.Log(s);

                // Entries with more than two parts are still added from the first two: "a;b;c"
                // stores key "a" with text "b".
                if (key_entry.Length < 2)
                    continue;
            }

            // Add throws on a key that appears twice in the file.
            dictionary.Add(key_entry[0], key_entry[1]);
        }

        return dictionary;
    }

    public string GetLocalizedString(string key)
    {
        if (localizedEntries.ContainsKey(key))
        {
            return localizedEntries[key];
        }

        // Any key absent from the table yields this text rather than null.
        return "Undefined";
    }
}
