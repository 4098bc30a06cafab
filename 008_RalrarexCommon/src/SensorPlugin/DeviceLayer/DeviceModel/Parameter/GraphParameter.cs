/*
 * Exposes an array of nullable unsigned longs as a graph parameter by wrapping an
 * ArrayParameter<ulong?>. Its builder factory returns an array builder with no variable, title or
 * other settings applied.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public class GraphParameter : ArrayParameterDecoratorBase<ulong?>, IGraphParameter
    {
        #region Ctor

        public GraphParameter(ArrayParameter<ulong?> parameter)
            : base(parameter)
        {
        }

        #endregion

        #region Public methods

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new ArrayParameterBuilder<GraphParameter, ulong?>();
        }

        #endregion
    }
}
