namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput
{
    using Ralrarex.Visuals.ChartArea;
    using Common.SensorPlugin.DeviceLayer.DeviceModel;

    #region << Class: InputOutput1DocViewModelBase >>

    /// <summary>
    /// The class <see cref="InputOutput1DocViewModelBase" />.
    /// Implements the <see cref="InputOutputDocViewModelBase" />.
    /// </summary>
    /// <seealso cref="InputOutputDocViewModelBase" />
    public abstract class InputOutput1DocViewModelBase :
        InputOutputDocViewModelBase
    {
        #region [Ctors]

        /// <inheritdoc />
        protected InputOutput1DocViewModelBase(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }

        #endregion
    }

    #endregion
}
