/*
 * Hosts the mechanical chart and the application information panel inside the application tab, and
 * builds both only when the device does not report a switch count of zero. Error status changes
 * raised by the chart are forwarded as text to the information panel. That subscription is made
 * after the charts are built and is removed again on dispose, before the chart itself is disposed.
 */
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;

using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Application.SubDocs
{
    public sealed class ApplicationDocViewModel : ApplicationDocViewModelBase
    {
        private readonly INotificationService _notificationService;

        private MechanicalChartViewModel _mechanicalChartVm;
        private SscApplicationInformationViewModel _sscApplicationInformationViewModel;

        public ApplicationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory,
            INotificationService notificationService,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            IChartConfigurationManager chartConfigManager) : base (deviceModelManager, chartAreaFactory, helpTipServiceAllocator, chartConfigManager)
        {
            _notificationService = notificationService;
        }

        public override int SortingIndex => 2;

        /// <summary>
        /// This sub-document attaches only under the application tab view model, not directly to
        /// device pages.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ApplicationTabbedDocViewModel;
        }

        public override void Dispose()
        {
            // The handler is detached before the chart is disposed, and both fields are then
            // cleared, so a repeated Dispose skips them.
            if (_mechanicalChartVm != null)
            {
                _mechanicalChartVm.ErrorStatusChanged -= MechanicalChartVm_ErrorStatusChanged;
            }

            _mechanicalChartVm?.Dispose();
            _sscApplicationInformationViewModel?.Dispose();

            _mechanicalChartVm = null;
            _sscApplicationInformationViewModel = null;

            base.Dispose();
        }
        protected override void InitializeDeviceDocComponents()
        {
            // A missing parameter yields null, and null == 0 is false, so the charts are still
            // built; only a reported value of 0 skips them and leaves both fields null.
            if (DeviceModel.GetParameter<ISwitchCountParameter>()?.Value == 0)
            {
                return;
            }

            InitializeCharts();
            // Subscribing has to follow InitializeCharts, because that call is what assigns
            // _mechanicalChartVm.
            _mechanicalChartVm.ErrorStatusChanged += MechanicalChartVm_ErrorStatusChanged;
        }

        private void MechanicalChartVm_ErrorStatusChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            // A null status value passes null through to the panel.
            _sscApplicationInformationViewModel?.AdjustOutsideErrorInformation(e.Value?.ToString());
        }

        private void InitializeCharts()
        {
            _mechanicalChartVm = AddDeviceDocComponent(new MechanicalChartViewModel(DeviceModel));
            _helpTipServiceAllocator.Assign(_mechanicalChartVm, HelpIds.MechanicalConfiguration);
            _sscApplicationInformationViewModel = AddDeviceDocComponent(new SscApplicationInformationViewModel(DeviceModel, _notificationService));
        }
    }
}
