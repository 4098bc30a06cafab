namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// The typed view of a sensor variable; GetDefaultValue returns its default.
/// </summary>
public interface ISensorVariable<T> : ISensorVariable
{
    T Value { get; set; }
    T GetDefaultValue();
}
