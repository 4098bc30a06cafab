/*
 * Wraps a WPF resource dictionary with object keys, exposing the raw IDictionary, merged
 * dictionaries, key lookup, adding and indexing, plus an assembly id string.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;

namespace Ralrarex.Common.Resources
{
    public interface IResourceDictionary
    {
        IDictionary Dictionary { get; }

        Collection<ResourceDictionary> MergedDictionaries { get; }

        bool Contains(object key);
        void Add(object key, object value);

        ICollection Keys { get; }
        object this[object key] { get; }

        string AssemblyId { get; }
    }
}
