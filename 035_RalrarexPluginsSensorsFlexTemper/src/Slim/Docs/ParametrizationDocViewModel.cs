namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Visuals.ChartArea;
    using Ralrarex.Visuals.SensorPlugin.Docs;

    /// <summary>
    /// Represents a model for parametrization documents.
    /// </summary>
    public class ParametrizationDocViewModel : DocViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParametrizationDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        /// <inheritdoc/>
        public override string DisplayName => DocTitles.Parametrization;

        /// <inheritdoc/>
        public override int SortingIndex => 1;
    }
}
