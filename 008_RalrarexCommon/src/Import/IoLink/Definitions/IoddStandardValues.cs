using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Ralrarex.Common.Import.Iodd.Loader.V1_1_0;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Import.IoLink.Definitions
{
    /// <summary>
    /// The standard data types, variables and events of IO-Link, read once from the standard
    /// definitions file beside the program. Without that file no standard item is known.
    /// </summary>
    public class IoddStandardValues : IIoddStandardValues
    {
        public const string FileName = "IODD-StandardDefinitions1.1.xml";

        private static readonly ILogger Logger = Logger<IoddStandardValues>.Create();
        private readonly Dictionary<string, DataItemBase> _dataTypes = new Dictionary<string, DataItemBase>();
        private readonly Dictionary<string, DataItemBase> _variables = new Dictionary<string, DataItemBase>();
        private readonly Dictionary<int, EventDescription> _events = new Dictionary<int, EventDescription>();

        public IoddStandardValues()
        {
            // Looked up in the program's base directory, not in the current working directory.
            var filePath = Path.Combine(AppContext.BaseDirectory, FileName);
            if (!File.Exists(filePath))
            {
                Logger.Warning($"IO-Link standard definitions not found at {filePath}.");
                // A missing file leaves all three tables empty, so every lookup returns null.
                // Nothing is thrown.
                return;
            }

            IODDStandardDefinitions definitions;
            using (var stream = File.OpenRead(filePath))
            {
                definitions = (IODDStandardDefinitions)new XmlSerializer(typeof(IODDStandardDefinitions)).Deserialize(stream);
            }

            // Only primary-language texts are used; a missing collection gives an empty table.
            var texts = new TextRefTable(definitions.ExternalTextCollection?.PrimaryLanguage?.Text ?? Array.Empty<TextDefinitionT>());
            // The factory gets this instance while the tables are still being filled.
            var factory = new DataItemFactory(texts, this);
            foreach (var datatype in (definitions.DatatypeCollection?.Datatype).SaveIterate())
            {
                // When an id repeats, the later entry replaces the earlier one.
                _dataTypes[datatype.id] = factory.CreateDataItem(datatype.id, datatype);
            }

            foreach (var variable in definitions.VariableCollection.SaveIterate())
            {
                _variables[variable.id] = factory.CreateStdVariableItem(variable);
            }

            foreach (var eventDesc in (definitions.EventCollection?.Event).SaveIterate())
            {
                _events[eventDesc.code] = factory.CreateEventDescription(eventDesc);
            }
        }

        /// <summary>
        /// A copy of the standard type under the new id; null when the type is not a standard one.
        /// </summary>
        public DataItemBase GetItemFromDataTypes(string newValueId, string typeId)
        {
            return typeId != null && _dataTypes.TryGetValue(typeId, out var item) ? item.CloneDeep(newValueId) : null;
        }

        public DataItemBase GetVariableClone(string id)
        {
            // GetVariableOriginal hands out the stored instance, and a change to it is seen by
            // every later lookup. This method returns CloneDeep's result instead.
            return GetVariableOriginal(id)?.CloneDeep();
        }

        public DataItemBase GetVariableOriginal(string id)
        {
            return id != null && _variables.TryGetValue(id, out var item) ? item : null;
        }

        public EventDescription GetEventDescription(int code)
        {
            // An unknown event code gives null.
            return _events.TryGetValue(code, out var description) ? description : null;
        }
    }
}
