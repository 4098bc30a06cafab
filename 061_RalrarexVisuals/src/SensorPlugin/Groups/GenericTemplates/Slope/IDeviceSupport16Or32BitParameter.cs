/*
 * Current 16 or 32 bit parameter selection, with a change event.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;

public interface IDeviceSupport16Or32BitParameter {
    event EventHandler Parameter16Or32BitSelectionChanged;
    Parameter16Or32BitSelection Parameter16Or32BitSelection { get; }
}
