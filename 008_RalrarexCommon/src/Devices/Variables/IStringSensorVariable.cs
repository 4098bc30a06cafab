namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// A sensor variable holding a text, whatever the description it was built from.
/// </summary>
public interface IStringSensorVariable : ISensorVariable<string>
{
}
