/*
 * Declares small capability interfaces that parameter builders combine by listing them, as the
 * builder interfaces in this document do. Two kinds of registration appear. Generic methods name a
 * related type through a constraint without passing an instance. AfterBuild methods take a
 * container of parameters, histogram bin intervals or commands. The rest set a scaling function or
 * a converter.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces
{
    public interface ICanAddDependentParameterTypes
    {
        /// <summary>
        /// TDependentType must implement IDeviceParameter and only the type is supplied, whereas
        /// AddDependentParameterInstance takes an existing object.
        /// </summary>
        void AddDependentParameterType<TDependentType>() where TDependentType : IDeviceParameter;
        void AddDependentParameterInstance(IDeviceParameter parameterInstance);
    }
    public interface ICanAddDependentHistogramBinIntervalsTypes
    {
        void AddDependentBinIntervalsType<TDependentBinIntervalsType>() where TDependentBinIntervalsType : IHistogramBinIntervals;
    }
    public interface ICanAddDependentParametersAfterBuild
    {
        void AddDependentParametersAfterBuild(IParameterContainer parameterContainer);
    }

    public interface ICanAddDependentHistogramBinIntervalsAfterBuild
    {
        void AddDependentHistogramBinIntervalsAfterBuild(IHistogramBinIntervalsContainer histogramBinIntervalContainer);
    }

    public interface ICanSetUnitProvidingParameterType
    {
        /// <summary>
        /// Each Set...ProvidingParameterType method constrains its type argument to the matching
        /// providing interface, so a type must implement IUnitProvidingParameter to fill this unit
        /// slot.
        /// </summary>
        void SetUnitProvidingParameterType<TUnitParameterType>() where TUnitParameterType : IUnitProvidingParameter;
    }

    public interface ICanSetFactorProvidingParameterType
    {
        void SetFactorProvidingParameterType<TScaleFactorParameterType>() where TScaleFactorParameterType : IFactorProvidingParameter;
    }

    public interface ICanSetLimiterProvidingParameterType
    {
        void SetLimiterProvidingParameterType<TRangeParameterType>() where TRangeParameterType : ILimiterProvidingParameter;
    }

    public interface ICanSetOffsetProvidingParameterType
    {
        void SetOffsetProvidingParameterType<TOffsetParameterType>() where TOffsetParameterType : IOffsetProvidingParameter;
    }

    public interface ICanSetNumberFormatProvidingParameterType
    {
        void SetNumberFormatProvidingParameterType<TNumberFormatParameterType>() where TNumberFormatParameterType : INumberFormatProvidingParameter;
    }
    public interface ICanSetScaledValueNaNIfOutOfRangeFunc
    {
        /// <summary>
        /// Nullable, so null is a valid setting. Despite the Set prefix, it is a property holding a
        /// function from double to double.
        /// </summary>
        Func<double, double>? SetScaledValueNaNIfOutOfRangeFunc { get; set; }
    }
    public interface ICanInitVariableDecoratorFactoriesAfterBuild
    {
        void InitVariableDecoratorFactoriesAfterBuild(IParameterContainer deviceModelBase);
    }

    public interface ICanSetResetDataCommandAfterBuild
    {
        void SetResetDataCommandAfterBuild(ICommandContainer commandContainer);
    }

    public interface ICanSetParameterBasedNumericValueConverter
    {
        /// <summary>
        /// The converter is fixed to double values.
        /// </summary>
        void SetParameterBasedNumericValueConverter(IParameterBasedValueConverter<double> converter);
    }

    /// <summary>
    /// Internal, unlike its neighbours, so only code in this assembly can name this interface.
    /// </summary>
    internal interface ICanAddSourceParameterTypes
    {
        void AddSourceParameterType<TDependentType>() where TDependentType : IDeviceParameter;
    }

    public interface ICanAddSourceParametersAfterBuild
    {
        void AddSourceParametersAfterBuild(IParameterContainer parameterContainer);
    }

    public interface ICanSetPropertyProvidingParametersAfterBuild
    {
        void SetPropertyProvidingParametersAfterBuild(IParameterContainer parameterContainer);
    }
}
