namespace Ralrarex.Common.Services.Measurement;

/// <summary>
/// The kind of quantity a device model measures; a plugin names by it the decorator of a service
/// it asks for.
/// </summary>
public enum MeasurementType
{
    Conductivity
}
