// Stand-in for Xamarin.Essentials' Preferences and SecureStorage: values kept in memory, and in FilePath when the host sets one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    internal class KeyStore
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private string _path;

        // Setting a path loads what an earlier run saved there; each change is written back.
        public string Path
        {
            get => _path;
            set
            {
                lock (_values)
                {
                    _path = value;
                    if (value == null || !File.Exists(value)) return;
                    foreach (var line in File.ReadAllLines(value).Where(l => l.Contains("=")))
                    {
                        var i = line.IndexOf('=');
                        _values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                }
            }
        }

        public string Get(string key) { lock (_values) return _values.TryGetValue(key, out var v) ? v : null; }
        public bool Contains(string key) { lock (_values) return _values.ContainsKey(key); }
        public void Set(string key, string value) => Change(d => { if (value == null) d.Remove(key); else d[key] = value; });
        public void Remove(string key) => Change(d => d.Remove(key));
        public void Clear() => Change(d => d.Clear());

        private void Change(Action<Dictionary<string, string>> change)
        {
            lock (_values)
            {
                change(_values);
                if (_path != null)
                    File.WriteAllLines(_path, _values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            }
        }
    }

    public static class Preferences
    {
        private static readonly KeyStore Store = new KeyStore();
        public static string FilePath { get => Store.Path; set => Store.Path = value; }

        public static bool ContainsKey(string key) => Store.Contains(key);
        public static void Remove(string key) => Store.Remove(key);
        public static void Clear() => Store.Clear();

        /// <summary>
        /// Only string, bool and int overloads exist here; Essentials also has long, double, float
        /// and DateTime ones.
        /// </summary>
        public static string Get(string key, string defaultValue) => Store.Get(key) ?? defaultValue;
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue);
        public static void Set(string key, string value) => Store.Set(key, value);
        public static void Set(string key, bool value) => Write(key, value);
        public static void Set(string key, int value) => Write(key, value);

        private static T Read<T>(string key, T defaultValue)
        {
            var s = Store.Get(key);
            return s == null ? defaultValue : (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
        }

        private static void Write(string key, IConvertible value) => Store.Set(key, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Values are kept unencrypted here, unlike Essentials, which encrypts them.
    /// </summary>
    public static class SecureStorage
    {
        private static readonly KeyStore Store = new KeyStore();
        public static string FilePath { get => Store.Path; set => Store.Path = value; }

        public static Task<string> GetAsync(string key) => Task.FromResult(Store.Get(key));
        public static Task SetAsync(string key, string value) { Store.Set(key, value); return Task.CompletedTask; }
        public static bool Remove(string key) { var had = Store.Contains(key); Store.Remove(key); return had; }
        public static void RemoveAll() => Store.Clear();
    }
}
