namespace Ralrarex.Common.Devices.CanOpen.Lss;

using System;

/// <summary>
/// Defines the base error message of an Enum.
/// </summary>
[AttributeUsage(AttributeTargets.Enum)]
public class ErrorBaseMessageAttribute : Attribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ErrorBaseMessageAttribute" /> class.
    /// </summary>
    /// <param name="baseMessage">
    /// The message ({0}) defined as an attribute of the Enum.
    /// </param>
    public ErrorBaseMessageAttribute(string baseMessage) => BaseMessage = baseMessage;

    /// <summary>
    /// Gets the base message. ({0}) defined as an attribute of the Enum.
    /// </summary>
    public string BaseMessage { get; }
}
