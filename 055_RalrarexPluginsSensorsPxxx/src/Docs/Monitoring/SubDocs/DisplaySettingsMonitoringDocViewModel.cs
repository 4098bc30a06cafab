/*
 * Monitoring view of the local user interface (display) settings, with chart sliders added. While
 * a group that supports access restriction is attached, device access is locked, making this a
 * read-only monitoring view.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring.SubDocs
{
    public class DisplaySettingsMonitoringDocViewModel : DisplayDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public DisplaySettingsMonitoringDocViewModel(IDeviceModelManager deviceModelManager,
                                                     IChartAreaFactory chartAreaFactory,
                                                     IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            DisplayName = GroupTitles.LocalUserInterface;
            // Sets the IsMonitoring flag it inherits.
            IsMonitoring = true;
        }

        public override int SortingIndex => 3;

        /// <summary>
        /// Locks device access for each group that attaches, and unlocks it again on Detach. A null
        /// instance is ignored.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

        protected override void AddChartSlidersToCharts()
        {
            // Delegates slider creation to the AddSliders helper it inherits.
            AddSliders();
        }
    }
}
