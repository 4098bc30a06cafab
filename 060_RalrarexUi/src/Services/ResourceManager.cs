/*
 * Every lookup ends in the application's resource tree, searched with TryFindResource, whatever
 * assembly or language is passed; the typed overloads cast the result and yield null or default on
 * a miss. FindResources walks the top dictionary and each merged dictionary in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Resources;

namespace Ralrarex.Ui.Services;

/// <summary>
/// Looks resources up in the application's resources (App.xaml and the dictionaries merged there);
/// the program has one language, so assembly and language do not narrow the lookup. Image assets
/// are files in Assets/Images, else image resources of that key.
/// </summary>
public class ResourceManager : IResourceManager
{
    private readonly IPathConfiguration _pathConfiguration;

    public ResourceManager(IPathConfiguration pathConfiguration)
    {
        _pathConfiguration = pathConfiguration;
    }

    public ImageSource GetImageAsset(string rName)
    {
        var file = Path.Combine(_pathConfiguration.AssetsPath, "Images", rName);
        // A file wins over a resource of the same name; with neither, the result is null.
        return File.Exists(file) ? new BitmapImage(new Uri(file)) : GetResource<ImageSource>(rName);
    }

    public string GetStr(string key)
    {
        // A missing or non-string resource returns the key itself, so looking up "Help" with no
        // entry shows "Help".
        return GetResource(key) as string ?? key;
    }

    public object GetResource(string assemblyId, LanguageEnum lang, string key)
    {
        return GetResource(key);
    }

    public object GetDynamicResource(object key)
    {
        return Application.Current?.TryFindResource(key);
    }

    public object GetResource(string assemblyId, string key)
    {
        return GetResource(key);
    }

    public object GetResource(string key)
    {
        // A null key returns null before any lookup, as does having no running application.
        return key == null ? null : Application.Current?.TryFindResource(key);
    }

    public T GetResource<T>(string assemblyId, LanguageEnum lang, string key) where T : class
    {
        return GetResource(key) as T;
    }

    public T GetResource<T>(string assemblyId, string key) where T : class
    {
        return GetResource(key) as T;
    }

    public T GetResource<T>(string key)
    {
        // T is unconstrained here, so for a value type a miss gives its default, such as 0 for
        // int.
        return GetResource(key) is T resource ? resource : default;
    }

    public void AddDynamicResource(object key, object item)
    {
        Application.Current.Resources[key] = item;
    }

    public IEnumerable<Tuple<object, TValue>> FindResources<TValue>()
    {
        // ToList takes a snapshot, so later changes to the dictionaries do not alter the returned
        // list.
        return Application.Current == null
            ? Enumerable.Empty<Tuple<object, TValue>>()
            : Entries(Application.Current.Resources).Where(e => e.Value is TValue)
                .Select(e => Tuple.Create(e.Key, (TValue)e.Value)).ToList();
    }

    private static IEnumerable<DictionaryEntry> Entries(ResourceDictionary dictionary)
    {
        // Entries of a dictionary come before those of its merged dictionaries, nested ones
        // recursively; a key defined in two dictionaries appears twice.
        return dictionary.Cast<DictionaryEntry>().Concat(dictionary.MergedDictionaries.SelectMany(Entries));
    }
}
