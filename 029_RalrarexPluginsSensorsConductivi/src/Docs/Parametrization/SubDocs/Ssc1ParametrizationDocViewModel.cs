/*
 * Parametrization view of switching channel 1. It uses the same association rules as the
 * monitoring variant, but for parametrization tabbed documents. It has no group awareness and does
 * not override IsMonitoring.
 */
using System.Windows;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs
{
    public class Ssc1ParametrizationDocViewModel : Ssc1DocViewModelBase, IDependOnItemAndModel
    {
        public Ssc1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        /// <summary>
        /// Returns false for any model that is not an IIoLink sensor. When it returns true, it also
        /// sets DisplayName.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is not IIoLinkSensor sensor)
            {
                return false;
            }

            if (item is ParametrizationTabbedDocViewModel)
            {
                // This is null if no device model exists for the sensor, which leads to false
                // below.
                bool? hasSwitchAddition = GetDeviceModelFor(sensor)?.HasAddition<PACxxSwitchAddition>();

                // Only a model that exists and lacks the addition shows the view on the general
                // parametrization tab.
                if (hasSwitchAddition.HasValue && !hasSwitchAddition.Value)
                {
                    DisplayName = DocTitles.SwitchingSignalChannel1;

                    return true;
                }

                return false;
            }

            // On the SSC parametrization tab, the view is always shown, titled Switch1.
            if (item is SscsParametrizationTabbedDocViewModel)
            {
                DisplayName = DocTitles.Switch1;

                return true;
            }

            return false;
        }
    }
}
