/*
 * Loads text tables for each language from JSON and looks texts up by dotted key. LoadData decodes
 * the "Texts" object, and AddText walks it recursively. While walking, the shared m_keyStack
 * tracks the path of nested names, so {"Common":{"OK":"..."}} is stored under "Common.OK". GetText
 * reads from the language chosen by SetLanguageType, which is the enum's zero value until it is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DDLocalizationManager {
    /// <summary>
    /// There is one slot per LanguageTypes name, indexed by the enum's int value, so the values
    /// must run from 0 to the count minus 1. A slot stays null until AddText first stores a text
    /// for it.
    /// </summary>
    private static Dictionary<string, string>[] m_textDictList = new Dictionary<string, string>[Enum.GetNames(typeof(LanguageTypes)).Length];
    private static Stack m_keyStack = new Stack();
    private static LanguageTypes m_currentLanguageType;

    public static void LoadData(LanguageTypes languageType, string dataFilePath) {
        TextAsset languageText = (TextAsset)Resources.Load(dataFilePath);
        LoadData(languageType, languageText);
    }

    public static void LoadData(LanguageTypes languageType, TextAsset allDataText) {
        // Reloading a language clears its old texts first; without this, Add would throw on the
        // first key loaded again.
        if (m_textDictList[(int)languageType] != null) {
            m_textDictList[(int)languageType].Clear();
        }

        Hashtable root = (Hashtable)DDMiniJSON.JsonDecode(allDataText.text);
        AddText(languageType, (Hashtable)root["Texts"]);
    }

    public static void AddText(LanguageTypes languageType, Hashtable hash) {
        foreach (string key in hash.Keys) {
            m_keyStack.Push(key);

            if (hash[key].GetType() == typeof(string)) {

                if (m_textDictList[(int)languageType] == null) {
                    m_textDictList[(int)languageType] = new Dictionary<string, string>();
                }

                // Dictionary.Add throws if the flattened key already exists, for example when
                // AddText is called again with overlapping data.
                m_textDictList[(int)languageType].Add(GetKeyStringFromStack(m_keyStack), hash[key].ToString());
            } else {
                // Every non-string value is cast to Hashtable, so any value that is neither a
                // string nor a table throws InvalidCastException here.
                AddText(languageType, (Hashtable)hash[key]);
            }

            m_keyStack.Pop();
        }
    }

    public static string GetText(string key) {
        return GetText(m_currentLanguageType, key);
    }

    public static string GetText(LanguageTypes languageType, string key) {
        if (m_textDictList[(int)languageType] != null && m_textDictList[(int)languageType].ContainsKey(key) == true) {
            return m_textDictList[(int)languageType][key];
        }

        return string.Empty;
    }

    private static string GetKeyStringFromStack(Stack stack) {
        string keyString = string.Empty;

        object[] keyStackArray = stack.ToArray();
        // Stack.ToArray lists the top of the stack first, so walking from the end builds the key
        // root-first: a stack of OK above Common gives "Common.OK".
        for (int ct = keyStackArray.Length - 1; ct >= 0; ct--) {
            keyString += (keyStackArray[ct] + ".");
        }

        keyString = keyString.TrimEnd('.');

        return keyString;
    }

    public static void SetLanguageType(LanguageTypes languageType) {
        m_currentLanguageType = languageType;
    }
}
