namespace Ralrarex.Common.Devices.Profinet
{
    /// <summary>
    /// A PROFINET device found by DCP that has no IP configuration the program can use yet; its
    /// connection parameters are <see cref="ProfinetDeviceConnectionParameters"/>.
    /// </summary>
    public interface IDcpProfinetDevice : IConnectable
    {
    }
}
