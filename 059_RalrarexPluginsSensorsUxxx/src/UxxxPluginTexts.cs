/*
 * Builds this plugin's sensor display name from the IODD device name and appends " Add-on".
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using System.Text.RegularExpressions;

namespace Ralrarex.Plugins.Sensors.Uxxx;

public class UxxxPluginTexts : PluginTextsBase<UxxxDeviceModelBase>
{
    protected override string GetDeviceName(ISensor sensor)
    {
        // This is null when the sensor is not IO-Link.
        string deviceName =
            ((sensor as Common.Devices.IoLink.IIoLinkSensor)
            ?.IoddExt.Iodd.DeviceName);

        // A null name still yields " Add-on".
        return HandleSpecialNames(deviceName)
            + " Add-on";
    }

    private string HandleSpecialNames(string deviceName)
    {
        // For combined names, only the part from "UR12" onward is kept. For example,
        // "U300-A/UR12-B" becomes "UR12-B".
        if (deviceName != null && Regex.IsMatch(deviceName, "^U300.+/UR12."))
        {
            return Regex.Match(deviceName, "UR12.+").Value;
        }

        return deviceName;
    }
}
