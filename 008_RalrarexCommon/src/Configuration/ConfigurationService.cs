using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ralrarex.Common.Configuration.Exceptions;
using Ralrarex.Common.Configuration.Migrations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// Keeps configuration objects as JSON files below "{data path}/Configuration", named by
    /// <see cref="IConfigNamingConvention"/>. Errors while reading go to the
    /// <see cref="IConfigurationErrorHandler"/> registered for the type that failed. A configuration is
    /// stored with the hash of its class's shape (<see cref="ConfigContainer{T}"/>); one stored by
    /// another shape is brought to the current one by the <see cref="IMigration"/>s from its hash.
    /// </summary>
    public class ConfigurationService : IConfigurationService
    {
        private const string TypeIdProperty = "TypeId";
        private const string DataProperty = "Data";

        private readonly IConfigNamingConvention _namingConvention;
        private readonly IReadOnlyList<IConfigurationErrorHandler> _errorHandlers;
        private readonly IReadOnlyList<IMigration> _migrations;
        private readonly ISerializationBinder _serializationBinder;
        private readonly DirectoryInfo _baseDirectory;
        private readonly ConditionalWeakTable<IConfigurationObject, string> _filesOfConfigs = new ConditionalWeakTable<IConfigurationObject, string>();

        public ConfigurationService(IPathConfiguration pathConfiguration, IConfigNamingConvention namingConvention,
            IEnumerable<IConfigurationErrorHandler> errorHandlers, IEnumerable<IMigration> migrations = null)
            : this(pathConfiguration.DataPath, namingConvention, errorHandlers, migrations)
        {
        }

        /// <summary>
        /// A service on the data folder given by its path.
        /// </summary>
        public ConfigurationService(string dataPath, IConfigNamingConvention namingConvention,
            IEnumerable<IConfigurationErrorHandler> errorHandlers, IEnumerable<IMigration> migrations)
        {
            _namingConvention = namingConvention;
            _errorHandlers = errorHandlers?.ToList() ?? new List<IConfigurationErrorHandler>();
            _migrations = migrations?.ToList() ?? new List<IMigration>();
            _baseDirectory = new DirectoryInfo(Path.Combine(dataPath, "Configuration"));
        }

        /// <summary>
        /// A service on the configuration files of the given folder (none where no folder is
        /// given), whose types are resolved by the binder.
        /// </summary>
        public ConfigurationService(IConfigNamingConvention namingConvention, ISerializationBinder serializationBinder,
            IEnumerable<IConfigurationErrorHandler> errorHandlers, string configurationFolder)
        {
            _namingConvention = namingConvention;
            _serializationBinder = serializationBinder;
            _errorHandlers = errorHandlers?.ToList() ?? new List<IConfigurationErrorHandler>();
            _migrations = new List<IMigration>();
            _baseDirectory = configurationFolder == null ? null : new DirectoryInfo(configurationFolder);
        }

        public T GetConfig<T>(string key = null) where T : class, IConfigurationObject, new()
        {
            var filePath = GetFilePath<T>(key);
            // A configuration that is a list (favourites, expansion states) starts as an empty one; one
            // that is a dictionary (the parameter file history) as an empty object.
            var isList = typeof(System.Collections.IEnumerable).IsAssignableFrom(typeof(T))
                         && !typeof(System.Collections.IDictionary).IsAssignableFrom(typeof(T));
            var config = File.Exists(filePath)
                ? Read<T>(File.ReadAllText(filePath))
                : Deserialize<T>(isList ? "[]" : "{}");
            _filesOfConfigs.AddOrUpdate(config, filePath);

            return config;
        }

        public void SetConfig<T>(T config, string key = null) where T : class, IConfigurationObject
        {
            var filePath = GetFilePath<T>(key);
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            var container = new ConfigContainer<T> { ConfigurationClassHashCode = ConfigurationClassHash.Of(typeof(T)), Configuration = config };
            File.WriteAllText(filePath, JsonConvert.SerializeObject(container, CreateSettings()));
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
            return _baseDirectory == null ? null : _namingConvention.GetConfigFileFullName(typeof(T), _baseDirectory, key);
        }

        /// <summary>
        /// A stored configuration: in its container, migrated where it was stored by another shape
        /// of its class (a file with no container is the configuration itself).
        /// </summary>
        private T Read<T>(string json) where T : new()
        {
            var token = JToken.Parse(json);
            if (!(token is JObject stored) || stored.Property(nameof(ConfigContainer<T>.ConfigurationClassHashCode)) == null)
            {
                return Deserialize<T>(json);
            }

            var serializer = JsonSerializer.Create(CreateSettings());
            var container = stored.ToObject<ConfigContainer<T>>(serializer);
            var hash = container.ConfigurationClassHashCode;
            var data = stored[nameof(ConfigContainer<T>.Configuration)];
            while (hash != ConfigurationClassHash.Of(typeof(T)) && _migrations.FirstOrDefault(m => m.SourceTypeHash == hash) is { } migration)
            {
                var migrated = migration.MigrateUp(data?.ToObject(migration.SourceType, serializer));
                if (migrated is T result)
                {
                    return result;
                }

                hash = migration.TargetTypeHash;
                data = migrated == null ? null : JToken.FromObject(migrated, serializer);
            }

            return container.Configuration == null ? new T() : container.Configuration;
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
                SerializationBinder = _serializationBinder,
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
        /// Populates only the properties that declare a [DefaultValue]; a get-only collection (the
        /// ports' modes) is filled in place.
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

                if (!property.Writable)
                {
                    property.ObjectCreationHandling = ObjectCreationHandling.Reuse;
                }

                return property;
            }
        }
    }
}
