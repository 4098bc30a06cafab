using System;
using Ralrarex.Common.Services.Measurement;

namespace Ralrarex.Common.Utils.Attributes;

/// <summary>
/// Marks a constructor parameter with the measurement type of the service decorator it asks for.
/// The program registers no decorator by measurement type, so the parameter takes the service
/// itself.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public class DecoratorKeyFilterAttribute(MeasurementType measurementType) : Attribute;
