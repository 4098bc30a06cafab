/*
 * Stores the set of deactivated plugins as an indented JSON array in one file. A missing file
 * reads as an empty list. Loading and storing use the same serializer settings, so any type names
 * written on save can be read back on load.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace Ralrarex.Common.PluginInterfaces
{
    public class JsonFilePluginActivationStorage : IPluginActivationStorage
    {
        private readonly string _fileName;

        public JsonFilePluginActivationStorage(string fileName)
        {
            _fileName = fileName;
        }

        public IEnumerable<PluginInfo> LoadInactivePlugins()
        {
            // Returning an empty array rather than null lets callers call ToList on the result
            // straight away.
            if (!File.Exists(_fileName))
            {
                return new PluginInfo[0];
            }

            var text = File.ReadAllText(_fileName);
            // TypeNameHandling.Auto writes a "$type" entry only when an object's runtime type
            // differs from its declared type.
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                Formatting = Formatting.Indented,
            };

            // PluginInfo has no parameterless constructor, so Json.NET builds each item through
            // its constructor by matching parameter names to the JSON property names.
            return JsonConvert.DeserializeObject<List<PluginInfo>>(text, settings);
        }

        public void StoreInactivePlugins(IEnumerable<PluginInfo> inactivePlugins)
        {
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                Formatting = Formatting.Indented,
            };

            // Replaces the whole file with the full current list, so a partial update is never
            // written.
            File.WriteAllText(_fileName, JsonConvert.SerializeObject(inactivePlugins, settings));
        }
    }
}
