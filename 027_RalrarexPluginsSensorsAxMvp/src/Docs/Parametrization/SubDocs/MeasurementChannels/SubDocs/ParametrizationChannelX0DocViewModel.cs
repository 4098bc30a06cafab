/*
 * Parametrization document for measurement channel X0; it sets the channel title and subtitle,
 * marks itself as not a monitoring doc, and sorts at index 1 among the channel docs.
 * Initialization binds the X0 measurement signal and adds the X0 analog mode and calculated
 * temperature parameters only when temperature measurement is available.
 * ParametrizationDocViewModelBase then builds the components.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Bases;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization.SubDocs.MeasurementChannels.SubDocs
{
    public sealed class ParametrizationChannelX0DocViewModel : ParametrizationDocViewModelBase, IHaveSubTitle
    {
        #region Ctors

        public ParametrizationChannelX0DocViewModel(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.Channel0;
        }

        #endregion

        #region Properties

        protected override bool IsMonitoringDoc { get; } = false;
        public override int SortingIndex { get; } = 1;

        /// <summary>
        /// SubTitle is implemented here for IHaveSubTitle and fixed to DocTitles.Channel0Sub when
        /// the instance is created.
        /// </summary>
        public string SubTitle { get; } = DocTitles.Channel0Sub;

        #endregion

        #region Methods

        protected override void InitializeDeviceDocComponents()
        {
            MeasurementNumericSignal = DeviceModel.GetSignal<IMeasurementValueX0Signal>();

            // When this check is false, neither parameter property is assigned here before the
            // base method runs.
            if (IsTemperatureMeasurementAvailable())
            {
                AnalogModeParameter = DeviceModel.GetParameter<IAnalogModeX0Parameter>();
                CalculatedTemperatureParameter = DeviceModel.GetParameter<CalculatedTemperatureX0Parameter>();
            }

            base.InitializeDeviceDocComponents();
        }

        #endregion
    }
}
