namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput
{
    using Ralrarex.Visuals.ChartArea;
    using Common.SensorPlugin.DeviceLayer.DeviceModel;

    #region << Class: InputOutput2DocViewModelBase >>

    /// <summary>
    /// The class <see cref="InputOutput2DocViewModelBase" />.
    /// Implements the <see cref="InputOutputDocViewModelBase" />.
    /// </summary>
    /// <seealso cref="InputOutputDocViewModelBase" />
    public abstract class InputOutput2DocViewModelBase :
        InputOutputDocViewModelBase
    {
        #region [Ctors]

        /// <inheritdoc />
        protected InputOutput2DocViewModelBase(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }

        #endregion
    }

    #endregion
}
