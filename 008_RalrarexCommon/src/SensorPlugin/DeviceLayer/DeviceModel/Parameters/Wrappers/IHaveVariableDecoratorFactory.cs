/*
 * Lets an implementer expose a settable factory that wraps variables in decorators.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

public interface IHaveVariableDecoratorFactory
{
    IVariableDecoratorFactory VariableDecoratorFactory { get; set; }
}
