/*
 * Produces a two-point line that runs from X1 at the Y axis's configured minimum to X2 at its
 * configured maximum, so the line always spans the whole configured Y range. AssignPrimaryAxes
 * must run before StartRefreshTrigger or Dispose, because both point generation and teardown read
 * the axis field. Parameter changes and Y-axis range changes each publish a new list through
 * DataChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using ElvaRo.WPF.Charting.Axes;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class TwoXValuesStationaryDataSource : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger, IPrimaryAxesAssignable
{
    public event DataAddedHandler? DataChanged;

    private readonly TwoXValuesParameterSet _parameterSet;

    /// <summary>
    /// Starts as null despite its non-nullable type and is set only by AssignPrimaryAxes.
    /// </summary>
    private IPrimaryAxisY _primaryAxisY = null!;

    public TwoXValuesStationaryDataSource(TwoXValuesParameterSet parameterSet)
    {
        _parameterSet = parameterSet ?? throw new ArgumentNullException(nameof(parameterSet));
    }
    
    public void AssignPrimaryAxes(IPrimaryAxisX primaryAxisX, IPrimaryAxisY primaryAxisY)
    {
        _primaryAxisY = primaryAxisY;

        _primaryAxisY.RangeChanged += PrimaryAxisY_RangeChanged;
    }

    public void StartRefreshTrigger()
    {
        DataChanged?.Invoke(this, GenerateNewSamples());

        _parameterSet.GetParameters().ForEach(parameter => { parameter.ValueChanged += Parameter_ValueChanged; });
    }

    /// <summary>
    /// Detaches only the parameter handlers; the axis RangeChanged subscription stays until
    /// Dispose, so range changes still publish new data.
    /// </summary>
    public void StopRefreshTrigger()
    {
        _parameterSet.GetParameters().ForEach(parameter => { parameter.ValueChanged -= Parameter_ValueChanged; });
    }

    public void Dispose()
    {
        _primaryAxisY.RangeChanged -= PrimaryAxisY_RangeChanged;
        
        _parameterSet.GetParameters().ForEach(parameter => { parameter.ValueChanged -= Parameter_ValueChanged; });
    }

    /// <summary>
    /// For X1=1, X2=3 and an axis configured from -5 to 5, the result is (1,-5) and (3,5).
    /// </summary>
    private IEnumerable<Point> GenerateNewSamples()
    {
        var x1 = _parameterSet.X1;
        var y1 = _primaryAxisY.ConfiguredMinimumByCode;

        var x2 = _parameterSet.X2;
        var y2 = _primaryAxisY.ConfiguredMaximumByCode;

        return new List<Point>
        {
            new Point(x1, y1),
            new Point(x2, y2)
        };
    }

    private void Parameter_ValueChanged(object? sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        DataChanged?.Invoke(this, GenerateNewSamples());
    }
    
    private void PrimaryAxisY_RangeChanged(object sender, RangeChangedEventArgs e)
    {
        DataChanged?.Invoke(this, GenerateNewSamples());
    }
}
