/*
 * Declares a factory that returns a decorator of the same type around a given variable and also
 * accepts injected device parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

public interface IVariableDecoratorFactory : INeedParameters
{
    TVariable CreateDecorator<TVariable>(TVariable baseVariable);
}
