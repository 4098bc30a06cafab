using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Displays all indicators of the provided <see cref="IBitFieldParameter"/>.
    /// </summary>
    public class DeviceGroupBitFieldParameterIndicatorsViewModel : DeviceGroupComponentsContainerBaseViewModel
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupBitFieldParameterIndicatorsViewModel"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public DeviceGroupBitFieldParameterIndicatorsViewModel(IBitFieldParameter parameter)
        {
            Init(parameter);
        }

        private void Init(IBitFieldParameter parameter)
        {
            // Only described bits get an indicator, so undescribed bits of the field are never
            // shown.
            foreach (int bitIndex in parameter.DescribedBitIndices)
            {
                // Each bit indicator subscribes to the parameter itself, so disposing the
                // container must dispose these children to release the subscriptions.
                AddComponent(
                    new DeviceGroupBitOfBitFieldParameterIndicatorViewModel(
                        parameter, bitIndex, SignalColors.AlertColor, SignalColors.InActiveColor));
            }
        }
        #endregion
    }
}
