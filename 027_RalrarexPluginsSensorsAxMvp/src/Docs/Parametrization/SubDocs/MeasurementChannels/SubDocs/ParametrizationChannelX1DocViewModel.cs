/*
 * Parametrization document for measurement channel X1, shaped the same way as the X0 doc but
 * sorted at index 2. It binds the X1 measurement signal and, only when temperature measurement is
 * available, the X1 analog mode and calculated temperature parameters. The doc is flagged as not a
 * monitoring doc and leaves component creation to ParametrizationDocViewModelBase.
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
    public sealed class ParametrizationChannelX1DocViewModel : ParametrizationDocViewModelBase, IHaveSubTitle
    {
        #region Ctors

        public ParametrizationChannelX1DocViewModel(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.Channel1;
        }

        #endregion

        #region Properties

        protected override bool IsMonitoringDoc { get; } = false;
        public override int SortingIndex { get; } = 2;

        /// <summary>
        /// This doc supplies SubTitle itself through IHaveSubTitle, fixed to DocTitles.Channel1Sub
        /// at construction.
        /// </summary>
        public string SubTitle { get; } = DocTitles.Channel1Sub;

        #endregion

        #region Methods

        protected override void InitializeDeviceDocComponents()
        {
            MeasurementNumericSignal = DeviceModel.GetSignal<IMeasurementValueX1Signal>();

            // If temperature measurement is unavailable, only the measurement signal is set here
            // before the base initialization runs.
            if (IsTemperatureMeasurementAvailable())
            {
                AnalogModeParameter = DeviceModel.GetParameter<IAnalogModeX1Parameter>();
                CalculatedTemperatureParameter = DeviceModel.GetParameter<CalculatedTemperatureX1Parameter>();
            }

            base.InitializeDeviceDocComponents();
        }

        #endregion
    }
}
