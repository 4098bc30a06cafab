using Newtonsoft.Json;

namespace Ralrarex.Common.Persistance
{
    /// <summary>
    /// The saved state of a view model. Derived data is stored with its type names, so it reads
    /// back as the type it was written as.
    /// </summary>
    public class PersistentData
    {
        /// <summary>
        /// The full name of the view model type that the data restores.
        /// </summary>
        public string ViewModelType { get; set; }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
        }
    }
}
