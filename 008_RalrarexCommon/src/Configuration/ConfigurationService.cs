using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ralrarex.Common.Configuration.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// Keeps configuration objects as JSON files below "{data path}/Configuration", named by
    /// <see cref="IConfigNamingConvention"/>. Errors while reading go to the
    /// <see cref="IConfigurationErrorHandler"/> registered for the type that failed.
    /// </summary>
    public class ConfigurationService : IConfigurationService
    {
        private const string TypeIdProperty = "TypeId";
        private const string DataProperty = "Data";

        private readonly IConfigNamingConvention _namingConvention;
        private readonly IReadOnlyList<IConfigurationErrorHandler> _errorHandlers;
        private readonly DirectoryInfo _baseDirectory;
        private readonly ConditionalWeakTable<IConfigurationObject, string> _filesOfConfigs = new ConditionalWeakTable<IConfigurationObject, string>();

        public ConfigurationService(IPathConfiguration pathConfiguration, IConfigNamingConvention namingConvention,
            IEnumerable<IConfigurationErrorHandler> errorHandlers)
        {
            _namingConvention = namingConvention;
            _errorHandlers = errorHandlers?.ToList() ?? new List<IConfigurationErrorHandler>();
            _baseDirectory = new DirectoryInfo(Path.Combine(pathConfiguration.DataPath, "Configuration"));
        }

        public T GetConfig<T>(string key = null) where T : class, IConfigurationObject, new()
        {
            var filePath = GetFilePath<T>(key);
            // A configuration that is a list (favourites, expansion states) starts as an empty one; one
            // that is a dictionary (the parameter file history) as an empty object.
            var isList = typeof(System.Collections.IEnumerable).IsAssignableFrom(typeof(T))
                         && !typeof(System.Collections.IDictionary).IsAssignableFrom(typeof(T));
            var config = File.Exists(filePath)
                ? Deserialize<T>(File.ReadAllText(filePath))
                : Deserialize<T>(isList ? "[]" : "{}");
            _filesOfConfigs.AddOrUpdate(config, filePath);

            return config;
        }

        public void SetConfig<T>(T config, string key = null) where T : class, IConfigurationObject
        {
            var filePath = GetFilePath<T>(key);
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, JsonConvert.SerializeObject(config, CreateSettings()));
            _filesOfConfigs.AddOrUpdate(config, filePath);
        }

        public bool HasConfig<T>(string key = null) where T : class, IConfigurationObject
        {
            return File.Exists(GetFilePath<T>(key));
        }

        public void RemoveConfig(IConfigurationObject config)
        {
            if (config != null && _filesOfConfigs.TryGetValue(config, out var filePath))
            {
                File.Delete(filePath);
                _filesOfConfigs.Remove(config);
            }
        }

        public void Export<T>(T config, string filePath, bool withTypeId = true) where T : class, IConfigurationObject
        {
            var data = JObject.FromObject(config, JsonSerializer.Create(CreateSettings()));
            var content = withTypeId
                ? new JObject { [TypeIdProperty] = ConfigNamingConvention.GetTypeId(typeof(T)), [DataProperty] = data }
                : data;
            File.WriteAllText(filePath, content.ToString(Formatting.Indented));
        }

        public T Import<T>(string filePath, bool withTypeId = true) where T : class, IConfigurationObject, new()
        {
            JObject content;
            try
            {
                content = JObject.Parse(File.ReadAllText(filePath));
            }
            catch (JsonReaderException e)
            {
                throw new ConfigurationCorruptException($"The file {filePath} holds no configuration.", e);
            }

            if (!withTypeId)
            {
                return Deserialize<T>(content.ToString());
            }

            var typeId = (string)content[TypeIdProperty];
            if (!string.Equals(typeId, ConfigNamingConvention.GetTypeId(typeof(T)), StringComparison.OrdinalIgnoreCase))
            {
                throw new ConfigurationWrongDataTypeException($"The file {filePath} holds no {typeof(T).Name}.");
            }

            return Deserialize<T>(content[DataProperty]?.ToString() ?? "{}");
        }

        private string GetFilePath<T>(string key)
        {
            return _namingConvention.GetConfigFileFullName(typeof(T), _baseDirectory, key);
        }

        /// <summary>
        /// Values missing from the text get the [DefaultValue] of their property; a property with
        /// none keeps the value it was initialized with.
        /// </summary>
        private T Deserialize<T>(string json) where T : new()
        {
            return JsonConvert.DeserializeObject<T>(json, CreateSettings()) ?? new T();
        }

        private JsonSerializerSettings CreateSettings()
        {
            return new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                // A value stored as an object (a parameter set's settings, such as its device
                // compatibility entry) keeps its type.
                TypeNameHandling = TypeNameHandling.Auto,
                DefaultValueHandling = DefaultValueHandling.Populate,
                ContractResolver = DeclaredDefaultsResolver.Instance,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                Error = (sender, args) =>
                {
                    var errorObject = args.CurrentObject;
                    var handler = errorObject == null ? null : _errorHandlers.FirstOrDefault(h => h.HandledType.IsInstanceOfType(errorObject));
                    if (handler != null)
                    {
                        handler.Handle(errorObject, args.ErrorContext);
                    }
                }
            };
        }

        /// <summary>
        /// Populates only the properties that declare a [DefaultValue].
        /// </summary>
        private sealed class DeclaredDefaultsResolver : DefaultContractResolver
        {
            public static readonly DeclaredDefaultsResolver Instance = new DeclaredDefaultsResolver();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (property.DefaultValue == null)
                {
                    property.DefaultValueHandling = DefaultValueHandling.Include;
                }

                return property;
            }
        }
    }
}
