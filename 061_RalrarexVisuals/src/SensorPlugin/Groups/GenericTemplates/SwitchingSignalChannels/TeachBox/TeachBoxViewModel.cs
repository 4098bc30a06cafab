/*
 * A dialog view model that shows the teach pages for one switching signal channel as tabs and
 * keeps device teach state consistent while the user moves between them. The constructor builds
 * the title, then adds one tab for each teach variant the device supports and selects the first
 * tab. A tab bar PropertyChanged handler turns each tab selection into a SelectedTeachVm
 * assignment and activates that page. When the device's teach state shows it is waiting for a
 * command, a page change asks the user before sending a cancel-teach command, and closing the
 * dialog sends one as well.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels.SpecialCase;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using MoreLinq;
using Nito.AsyncEx;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;

public class TeachBoxViewModel : Conductor<TeachBaseViewModel>.Collection.OneActive, IDialogContent, IDisposable
{
    private readonly IDeviceModel _deviceModel;
    private readonly IHelpTipService _helpTipService;
    private readonly HintTextCollections _hintTexts;
    private readonly INotificationService _notificationService;
    private readonly SscType _sscType;
    private readonly ITeachStateParameter _teachStateParameter;
    private readonly IWindowManager _windowManager;
    private TeachBaseViewModel _selectedTeachVm;
    /// <summary>
    /// Stays true until the first SelectedTeachVm setter run finishes, so the selection made by
    /// InitTabBar never prompts the user.
    /// </summary>
    private bool _isInitialSetterCallOfTeachVm = true;

    public TeachBoxViewModel(IDeviceModel deviceModel,
                             IWindowManager windowManager,
                             SscType sscType,
                             HintTextCollections hintTexts,
                             IHelpTipService helpTipService,
                             INotificationService notificationService)
    {
        if (!deviceModel.HasAdvancedTeachFunctions())
        {
            throw new InvalidOperationException("deviceModel doesn't implement any advanced teach functions.");
        }

        _deviceModel = deviceModel;
        _windowManager = windowManager;
        _sscType = sscType;
        _helpTipService = helpTipService;
        _notificationService = notificationService;
        // A null hint collection becomes an empty one so InitTabBar can read its members.
        _hintTexts = hintTexts ?? new HintTextCollections();
        // Must be assigned before InitTabBar, because selecting the first tab there runs the
        // SelectedTeachVm setter, which reads this parameter.
        _teachStateParameter = _deviceModel.GetParameter<ITeachStateParameter>();

        SetDisplayName();
        InitTabBar();
    }

    public TabBarViewModel TabBarVm { get; private set; }

    /// <summary>
    /// With a single teach variant the tab bar is hidden.
    /// </summary>
    public bool TabBarIsVisible => TabBarVm.Tabs.Count > 1;

    public TeachBaseViewModel SelectedTeachVm
    {
        get => _selectedTeachVm;
        private set
        {
            // The cast makes this a reference comparison, so reselecting the current page does
            // nothing.
            if ((object)_selectedTeachVm == value)
            {
                return;
            }

            var valueWasAssigned = true;

            // A teach process is still pending on the device, so leaving the current page must
            // cancel it.
            if (_teachStateParameter.WaitForCommandStateIsActive())
            {
                if (_isInitialSetterCallOfTeachVm)
                {
                    // On the first selection no page has started a teach yet, so a leftover
                    // process is cancelled without asking; the task is not awaited.
                    SendCancelTeachCommandAsync();
                }
                else
                {
                    // Returns false when the user declines, leaving the current page selected.
                    valueWasAssigned = AskUserForTeachSelectionConfirmation();
                }
            }

            if (valueWasAssigned)
            {
                Set(ref _selectedTeachVm, value);
            }

            // Cleared on every call, whether or not the value was assigned.
            _isInitialSetterCallOfTeachVm = false;
        }
    }

    public void OnDeactivate()
    {
        Dispose();
    }

    public void Dispose()
    {
        // Only tab items that implement IDisposable are disposed.
        foreach (var disposable in TabBarVm.Tabs
                                           .Select(tabVm => tabVm.TabItem)
                                           .OfType<IDisposable>())
        {
            disposable.Dispose();
        }

        TabBarVm.PropertyChanged -= TabBarVm_PropertyChanged;
        TabBarVm.Dispose();
    }

    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        // Runs on the thread pool; ForceUpdate refreshes the teach state first, so the cancel is
        // sent only if the device is still waiting for a command.
        await Task.Run(async () =>
        {
            _teachStateParameter.ForceUpdate();

            if (_teachStateParameter.WaitForCommandStateIsActive())
            {
                ShowCancelTeachToast();
                await SendCancelTeachCommandAsync();
            }
        }, cancellationToken);

        // Base deactivation runs only after any cancel command has completed.
        await base.OnDeactivateAsync(close, cancellationToken);
    }

    private void SetDisplayName()
    {
        // Example: a device with only dynamic teach gets the dynamic title, one with only
        // two-point teach gets the two-point title, and any other mix gets the advanced title.
        DisplayName = _deviceModel.HasOnlyDynamicTeachFunctions()
            ? TeachBoxTexts.DynamicTeachTitle
            : _deviceModel.HasOnlyTwoPointTeachFunctions()
                ? TeachBoxTexts.TwoPointTeachTitle
                : TeachBoxTexts.AdvancedTeachTitle;

        DisplayName += $" - {_sscType.GetDescription()}";
    }

    private bool AskUserForTeachSelectionConfirmation()
    {
        var dialogVm = new DialogViewModel("Attention",
                                           "When you leave this page, the current teach process will be canceled. Do you want to continue? ",
                                           DialogSize.Small,
                                           DefaultButtons.YesAndNo);
        // AsyncContext.Run blocks until the dialog closes, so the result is available inside the
        // synchronous property setter.
        AsyncContext.Run(() => _windowManager.ShowSelfClosingDialogAsync(this, dialogVm));

        // Any result other than true, including null when the dialog closes without a choice,
        // counts as No.
        if (dialogVm.Result == true)
        {
            ShowCancelTeachToast();
            SendCancelTeachCommandAsync();
            return true;
        }

        // Moves the tab bar back to the current page; the handler it triggers assigns the same
        // reference, so the setter returns early.
        SetSelectedTabToCurrentTeachVm();
        return false;
    }

    private void ShowCancelTeachToast()
    {
        _notificationService.NotifyInfo($"{_deviceModel.GetCommand<ICancelTeachCommand>().Title} sent to device.",
                                        "Command was sent to device.",
                                        new DisplayOptions(DisplayDuration.For3Seconds));
    }

    private void SetSelectedTabToCurrentTeachVm()
    {
        // Yields null when no tab holds the current page.
        TabBarVm.SelectedTab = TabBarVm.Tabs.FirstOrDefault(tab => tab.TabItem == _selectedTeachVm);
    }

    private async Task SendCancelTeachCommandAsync()
    {
        await _deviceModel.GetCommand<ICancelTeachCommand>()
                          .SendCommandAsync();
    }

    private void InitTabBar()
    {
        TabBarVm = new TabBarViewModel();

        if (_deviceModel.HasTwoPointTeachSp1Functions())
        {
            // Devices marked INeedTeachAssistantWithSpecialHandling get the special-case variant
            // of the page.
            var tab = _deviceModel is INeedTeachAssistantWithSpecialHandling
                ? new TwoPointTeachSp1SpecialCaseViewModel(_deviceModel,
                    _sscType,
                    _hintTexts.TwoPointTeachHintTextCollection,
                    _helpTipService,
                    _notificationService)
                : new TwoPointTeachSp1ViewModel(_deviceModel,
                    _sscType,
                    _hintTexts.TwoPointTeachHintTextCollection,
                    _helpTipService,
                    _notificationService);
            TabBarVm.AddTab(new TabViewModel(tab));
        }

        // The SP2 two-point tab appears only if the switch mode's current state is one of the
        // states that support two points.
        if (_deviceModel.HasTwoPointTeachSp2Functions() &&
            _deviceModel.GetParameter<ISscSwitchModeParameter>()
                        .GetStatesWhereTwoPointsAreSupported()
                        .Contains(_deviceModel.GetParameter<ISscSwitchModeParameter>().ActualStateFlag))
        {
            var tab = _deviceModel is INeedTeachAssistantWithSpecialHandling
                ? new TwoPointTeachSp2SpecialCaseViewModel(_deviceModel,
                    _sscType,
                    _hintTexts.TwoPointTeachHintTextCollection,
                    _helpTipService,
                    _notificationService)
                : new TwoPointTeachSp2ViewModel(_deviceModel,
                    _sscType,
                    _hintTexts.TwoPointTeachHintTextCollection,
                    _helpTipService,
                    _notificationService);
            TabBarVm.AddTab(new TabViewModel(tab));
        }

        // All dynamic teach tabs share the dynamic hint text collection.
        if (_deviceModel.HasDynamicTeachSp1Functions())
        {
            TabBarVm.AddTab(new TabViewModel(new DynamicTeachSp1ViewModel(_deviceModel,
                _sscType,
                _hintTexts.DynamicTeachHintTextCollection,
                _helpTipService,
                _notificationService)));
        }

        if (_deviceModel.HasDynamicTeachSp2Functions())
        {
            TabBarVm.AddTab(new TabViewModel(new DynamicTeachSp2ViewModel(_deviceModel,
                _sscType,
                _hintTexts.DynamicTeachHintTextCollection,
                _helpTipService,
                _notificationService)));
        }

        if (_deviceModel.HasDynamicTeachSp1Sp2Functions())
        {
            TabBarVm.AddTab(new TabViewModel(new DynamicTeachSp1Sp2ViewModel(_deviceModel,
                _sscType,
                _hintTexts.DynamicTeachHintTextCollection,
                _helpTipService,
                _notificationService)));
        }

        // The handler is attached before the first selection so that setting SelectedTab below
        // runs the setter and activates the first page; First throws if no tab was added.
        TabBarVm.PropertyChanged += TabBarVm_PropertyChanged;
        TabBarVm.SelectedTab = TabBarVm.Tabs.First();
        NotifyOfPropertyChange(nameof(TabBarIsVisible));
    }

    private void TabBarVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only changes to SelectedTab matter here.
        if (!e.PropertyName.Equals(nameof(TabBarVm.SelectedTab)))
        {
            return;
        }

        SelectedTeachVm = (TeachBaseViewModel)TabBarVm.SelectedTab.TabItem;
        // Blocks until activation completes; when the user declined a change, SelectedTeachVm
        // still holds the previous page, so that page is the one activated.
        Nito.AsyncEx.AsyncContext.Run(() => ActivateItemAsync(SelectedTeachVm));
    }
}
