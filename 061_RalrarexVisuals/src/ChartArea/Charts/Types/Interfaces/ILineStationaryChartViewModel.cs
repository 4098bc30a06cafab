/*
 * A line chart view model for stationary data that combines axis, unit, parameter-binding and
 * background-colour capabilities with adding one titled, coloured graph per IStationaryDataSource
 * and clearing all graphs.
 */
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces
{
    public interface ILineStationaryChartViewModel : IChartViewModel, IHavePrimaryAxisXBasicFunctions, IHaveAxisXUnit, IHavePrimaryAxisYBasicFunctions, IHaveAxisYUnit, IHavePrimaryAxisXParameterBindingFunctions, IHaveBackgroundColor, IHavePrimaryAxisYParameterBindingFunctions
    {
        void AddGraph(string title, IStationaryDataSource graphDataSource, Color color);
        void ClearGraphs();
    }
}
