/*
 * Describes how a measurement is shown for one state flag: its title, number format, unit and
 * scale factor, its optional raw and scaled ranges, and flags saying whether the unit and scale
 * factor are defined.
 */
using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement
{
    public interface IMdcStateDescription
    {
        Enum MdcStateFlag { get; }
        string Title { get; }
        NumberFormat NumberFormat { get; }
        Unit Unit { get; }
        double ScaleFactor { get; }
        double? MinRange { get; }
        double? MaxRange { get; }
        double? ScaledMinRange { get; }
        double? ScaledMaxRange { get; }

        bool IsUnitDefined { get; }
        bool IsScaleFactorDefined { get; }
    }
}
