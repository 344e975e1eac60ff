// Stands in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): ObscuredInt and
// ObscuredString hold their value plainly and convert to and from int/string; ObscuredPrefs stores
// plainly through UnityEngine.PlayerPrefs (and so in the host's prefs file).
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        int value;

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
        public static implicit operator int(ObscuredInt value) { return value.value; }

        public override string ToString() { return value.ToString(); }
    }

    public sealed class ObscuredString
    {
        readonly string value;

        ObscuredString(string value) { this.value = value; }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return (object)value == null ? null : value.value; }

        public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is ObscuredString other && this == other; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value; }
    }

    public static class ObscuredPrefs
    {
        public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
    }
}
