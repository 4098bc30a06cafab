/*
 * Maps a plugin type to a category name string.
 */
using System;

namespace Ralrarex.Common.PluginInterfaces
{
    public interface IPluginCategorizer
    {
        string Categorize(Type pluginType);
    }
}
