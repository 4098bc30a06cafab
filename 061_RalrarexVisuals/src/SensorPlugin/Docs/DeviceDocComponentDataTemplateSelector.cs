/*
 * Chooses a view template for each doc component. Chart areas, state indicator bars and detailed
 * device status components each get a template looked up by name from the container's resources,
 * and any other item gets the standard template. The checks run in order, so the first matching
 * type wins. When the container is not a FrameworkElement, no resources can be searched and null
 * is returned.
 */
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.StateIndicatorBar;
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public class DeviceDocComponentDataTemplateSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (container is not FrameworkElement element)
        {
            return null;
        }

        if (item is IChartAreaViewModel)
        {
            return element.FindResource("ChartDeviceDocComponentDataTemplate") as DataTemplate;
        }

        if (item is StateIndicatorBarViewModel)
        {
            return element.FindResource("StateIndicatorDeviceDocComponentDataTemplate") as DataTemplate;
        }

        if (item is DetailedDeviceStatusViewModel)
        {
            return element.FindResource("DetailedDeviceStatusDeviceDocComponentDataTemplate") as DataTemplate;
        }

        // Fallback for every other component, including DeviceDocBusyIndicatorViewModel.
        return element.FindResource("StandardDeviceDocComponentDataTemplate") as DataTemplate;
    }
}
