/*
 * Registers the human-readable name and detail text that belong to nine numeric error codes for
 * the device models typed by IEAMxxxDeviceModelBase. The base texts class calls the overridden
 * InitializeErrorDescriptions, and this override adds entries to its shared _errorDescriptions
 * collection.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.EAMxxx
{
    public class EAMxxxPluginTexts : PluginTextsBase<IEAMxxxDeviceModelBase>
    {
        protected override void InitializeErrorDescriptions()
        {
            // The base entries are added before the ones below, so these extend the common list
            // instead of replacing it.
            base.InitializeErrorDescriptions();
            // Each entry is a code, a short title and a longer description; the codes run from
            // 0xff00 to 0xff07 in steps of one.
            _errorDescriptions.Add(new ErrorDescription(0xff00, "Battery Monitoring Warning", "Battery low of the Multiturn system. Encoder should be replaced"));
            _errorDescriptions.Add(new ErrorDescription(0xff01, "Battery Monitoring Error", "Battery of the Multiturn system is empty. Absolute position can be incorrect after restart, encoder should to be replaced"));
            _errorDescriptions.Add(new ErrorDescription(0xff02, "Multiturn Magnetic Field sequence", "Incorrect sequence of the magnetic field (i.e. due to weak or disturbed magnetic field)"));
            _errorDescriptions.Add(new ErrorDescription(0xff03, "Multiturn Magnetic Field strength", "Magnetic field too low"));
            _errorDescriptions.Add(new ErrorDescription(0xff04, "Multiturn Communication Monitor", "Internal communication error"));
            _errorDescriptions.Add(new ErrorDescription(0xff05, "Speed Monitoring", "Maximum rotation speed exceeded"));
            _errorDescriptions.Add(new ErrorDescription(0xff06, "Singleturn Magnetic Field strength", "Amplitude of Singleturn sensor out of range (i.e. due to weak or disturbed magnetic field)"));
            _errorDescriptions.Add(new ErrorDescription(0xff07, "Singleturn/Multiturn Supervision", "Multiturn- and Singleturn-sensor out of sync"));
            // This code, 0xff17, breaks the run above, so the nine codes in use are not a
            // contiguous range.
            _errorDescriptions.Add(new ErrorDescription(0xff17, "Multiturn Power On Reset", "Power-on-reset during poweredor unpowered operation (i.e. when battery is empty). Absolute position can be incorrect after restart, encoder should to be replaced."));
        }
    }
}
