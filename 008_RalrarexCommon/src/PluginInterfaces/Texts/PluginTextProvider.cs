/*
 * Finds the injected plugin texts object that belongs to a given type.
 */
namespace Ralrarex.Common.PluginInterfaces.Texts;

public class PluginTextProvider : IPluginTextProvider
{
    private readonly IEnumerable<IPluginTexts> _pluginTexts;

    public PluginTextProvider(IEnumerable<IPluginTexts> pluginTexts)
    {
        _pluginTexts = pluginTexts;
    }

    public IPluginTexts TextsFor<T>()
    {
        // The first match wins, and the result is null when no texts claim T.
        return _pluginTexts.FirstOrDefault(x => x.IsTextFor<T>());
    }
}
