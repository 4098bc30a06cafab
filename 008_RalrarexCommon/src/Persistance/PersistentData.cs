using System;
using Newtonsoft.Json;

namespace Ralrarex.Common.Persistance
{
    /// <summary>
    /// The saved state of a view model. Derived data is stored with its type names, so it reads
    /// back as the type it was written as.
    /// </summary>
    public class PersistentData
    {
        public PersistentData()
        {
        }

        /// <summary>
        /// Data of a new view model of the given type.
        /// </summary>
        public PersistentData(Type viewModelType)
        {
            ViewModelType = viewModelType?.FullName;
        }

        /// <summary>
        /// The full name of the view model type that the data restores.
        /// </summary>
        public string ViewModelType { get; set; }

        /// <summary>
        /// A deep copy, of the same type as this data.
        /// </summary>
        public PersistentData Clone()
        {
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };
            return (PersistentData)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(this, settings), GetType(), settings);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
        }
    }
}
