/*
 * Holds one language's name, upper-cased and trimmed, plus a dictionary from text key to
 * translated value, where a missing key reads as an empty string.
 */
using System;
using System.Collections.Generic;

namespace Localization
{
    [System.Serializable]
    public class Language
    {
        public string name;
        public Dictionary<string, string> keyValuePair = new Dictionary<string, string>();

        public Language(string languageName)
        {
            name = languageName.ToUpper().Trim();
        }

        public string ValueOfKey(string key)
        {
            if (keyValuePair.ContainsKey(key))
            {
                return keyValuePair[key];
            }
            return string.Empty;
        }

        public void SetKeyValue(string key, string value)
        {
            // Dictionary.Add throws ArgumentException when the key is already there, so each key
            // can be set only once.
            keyValuePair.Add(key, value);
        }
    }
}
