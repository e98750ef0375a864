// Stand-in for Plugin.Settings: CrossSettings.Current keeps string values in memory (the app only names the namespaces).
using System.Collections.Generic;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
        void Remove(string key);
        bool Contains(string key);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new MemorySettings();

        private class MemorySettings : ISettings
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

            public string GetValueOrDefault(string key, string defaultValue) { lock (_values) return _values.TryGetValue(key, out var v) ? v : defaultValue; }
            public bool AddOrUpdateValue(string key, string value) { lock (_values) _values[key] = value; return true; }
            public void Remove(string key) { lock (_values) _values.Remove(key); }
            public bool Contains(string key) { lock (_values) return _values.ContainsKey(key); }
        }
    }
}
