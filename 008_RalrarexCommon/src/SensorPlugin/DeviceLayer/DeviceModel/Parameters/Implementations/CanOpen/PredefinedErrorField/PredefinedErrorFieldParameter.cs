using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField
{
    /// <summary>
    /// The pre-defined error field (object 1003h): one element per stored error, numbered from 1 as
    /// its sub-indices are. An element the device does not give (beyond the number of errors) holds
    /// no value and is no error.
    /// </summary>
    public class PredefinedErrorFieldParameter : ArrayParameterDecoratorBase<ulong?>, IPredefinedErrorFieldParameter
    {
        public PredefinedErrorFieldParameter(ArrayParameter<ulong?> parameter) : base(parameter)
        {
        }

        public ErrorEntry[] GetErrorHistory()
        {
            return (Value ?? new ulong?[0])
                .Select((value, index) => (value, index))
                .Where(x => x.value.HasValue)
                .Select(x => new ErrorEntry(x.index + 1, x.value.Value))
                .ToArray();
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new ArrayParameterBuilder<PredefinedErrorFieldParameter, ulong?>
            {
                Id = "1003_Pre-defined error field", Title = "Pre-defined error field"
            };
        }
    }
}
