/*
 * Abstract base for output additions: subclasses state which output ranges they support, and hand
 * out the temperature Lrv and Urv parameters plus visibility conditions for temperature and for
 * conductivity-or-concentration settings.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions
{
    public abstract class OutputAddition : ConductivityDeviceModelAdditionBase
    {
        /// <summary>
        /// OneAndTwo covers ranges 1 and 2; OneToFour covers ranges 1 through 4.
        /// </summary>
        public enum RangesEnum
        {
            OneAndTwo,
            OneToFour
        }

        public abstract RangesEnum Ranges { get; }

        public abstract INumericParameter GetOutputTemperatureLrvParameter();

        public abstract INumericParameter GetOutputTemperatureUrvParameter();

        public abstract IVisibilityCondition GetTemperatureParametersVisibilityCondition();

        public abstract IVisibilityCondition GetConductivityConcentrationParametersVisibilityCondition();
    }
}
