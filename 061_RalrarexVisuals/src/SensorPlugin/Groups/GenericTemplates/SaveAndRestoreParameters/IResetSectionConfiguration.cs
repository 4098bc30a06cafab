/*
 * Switches for which reset kinds are enabled (device, application, back-to-box and factory) and a
 * builder of help text for given reset commands.
 */
using Ralrarex.Common.HelpTip.Descriptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

public interface IResetSectionConfiguration {
    bool DeviceResetEnabled { get; }
    bool ApplicationResetEnabled { get; }
    bool BackToBoxEnabled { get; }
    bool FactoryResetEnabled { get; }
    HelpTipDescription GetResetHelpDescription(IEnumerable<IBasicResetCommand> resetCommands);
}
