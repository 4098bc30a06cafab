namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints
{
    /// <summary>
    /// Window teach, which the switching channel group sends in its window teach section. No sensor
    /// in the tree names its command value, so it has no GetBuilder and a device model cannot
    /// attach it yet.
    /// </summary>
    public class TeachWindowCommand : CommandDecoratorBase
    {
        public TeachWindowCommand(IDeviceCommand command) : base(command)
        {
        }
    }
}
