// Stands in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): ObscuredInt and
// ObscuredString keep their value scrambled in memory and convert to and from int/string; ObscuredPrefs stores
// plainly through UnityEngine.PlayerPrefs (and so in the host's prefs file).
using System.Numerics;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        int hidden;   // the value's bits rotated; 0 stays 0, so default(ObscuredInt) is 0

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { hidden = (int)BitOperations.RotateLeft((uint)value, 13) }; }
        public static implicit operator int(ObscuredInt value) { return (int)BitOperations.RotateRight((uint)value.hidden, 13); }

        public override string ToString() { return ((int)this).ToString(); }
    }

    public sealed class ObscuredString
    {
        const char Key = (char)0x5A3C;
        readonly char[] hidden;

        ObscuredString(string value)
        {
            hidden = value.ToCharArray();
            for (int i = 0; i < hidden.Length; i++) hidden[i] ^= Key;
        }

        string Reveal()
        {
            char[] plain = (char[])hidden.Clone();
            for (int i = 0; i < plain.Length; i++) plain[i] ^= Key;
            return new string(plain);
        }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return (object)value == null ? null : value.Reveal(); }

        public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is ObscuredString other && this == other; }
        public override int GetHashCode() { return Reveal().GetHashCode(); }
        public override string ToString() { return Reveal(); }
    }

    public static class ObscuredPrefs
    {
        public static string GetString(string key) { return PlayerPrefs.GetString(key); }
        public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
        public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
        public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}
