using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.TeachBox.TeachViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using MoreLinq;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox
{
    /// <summary>
    /// Represents the generic view model providing a teach box for <see cref="ISensor"/>s.
    /// </summary>
    /// <seealso cref="Caliburn.Micro.Conductor{TTeachBase}.Collection.OneActive" />
    /// <seealso cref="Ralrarex.Visuals.Dialogs.IDialogContent" />
    /// <seealso cref="System.IDisposable" />
    public class TeachBoxViewModel : Conductor<TeachBaseViewModel>.Collection.OneActive, IDialogContent, IDisposable
    {
        private readonly IDeviceModel _deviceModel;
        private readonly IWindowManager _windowManager;
        private readonly SscType _sscType;
        private readonly HintTextCollections _hintTexts;
        private readonly IHelpTipService _helpTipService;
        private readonly INotificationService _notificationService;
        private readonly ITeachStateParameter _teachStateParameter;
        private TeachBaseViewModel? _selectedTeachVm;
        /// <summary>
        /// The first selection happens during construction. At that point a pending teach is
        /// cancelled without asking, because there is no user action to confirm.
        /// </summary>
        private bool _isInitialSetterCallOfTeachVm = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TeachBoxViewModel" /> class.
        /// </summary>
        /// <param name="deviceModel">The abstract model of the sensor which the generic DTM teach dialog should handle.</param>
        /// <param name="windowManager">An object that manages and provides the presentation of <see cref="Screen"/>s.</param>
        /// <param name="sscType">Type of The SSC.</param>
        /// <param name="hintTexts">The hint texts.</param>
        /// <param name="helpTipService">Manages and provides the help texts.</param>
        /// <param name="notificationService">Toast notification service</param>
        /// <exception cref="InvalidOperationException">It's expected, that <paramref name="deviceModel"/> implements 
        /// at least one advanced teach function.</exception>
        public TeachBoxViewModel(IDeviceModel deviceModel, IWindowManager windowManager, SscType sscType, HintTextCollections? hintTexts, IHelpTipService helpTipService, INotificationService notificationService)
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
            _hintTexts = hintTexts ?? new HintTextCollections();
            // Every device passed here must expose a teach state parameter; the setter and
            // OnDeactivate use it without a null check.
            _teachStateParameter = _deviceModel.GetParameter<ITeachStateParameter>();
            
            SetDisplayName();
            InitTabBar();
        }

        /// <summary>
        /// Gets the tab bar.
        /// </summary>
        /// <value>The tab bar.</value>
        public TabBarViewModel TabBarVm { get; private set; }

        /// <summary>
        /// Gets a value indicating whether a tab bar should be presented.
        /// </summary>
        /// <value><c>true</c> if one or more than one tab must be presented; otherwise, <c>false</c>.</value>
        public bool TabBarIsVisible => TabBarVm.Tabs.Count > 1;

        /// <summary>
        /// Gets or sets the current selected teach view model.
        /// </summary>
        /// <value>The current selected teach view model.</value>
        public TeachBaseViewModel? SelectedTeachVm
        {
            get => _selectedTeachVm;
            private set
            {
                // Reselecting the same tab must not trigger the confirmation prompt.
                if (_selectedTeachVm == value)
                {
                    return;
                }

                bool teachVmCanSwitch = true;
                if (_teachStateParameter.WaitForCommandStateIsActive())
                {
                    if (_isInitialSetterCallOfTeachVm)
                    {
                        // Note: This should never happen, but there exists one buggy DTM which provides
                        // after a second boot process an "dt_w_cmd" device state (see PIF-2038).
                        #pragma warning disable 4014
                        SendCancelTeachCommandAsync();
                        #pragma warning restore 4014
                    }
                    else
                    {
                        teachVmCanSwitch = AskUserForTeachSelectionConfirmation();
                    }
                }

                // When the user declines, the field keeps the old view model and the tab bar has
                // already been reset to its tab.
                if (teachVmCanSwitch)
                {
                    Set(ref _selectedTeachVm, value);
                }

                // Cleared on every call, including rejected ones, so only the very first selection
                // skips the prompt.
                _isInitialSetterCallOfTeachVm = false;
            }
        }

        /// <inheritdoc />
        public void OnDeactivate()
        {
            // Leaving the dialog while the device waits for a teach command cancels that teach, so
            // the device is not left waiting.
            if (_teachStateParameter.WaitForCommandStateIsActive())
            {
                ShowCancelTeachToast();
                #pragma warning disable 4014
                SendCancelTeachCommandAsync();
                #pragma warning restore 4014
            }
            Dispose();
        }
        
        /// <summary>
        /// Dispose all collected resources from the TabItems.
        /// </summary>
        public void Dispose()
        {
            // Tab items own device subscriptions, so each disposable one is disposed before the
            // tab bar itself.
            TabBarVm.Tabs.Select(tabVm => tabVm.TabItem).OfType<IDisposable>().ForEach(tabItem => tabItem.Dispose());

            TabBarVm.PropertyChanged -= TabBarVm_PropertyChanged;
            TabBarVm.Dispose();
        }

        private void SetDisplayName()
        {
            if (_deviceModel.HasOnlyDynamicTeachFunctions())
            {
                DisplayName = TeachBoxTexts.DynamicTeachTitle;
            }
            else if (_deviceModel.HasOnlyTwoPointTeachFunctions())
            {
                DisplayName = TeachBoxTexts.TwoPointTeachTitle;
            }
            else
            {
                DisplayName = TeachBoxTexts.AdvancedTeachTitle;
            }
            // The title shows which teach modes are offered, followed by the description of the
            // SSC type.
            DisplayName += " - " + _sscType.GetDescription();
        }

        private bool AskUserForTeachSelectionConfirmation()
        {
            DialogViewModel dialogVm = new DialogViewModel(title: "Attention",
                                                  text: "When you leave this page, the current teach process will be canceled. Do you want to continue? ",
                                                  size: DialogSize.Small,
                                                  buttons: DefaultButtons.YesAndNo);

            // Shows the dialog and reads Result right after the call, which relies on the call
            // blocking until the user answers.
            _windowManager.ShowSelfClosingDialog(this, dialogVm);

            if (dialogVm.Result == true)
            {
                ShowCancelTeachToast();
                // This task is intentionally not awaited, because it shouldn't block the
                // current task.
                #pragma warning disable 4014
                SendCancelTeachCommandAsync();
                #pragma warning restore 4014
                return true;
            }

            // Moves the tab bar back to the tab that is still active, so the UI matches the
            // rejected switch.
            SetSelectedTabToCurrentTeachVm();
            return false;
        }

        private void ShowCancelTeachToast()
        {
            var cancelTeachCommand = _deviceModel.GetCommand<ICancelTeachCommand>();
            _notificationService.NotifyInfo(cancelTeachCommand.Title + " sent to device.", "Command was sent to device.",
                new DisplayOptions(DisplayDuration.For5Seconds));
        }

        private void SetSelectedTabToCurrentTeachVm()
        {
            TabBarVm.SelectedTab = TabBarVm.Tabs.FirstOrDefault(tab => tab.TabItem == _selectedTeachVm);
        }

        private async Task SendCancelTeachCommandAsync()
        {
            var cancelTeachCommand = _deviceModel.GetCommand<ICancelTeachCommand>();
            await cancelTeachCommand.SendCommandAsync();
        }

        /// <summary>
        /// The tabs follow the device's capabilities, and the two-point tab comes first when
        /// present. At least one tab exists because the constructor requires advanced teach
        /// functions, so First() cannot fail.
        /// </summary>
        private void InitTabBar()
        {
            TabBarVm = new TabBarViewModel();
            if (_deviceModel.HasTwoPointTeachFunctions())
            {
                TabBarVm.AddTab(new TabViewModel(new TwoPointTeachViewModel(_deviceModel, _sscType, _hintTexts.TwoPointTeachHintTextCollection, _helpTipService, _notificationService)));
            }

            if (_deviceModel.HasDynamicTeachFunctions())
            {
                TabBarVm.AddTab(new TabViewModel(new DynamicTeachViewModel(_deviceModel, _sscType, _hintTexts.DynamicTeachHintTextCollection, _helpTipService, _notificationService)));
            }

            // Subscribes before setting the first tab, so that selection flows through the setter
            // and activates the view model.
            TabBarVm.PropertyChanged += TabBarVm_PropertyChanged;
            TabBarVm.SelectedTab = TabBarVm.Tabs.First();
            NotifyOfPropertyChange(nameof(TabBarIsVisible));
        }

        private void TabBarVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!e.PropertyName.Equals(nameof(TabBarVm.SelectedTab)))
            {
                return;
            }

            // Reads the tab bar's current selection after the setter, so a declined switch
            // activates the old view model again.
            this.SelectedTeachVm = (TeachBaseViewModel?)TabBarVm.SelectedTab.TabItem;
            // After navigation, activate the new item.
            ActivateItem(SelectedTeachVm);
        }
    }
}
