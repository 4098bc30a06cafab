/*
 * Input/output page of the parametrization tabbed document, shown only for sensors whose device
 * model derives from CleverLevelFlexDeviceModelLxFSBase. The constructor forwards its three
 * services to the base, and IsAssociatedWithItemAndModel decides per host item and sensor.
 */
using System;
using System.Windows;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs
{
    public class InputOutputParametrizationDocViewModel : InputOutputDocViewModelBase, IDependOnItemAndModel
    {
        public InputOutputParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) { }

        /// <summary>
        /// Fixed key 1, compared against the SortingIndex of sibling pages.
        /// </summary>
        public override int SortingIndex => 1;
        public override String DisplayName => DocTitles.InputOutput;

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, Object itemModel)
        {
            // The host must be the parametrization tab; otherwise false is returned before the
            // model is inspected.
            if (item is not ParametrizationTabbedDocViewModel) return false;

            // A null model or a non-FlexComSensor model fails the pattern and yields false.
            if (itemModel is not FlexComSensor flexComSensor) return false;
            // The manager maps the sensor to its device model; only models deriving from the LxFS
            // base match.
            return _deviceModelManager.GetDeviceModelFor(flexComSensor) is CleverLevelFlexDeviceModelLxFSBase;
        }
    }
}
