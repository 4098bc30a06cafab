/*
 * Defines the unit selection for the filling level and makes it a unit provider. Each selectable
 * raw code is a state carrying a unit and a scale exponent, and whenever the value changes, the
 * handler copies the unit of the current state into Unit. The constructor adds that subscription
 * and Dispose removes it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="FillingLevelUnitParameter"/>.
    /// </summary>
    public interface IFillingLevelUnitParameter : ILongParameter
    {
    }

    public class FillingLevelUnitParameter : LongParameterDecoratorBase, IFillingLevelUnitParameter, IUnitProvidingParameter
    {
        public FillingLevelUnitParameter(LongParameter parameter) : base(parameter)
        {
            ValueChanged += FillingLevelUnitParameter_ValueChanged;
        }

        /// <summary>
        /// Removes the handler that the constructor added, then lets the base dispose.
        /// </summary>
        public override void Dispose()
        {
            ValueChanged -= FillingLevelUnitParameter_ValueChanged;
            base.Dispose();
        }

        /// <summary>
        /// Reads the state the base reports as current. If that state is null or is a state type
        /// without a unit, the handler throws rather than leaving Unit unchanged.
        /// </summary>
        private void FillingLevelUnitParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            if (ActualDeviceState is not DeviceStateWithUnitAndScaleExponent deviceStateWithUnitAndScaleExponent)
            {
                throw new InvalidCastException($"{nameof(ActualDeviceState)} is either null or not of type {typeof(DeviceStateWithUnitAndScaleExponent)}");
            }

            Unit = deviceStateWithUnitAndScaleExponent.Unit;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Raw codes map to units; for example, a device value of 41 selects the Millimeter
            // state, so the handler sets Unit to Millimeter. Every state here uses scale exponent
            // 1.
            return new LongParameterBuilder<FillingLevelUnitParameter>()
                .WithVariableId("V_Unit_Selection")
                .WithSubIndex(3)
                .WithTitle("Filling level unit")
                .WithState(new DeviceStateWithUnitAndScaleExponent(20L, Unit.Percentage, 1L))
                .WithState(new DeviceStateWithUnitAndScaleExponent(41L, Unit.Millimeter, 1L))
                .WithState(new DeviceStateWithUnitAndScaleExponent(46L, Unit.Decimetre, 1L))
                .WithState(new DeviceStateWithUnitAndScaleExponent(54L, Unit.Meter, 1L))
                .WithState(new DeviceStateWithUnitAndScaleExponent(56L, Unit.Inch, 1L))
                .WithState(new DeviceStateWithUnitAndScaleExponent(55L, Unit.Foot, 1L));
        }
    }
}
