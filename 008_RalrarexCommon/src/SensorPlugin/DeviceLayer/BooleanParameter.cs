/*
 * Maps a device variable holding a nullable bool onto a plain bool Value. Reads treat an unbound
 * variable or a null value as false. Writes reach the device through the base WriteToDevice only
 * when the value actually changes.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean
{
    public class BooleanParameter : DeviceParameter<ISensorVariable<bool?>>, IBooleanParameter
    {
        public BooleanParameter(string variableId, int subIndex)
            : base(variableId, subIndex)
        {
        }

        public bool Value
        {
            get => GetDeviceValue();
            set => SetDeviceValue(value);
        }

        public override object ValueObject
        {
            get => Value;
            // Any object is converted through TryConvertToBoolean before the normal setter runs.
            set => Value = value.TryConvertToBoolean();
        }

        protected override string GetValueName()
        {
            return nameof(Value);
        }

        private bool GetDeviceValue()
        {
            return Variable?.Value ?? false;
        }

        private void SetDeviceValue(bool value)
        {
            if (Variable == null)
            {
                // Without a bound variable the set is dropped without notice.
                return;
            }

            var oldValue = Variable.Value;
            // A null old value never counts as equal, so the first write after an unread value
            // always reaches the device, while writing true over true is skipped.
            if (oldValue.HasValue != false && oldValue == value)
            {
                return;
            }

            Variable.Value = value;
            // The base WriteToDevice also forces every dependent parameter and histogram bin
            // interval to re-read.
            WriteToDevice();
        }
    }
}
