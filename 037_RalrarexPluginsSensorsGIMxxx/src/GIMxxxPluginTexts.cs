/*
 * Extends the inherited error descriptions with one plugin-specific error code, 0xFF01.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.GIMxxx
{
    public class GIMxxxPluginTexts : PluginTextsBase<GIMxxxDeviceModelBase>
    {
        protected override void InitializeErrorDescriptions()
        {
            // The base entries are filled in first, and this sensor's entry is appended after
            // them.
            base.InitializeErrorDescriptions();

            _errorDescriptions.Add(new ErrorDescription(0xFF01, "Internal Sensor Error"));
        }
    }
}
