/*
 * Parametrization view of the local user interface settings, with chart sliders. It has no
 * access-restriction handling, so attached groups stay editable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs
{
    public class DisplaySettingsParametrizationDocViewModel : DisplayDocViewModelBase
    {
        public DisplaySettingsParametrizationDocViewModel(IDeviceModelManager deviceModelManager,
                                                          IChartAreaFactory chartAreaFactory,
                                                          IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            DisplayName = DocTitles.LocalUserInterface;
        }

        public override int SortingIndex => 3;

        protected override void AddChartSlidersToCharts()
        {
            // Uses the AddSliders helper inherited from the display base.
            AddSliders();
        }
    }
}
