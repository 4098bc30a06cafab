using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    /// <summary>
    /// Device descriptions (FDD) are the JSON form of <see cref="FlexDeviceDescription"/>: each
    /// variable and command names its class in "$type" (e.g. "ModBusHoldingRegisterVariable"), enums
    /// are written by name. Only the description classes of this assembly can be named. The
    /// connection list is a JSON array of <see cref="ConnectionDescription"/>.
    /// </summary>
    public class FddParser : IFddParser
    {
        private static readonly JsonSerializerSettings Settings = new()
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new DescriptionTypeBinder(),
            Converters = { new StringEnumConverter() },
            NullValueHandling = NullValueHandling.Ignore,
            Formatting = Formatting.Indented
        };

        public IEnumerable<ConnectionDescription> ParseConnections(FileInfo file)
        {
            return JsonConvert.DeserializeObject<List<ConnectionDescription>>(File.ReadAllText(file.FullName), Settings)
                   ?? new List<ConnectionDescription>();
        }

        public FlexDeviceDescription ParseFile(FileInfo file)
        {
            return ParseText(File.ReadAllText(file.FullName));
        }

        public FlexDeviceDescription ParseText(string text)
        {
            return JsonConvert.DeserializeObject<FlexDeviceDescription>(text, Settings)
                   ?? throw new InvalidDataException("Empty device description.");
        }

        public string Serialize(FlexDeviceDescription description)
        {
            return JsonConvert.SerializeObject(description, Settings);
        }

        /// <summary>
        /// Names a class by its simple name; a name that is no variable or command class of the
        /// device descriptions is refused.
        /// </summary>
        private class DescriptionTypeBinder : ISerializationBinder
        {
            private static readonly Dictionary<string, Type> Types = typeof(FddParser).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && (typeof(IFlexVariable).IsAssignableFrom(t) || typeof(IFlexCommand).IsAssignableFrom(t)))
                .ToDictionary(t => t.Name);

            public Type BindToType(string? assemblyName, string typeName)
            {
                return Types.TryGetValue(typeName, out var type)
                    ? type
                    : throw new JsonSerializationException($"Unknown description type {typeName}.");
            }

            public void BindToName(Type serializedType, out string? assemblyName, out string? typeName)
            {
                assemblyName = null;
                typeName = serializedType.Name;
            }
        }
    }
}
