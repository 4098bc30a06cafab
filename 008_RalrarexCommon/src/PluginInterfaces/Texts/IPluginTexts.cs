/*
 * Texts for one plugin: title, sidebar title and tooltip for a given sensor, a check whether the
 * set belongs to type T, and error descriptions.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.PluginInterfaces.Texts
{
    public interface IPluginTexts
    {
        string GetPluginTitle(ISensor sensor);
        string GetSidebarTitle(ISensor sensor);
        string GetToolTip(ISensor sensor);
        bool IsTextFor<T>();
        IEnumerable<ErrorDescription> GetErrorDescriptions();
    }
}
