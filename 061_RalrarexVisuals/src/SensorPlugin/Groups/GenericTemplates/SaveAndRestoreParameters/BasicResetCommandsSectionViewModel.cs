/*
 * Builds the "Reset" section of a device group, with one button for each reset command that the
 * section configuration enables. The buttons are ordered device, application, factory, then
 * back-to-box reset. Pressing a button asks a yes/no question through the window manager and sends
 * the command only on a yes. The help tip text comes from the configuration for the same set of
 * commands, and the help button does nothing when no text was returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.HelpTip.Descriptions;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

public class BasicResetCommandsSectionViewModel : DeviceGroupSectionViewModel
{
    private readonly IBasicResetCommand[] _basicResetCommands;
    private readonly IResetSectionConfiguration _configuration;
    private readonly HelpTipDescription _helpTipDescription;
    private readonly IWindowManager _windowManager;

    public BasicResetCommandsSectionViewModel(
        IWindowManager windowManager,
        IResetSectionConfiguration configuration,
        IEnumerable<IBasicResetCommand> resetCommands)
        : base("Reset")
    {
        _windowManager = windowManager;
        // Materialized once, so the help description and the button list see the same commands and
        // the source is not enumerated twice.
        _basicResetCommands = resetCommands.ToArray();
        _configuration = configuration;

        _helpTipDescription = configuration.GetResetHelpDescription(_basicResetCommands);

        // A null description from the configuration turns help off for this section, and
        // HelpTipButtonPressed checks for null again before showing anything.
        HelpIsValid = _helpTipDescription != null;
        InitVisualComponents();
    }

    public override void HelpTipButtonPressed(object args)
    {
        if (args is not IHavePopup popupView || _helpTipDescription == null)
        {
            return;
        }

        HelpTipService?.Show(_helpTipDescription, popupView);
    }

    private void InitVisualComponents()
    {
        // Example: with a factory command and a device command, both enabled, the device button is
        // added first (order 0) and the factory button second (order 2). Disabled or unrecognized
        // commands get no button.
        _basicResetCommands
            .Where(IsEnabled)
            .OrderBy(GetOrder, OrderByDirection.Ascending)
            .ForEach(command => AddComponent(new DeviceGroupButtonViewModel(command.Title, () => ExecuteCommand(command))));
    }

    private bool IsEnabled(IBasicResetCommand resetCommand)
    {
        return resetCommand switch
        {
            IDeviceResetCommand => _configuration.DeviceResetEnabled,
            IApplicationResetCommand => _configuration.ApplicationResetEnabled,
            IFactoryResetCommand => _configuration.FactoryResetEnabled,
            IBackToBoxResetCommand => _configuration.BackToBoxEnabled,
            _ => false,
        };
    }

    private int GetOrder(IBasicResetCommand command)
    {
        return command switch
        {
            IDeviceResetCommand => 0,
            IApplicationResetCommand => 1,
            IFactoryResetCommand => 2,
            IBackToBoxResetCommand => 3,
            _ => int.MaxValue,
        };
    }

    private async Task ExecuteCommand(IDeviceCommand resetCommand)
    {
        // The title is lowercased inside the prompt, so a title "Factory Reset" gives "...execute
        // the factory reset?".
        var dialogViewModel = new DialogViewModel("Attention", $"Are you sure that you want to execute the {resetCommand.Title.ToLower()}?", DialogSize.Small, DefaultButtons.YesAndNo);
        var dialogResult = await _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);

        // A null result is treated the same as No, and the command is not sent.
        if (dialogResult.HasValue && dialogResult.Value)
        {
            await resetCommand.SendCommandAsync();
        }
    }
}
