/*
 * Opens the teach dialog for a device model. The model must report advanced teach functions;
 * otherwise the call throws before anything is shown. It builds a TeachBoxViewModel from the
 * model, the channel type, the optional hint texts and the injected services. It wraps that view
 * model in a variable-size dialog with only a Close button and shows it through the window
 * manager, with the given parent as owner.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;

public class TeachBoxFactory : ITeachBoxFactory
{
    private readonly IHelpTipService _helpTipService;
    private readonly INotificationService _notificationService;
    private readonly IWindowManager _windowManager;

    public TeachBoxFactory(IWindowManager windowManager,
        IHelpTipService helpTipService,
        INotificationService notificationService)
    {
        _windowManager = windowManager;
        _helpTipService = helpTipService;
        _notificationService = notificationService;
    }

    public Task OpenTeachBoxFor(IDeactivate parent, IDeviceModel deviceModel, SscType sscType,
        HintTextCollections hintTextCollections = null)
    {
        // The check throws synchronously instead of returning a faulted task, so the caller gets
        // the exception before any view model or dialog exists.
        if (!deviceModel.HasAdvancedTeachFunctions())
        {
            throw new InvalidOperationException(
                $"{deviceModel} doesn't implement functions for advanced teaching.");
        }

        var teachBox = new TeachBoxViewModel(deviceModel, _windowManager, sscType, hintTextCollections,
            _helpTipService, _notificationService);

        // The dialog title is the view model's DisplayName, and the task returned is the one from
        // the window manager.
        return _windowManager.ShowSelfClosingDialogAsync(parent,
            new DialogViewModel(teachBox.DisplayName, teachBox, DialogSize.Variable, DefaultButtons.Close));
    }
}
