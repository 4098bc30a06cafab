/*
 * Component whose measurement Unit can be read and replaced.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public interface IComponentWithUnit {
    Unit Unit { get; set; }
}
