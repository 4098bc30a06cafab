/*
 * Returns the text set for the plugin type T.
 */
namespace Ralrarex.Common.PluginInterfaces.Texts
{
    public interface IPluginTextProvider
    {
        IPluginTexts TextsFor<T>();
    }
}
