using System;

namespace Ralrarex.Common.Flex.Protocol.DataLink.Cpx;

/// <summary>
/// Contract for a device link addressed by variable name; both it and the connection it holds are
/// released through Dispose.
/// </summary>
public interface ICpxProtocol : IDisposable
{
    /// <summary>
    /// Connects to the device. This step is comparable to a handshaking.
    /// </summary>
    void Connect();

    /// <summary>
    /// Reads the specified variable.
    /// </summary>
    /// <param name="variable">The variable name.</param>
    byte[] ReadVariable(string variable);

    /// <summary>
    /// Writes the specified variable.
    /// </summary>
    /// <param name="variable">The variable name.</param>
    /// <param name="value">The new value.</param>
    void WriteVariable(string variable, byte[] value);
}
