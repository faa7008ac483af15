// Stand-in for Plugin.Settings (not served by any registry): written from the app's calls. Values live in settings.json in Stubs.StandIn.DataFolder, or in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using Plugin.Settings.Abstractions;
using Stubs;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);
        long GetValueOrDefault(string key, long defaultValue, string fileName = null);
        double GetValueOrDefault(string key, double defaultValue, string fileName = null);
        DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null);
        T GetValueOrDefault<T>(string key, T defaultValue, string fileName = null);

        bool AddOrUpdateValue(string key, string value, string fileName = null);
        bool AddOrUpdateValue(string key, bool value, string fileName = null);
        bool AddOrUpdateValue(string key, int value, string fileName = null);
        bool AddOrUpdateValue(string key, long value, string fileName = null);
        bool AddOrUpdateValue(string key, double value, string fileName = null);
        bool AddOrUpdateValue(string key, DateTime value, string fileName = null);
        bool AddOrUpdateValue<T>(string key, T value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; set; } = new JsonFileSettings();
    }

    /// <summary>
    /// One JSON object per file (settings.json, or fileName + ".json"), read again whenever
    /// StandIn.DataFolder changes; with no data folder the values stay in memory.
    /// </summary>
    class JsonFileSettings : ISettings
    {
        readonly object _lock = new object();
        readonly Dictionary<string, JsonObject> _files = new Dictionary<string, JsonObject>();
        string _folder;

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Get(key, defaultValue, fileName);
        public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => Get(key, defaultValue, fileName);
        public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Get(key, defaultValue, fileName);
        public long GetValueOrDefault(string key, long defaultValue, string fileName = null) => Get(key, defaultValue, fileName);
        public double GetValueOrDefault(string key, double defaultValue, string fileName = null) => Get(key, defaultValue, fileName);
        public DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null) => Get(key, defaultValue, fileName);
        public T GetValueOrDefault<T>(string key, T defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

        public bool AddOrUpdateValue(string key, string value, string fileName = null) => Set(key, value, fileName);
        public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Set(key, value, fileName);
        public bool AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value, fileName);
        public bool AddOrUpdateValue(string key, long value, string fileName = null) => Set(key, value, fileName);
        public bool AddOrUpdateValue(string key, double value, string fileName = null) => Set(key, value, fileName);
        public bool AddOrUpdateValue(string key, DateTime value, string fileName = null) => Set(key, value, fileName);
        public bool AddOrUpdateValue<T>(string key, T value, string fileName = null) => Set(key, value, fileName);

        T Get<T>(string key, T defaultValue, string fileName)
        {
            lock (_lock)
            {
                var values = Values(fileName);
                if (!values.TryGetPropertyValue(key, out var node) || node == null)
                    return defaultValue;
                try
                {
                    return node.Deserialize<T>();
                }
                catch (Exception e) when (e is JsonException || e is NotSupportedException || e is InvalidOperationException)
                {
                    return defaultValue;
                }
            }
        }

        bool Set<T>(string key, T value, string fileName)
        {
            lock (_lock)
            {
                var values = Values(fileName);
                var node = JsonSerializer.SerializeToNode(value);
                if (JsonNode.DeepEquals(values[key], node) && values.ContainsKey(key))
                    return false;
                values[key] = node;
                Save(fileName, values);
                return true;
            }
        }

        JsonObject Values(string fileName)
        {
            // Changing StandIn.DataFolder drops every cached file, so the next read loads from the
            // new folder; the library has no such folder and keeps values in the platform's
            // preferences store.
            if (_folder != StandIn.DataFolder)
            {
                _files.Clear();
                _folder = StandIn.DataFolder;
            }
            var name = FileName(fileName);
            if (_files.TryGetValue(name, out var values))
                return values;
            values = null;
            var path = _folder == null ? null : Path.Combine(_folder, name);
            if (path != null && File.Exists(path))
                values = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
            values = values ?? new JsonObject();
            _files[name] = values;
            return values;
        }

        void Save(string fileName, JsonObject values)
        {
            // With no data folder nothing is written, so values last only as long as the process,
            // unlike the library, whose values persist on the device.
            if (_folder == null)
                return;
            Directory.CreateDirectory(_folder);
            File.WriteAllText(Path.Combine(_folder, FileName(fileName)), values.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        static string FileName(string fileName)
        {
            // A null or empty fileName maps to settings.json; the library uses the platform's
            // default preferences for it instead.
            return (string.IsNullOrEmpty(fileName) ? "settings" : fileName) + ".json";
        }
    }
}
