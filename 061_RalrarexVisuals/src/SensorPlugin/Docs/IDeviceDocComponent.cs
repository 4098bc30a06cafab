using System;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

/// <summary>
/// A part of a device document page (a chart area, a table, a status view); the page disposes it
/// with its components.
/// </summary>
public interface IDeviceDocComponent : IDisposable
{
}
