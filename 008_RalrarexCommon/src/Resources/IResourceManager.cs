/*
 * Looks up resources by key, optionally narrowed to an assembly id and a language, with generic
 * typed overloads. It also returns strings, image assets and dynamic resources, adds dynamic
 * resources, and finds every resource of a value type as object-value tuples. The generic
 * overloads that take an assembly id require a reference type, but the key-only one does not.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Ralrarex.Common.Resources
{
    public interface IResourceManager
    {
        ImageSource GetImageAsset(string rName);
        string GetStr(string key);
        object GetResource(string assemblyId, LanguageEnum lang, string key);
        object GetDynamicResource(object key);
        object GetResource(string assemblyId, string key);
        object GetResource(string key);

        T GetResource<T>(string assemblyId, LanguageEnum lang, string key)
            where T : class;

        T GetResource<T>(string assemblyId, string key)
            where T : class;

        T GetResource<T>(string key);
        void AddDynamicResource(object key, object item);

        IEnumerable<System.Tuple<object, TValue>> FindResources<TValue>();
    }
}
