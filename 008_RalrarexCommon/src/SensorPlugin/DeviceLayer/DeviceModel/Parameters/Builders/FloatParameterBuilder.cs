/*
 * Supplies the float-specific steps of the numeric builder. It creates a FloatParameter, with an
 * update interval only when one is positive, and uses a fixed decimal format unless another one is
 * set. After the shared numeric properties are copied, it hands a custom scaling to a built
 * parameter that accepts one.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builds a FloatParameter bound to Id and SubIndex, wrapped into TBuilderOf, with scaling,
    /// unit, limits and offset.
    /// </summary>
    public class FloatParameterBuilder<TBuilderOf> : NumericParameterBuilder<TBuilderOf>, IFloatParameterBuilder
        where TBuilderOf : IDeviceParameter
    {
        #region Properties

        public IDeviceParameterScaling<float, double> CustomScaling { get; set; }

        #endregion

        #region Methods

        protected override IDeviceParameter CreateBaseParameter()
        {
            // An UpdateIntervalMs of zero or less picks the constructor without an interval.
            return UpdateIntervalMs > 0 ? new FloatParameter(Id, SubIndex, UpdateIntervalMs) : new FloatParameter(Id, SubIndex);
        }

        protected override NumberFormat GetDefaultNumberFormat()
        {
            return NumberFormat.FixedDecimal;
        }

        protected override void AssignPropertiesToBuiltParameter()
        {
            base.AssignPropertiesToBuiltParameter();
            // Runs after the base copy. A null CustomScaling, or a built parameter without
            // IHaveCustomScaling<float, double>, leaves the default scaling unchanged without
            // error.
            if (CustomScaling != null && _builtParameter is IHaveCustomScaling<float, double> withCustomScaling)
            {
                withCustomScaling.OverrideDefaultScaling(CustomScaling);
            }
        }

        #endregion
    }
}
