using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long
{
    /// <summary>
    /// Long parameter of the user interface alone: a choice a group offers (a mode, a unit, a
    /// selection) that no device variable holds. It keeps its value in memory (within the limiter
    /// it is given), maps it to the states it is given like any long parameter and reports each
    /// change.
    /// </summary>
    public class LongUiParameter : CalculatedLongParameter
    {
        private double _scaledValue;

        public LongUiParameter(INumericLimiter limiter = null)
        {
            Limiter = limiter;
            CalcScaledValueFunc = _ => _scaledValue;
            WriteScaledValueAction = (_, value) =>
            {
                if (_scaledValue.Equals(value))
                {
                    return;
                }

                _scaledValue = value;
                OnValueChanged();
            };
        }
    }
}
