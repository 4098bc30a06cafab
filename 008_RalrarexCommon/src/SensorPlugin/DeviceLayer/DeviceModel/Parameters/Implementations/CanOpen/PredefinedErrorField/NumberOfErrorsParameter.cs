using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField
{
    /// <summary>
    /// The number of errors in the pre-defined error field (sub-index 0 of object 1003h); writing 0
    /// clears the error history.
    /// </summary>
    public class NumberOfErrorsParameter : LongParameterDecoratorBase
    {
        public NumberOfErrorsParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<NumberOfErrorsParameter>
            {
                Id = "1003_00_Number of errors", Title = "Number of errors"
            };
        }
    }
}
