/*
 * Builds the help-tip table that explains the reset commands a device offers. Four virtual flags
 * switch each reset kind on or off. GetResetHelpDescription adds an entry for a kind only when its
 * flag is on and the given commands include one of that kind. Derived configurations narrow the
 * table by overriding flags.
 */
using Ralrarex.Common.HelpTip.Descriptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

public class CompleteResetSectionConfiguration : IResetSectionConfiguration
{
    /// <summary>
    /// Each flag defaults to true. A derived configuration that overrides one to false drops that
    /// kind's entry even when the device has the command.
    /// </summary>
    public virtual bool DeviceResetEnabled => true;
    public virtual bool ApplicationResetEnabled => true;
    public virtual bool FactoryResetEnabled => true;
    public virtual bool BackToBoxEnabled => true;

    /// <summary>
    /// Starts with a "Reset" header, then adds an image-header element and a text element for each
    /// enabled, present kind, in the fixed order device, application, factory, back to box. It
    /// sizes the tip from its content last.
    /// </summary>
    public virtual HelpTipDescription GetResetHelpDescription(IEnumerable<IBasicResetCommand> resetCommands)
    {
        var helpTip = new HelpTipDescription()
        {
            HelpTipBaseType = HelpTipBaseType.Table, 
            HelpTipSize = HelpTipSize.Small, 
            Width = 0,
            Height = 0
        };
        helpTip.Elements.Add(new HelpTipElement(HelpTipContentType.Embedded) { Header = "Reset" });
        // The entry needs both the flag and a command passing the AnyOfType check for the matching
        // interface.
        if (DeviceResetEnabled && resetCommands.AnyOfType<IDeviceResetCommand>())
        {
            helpTip.Elements.Add(new HelpTipElement(HelpTipContentType.Image) { Header = "Device reset" });
            helpTip.Elements.Add(new HelpTipElement(HelpTipContentType.Internal) { 
                Text = "Software reboot of the sensor, parameters remain unchanged." });
        }
        if (ApplicationResetEnabled && resetCommands.AnyOfType<IApplicationResetCommand>())
        {
            helpTip.Elements.Add(new HelpTipElement(HelpTipContentType.Image) { Header = "Application reset" });
            helpTip.Elements.Add(new HelpTipElement(HelpTipContentType.Internal) { 
                Text = "All parameters except for the application-specific tag, function tag and location tag are reset to the factory settings. If data storage is activated with the Backup + Restore setting, the factory settings are transferred to the data storage of the IO-Link master. When using the data storage with the Restore setting, the parameterization of the device is immediately overwritten with the values stored in the data storage of the IO-Link master." });
        }
        if (FactoryResetEnabled && resetCommands.AnyOfType<IFactoryResetCommand>())
        {
            helpTip.Elements.Add(new HelpTipElement(HelpTipContentType.Image) { Header = "Factory reset" });
            helpTip.Elements.Add(new HelpTipElement(HelpTipContentType.Internal) { 
                Text = "All parameters are reset to the factory settings. If Datastorage is activated, the parameterization of the device is overwritten with the values stored in the Data Storage of the IO-Link master the next time IO-Link communication is restarted (e.g. PowerCycle, Device Reset)." });
        }
        if (BackToBoxEnabled && resetCommands.AnyOfType<IBackToBoxResetCommand>())
        {
            helpTip.Elements.Add(new HelpTipElement(HelpTipContentType.Image) { Header = "Back to box" });
            helpTip.Elements.Add(new HelpTipElement(HelpTipContentType.Internal) { 
                Text = "All parameters are reset to the factory settings. IO-Link communication is interrupted until the next PowerCycle of the device (PLC may report an error). If Datastorage is activated, the parameterization of the device is overwritten with the values stored in the Data Storage of the IO-Link master after the next PowerCycle." });
        }

        // Header elements have no Text and count as length 0, and the leading header keeps the
        // list non-empty so Max has a value. With only the device-reset text, which is under 100
        // characters, the width is 400; any of the three longer texts makes it 800.
        helpTip.Width = helpTip.Elements.Max(x => x.Text?.Length ?? 0) < 100 ? 400 : 800;
        // The header plus one kind gives 3 elements and height 400; two or more kinds give at
        // least 5 elements and height 800.
        helpTip.Height = helpTip.Elements.Count < 4 ? 400 : 800;
        return helpTip;
    }
}
