/*
 * Builds the input settings group for devices whose sensor type class is in the Tc state, in
 * monitoring and parametrization documents. InitializeDeviceGroupComponents subscribes to the type
 * class and temperature unit parameters, rebuilds the relevant parameter collection, and calls
 * Initialize only when Tc is active. InitializeComponents sets visibility and builds the sensor
 * type, range and wire-break components once. It then runs the connection settings and 2-wire
 * compensation sections on the UI thread. Value-change handlers refresh label texts and pull the
 * LRV and URV back inside the calculated limiter bounds.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.Linq;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.Parametrization;

/// <summary>
/// Shows or hides itself from the sensor type class. Components it builds stay in place when the
/// class leaves Tc.
/// </summary>
public class TcInputGroupViewModel(IDeviceModelManager deviceModelManager)
    : ShowWhenAllReadGroupViewModelBase<FlexTopConfigBusDeviceModel>(deviceModelManager)
{
    // DeviceGroupTextAndTextBoxViewModel that is only relevant to TcInputGroup
    private DeviceGroupTextAndTextBoxViewModel _rtdBaseValueVm;

    // ParameterBase used in title for tc base value
    private ISensorTypeTcParameter _sensorTypeParam;

    //  ParameterBase used in title for rtd base value
    private ISensorTypeRtdParameter _sensorTypeRtdParam;

    // DeviceGroupTextViewModel that is only relevant to TcInputGroup
    private DeviceGroupTextViewModel _tcBaseValueVm;
    /// <summary>
    /// Assigned in AddTcSection and read by UpdateTemperatureParameterValues, which clamps them
    /// against the calculated limiter.
    /// </summary>
    private ITemperatureLrvParameter _temperatureLrvParameter;
    private IFlexTemperatureUnitParameter _temperatureUnitParameter;
    private ITemperatureUrvParameter _temperatureUrvParameter;

    // Without this we cannot monitor the sensor type class
    private ISensorTypeClassParameter _typeClassParameter;

    public override string DisplayName => GroupTitles.InputSettings;
    public override int SortingIndex => 3;

    /// <summary>
    /// Depends only on the document type; the item is never inspected.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is MonitoringDocViewModel or ParametrizationDocViewModel
            ? true
            : false;
    }

    /// <summary>
    /// Both fields may be null when InitializeDeviceGroupComponents returned early, which
    /// UnsubscribeValueChanged allows.
    /// </summary>
    public override void Dispose()
    {
        _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
        _temperatureUnitParameter.UnsubscribeValueChanged(TemperatureUnitParameter_ValueChanged);

        base.Dispose();
    }

    /// <summary>
    /// Returns before any subscription if the device has no sensor type class parameter, so in that
    /// case no handler will ever rebuild the group.
    /// </summary>
    protected override void InitializeDeviceGroupComponents()
    {
        if (!DeviceModel.HasParameter<ISensorTypeClassParameter>())
        {
            return;
        }

        // Unsubscribing the previous instance first keeps a repeated initialization from attaching
        // the handler twice.
        _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
        _typeClassParameter = DeviceModel.GetParameter<ISensorTypeClassParameter>();
        _typeClassParameter.SubscribeValueChanged(TypeClassParameter_ValueChanged);

        // Called on the field before it is assigned; UnsubscribeValueChanged does nothing while
        // _temperatureUnitParameter is still null.
        _temperatureUnitParameter.UnsubscribeValueChanged(TemperatureUnitParameter_ValueChanged);
        _temperatureUnitParameter = DeviceModel.GetParameter<IFlexTemperatureUnitParameter>();
        _temperatureUnitParameter.SubscribeValueChanged(TemperatureUnitParameter_ValueChanged);

        // The parameter collection is cleaned and rebuilt on every initialization, even when the
        // class is not Tc.
        CleanUpParameters();
        SetupRelevantParameterCollection();

        // For a non-Tc class nothing is built yet; TypeClassParameter_ValueChanged calls
        // InitializeComponents once the class switches to Tc.
        if (!_typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Tc))
        {
            return;
        }

        Initialize();
    }

    protected override void SetupRelevantParameterCollection()
    {
        // Eleven parameters this group depends on, fetched without HasParameter checks and stored
        // in the base class field.
        var parameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<IFlexTemperatureUnitParameter>(),
            DeviceModel.GetParameter<ISensorTypeTcParameter>(),
            DeviceModel.GetParameter<ISensorTypeClassParameter>(),
            DeviceModel.GetParameter<ITemperatureLrvParameter>(),
            DeviceModel.GetParameter<ITemperatureUrvParameter>(),
            DeviceModel.GetParameter<ITcFixedCjcTempParameter>(),
            DeviceModel.GetParameter<IRtdBaseValueParameter>(),
            DeviceModel.GetParameter<ISensorTypeRtdParameter>(),
            DeviceModel.GetParameter<IColdJunctionOffsetParameter>(),
            DeviceModel.GetParameter<IRtdEnableWireBreakParameter>(),
            DeviceModel.GetParameter<CalculatedTemperatureLimiterParameter>()
        };

        _parameterCollection = new ParameterCollection(parameters);
    }

    /// <summary>
    /// Nulling _sensorTypeParam makes UpdateTemperatureParameterValues return early until
    /// AddTcSection assigns it again.
    /// </summary>
    protected override void DisposeDeviceGroupContainersAndComponents()
    {
        _sensorTypeRtdParam?.UnsubscribeValueChanged(SensorTypeRtdParam_ValueChanged);
        _sensorTypeParam?.UnsubscribeValueChanged(SensorTypeParam_ValueChanged);
        _sensorTypeParam = null;
        base.DisposeDeviceGroupContainersAndComponents();
    }

    protected override void InitializeComponents()
    {
        // Visibility is recomputed on every call from the Tc state.
        IsVisible = _typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Tc);

        // Components are built only while the group has none, so switching away from Tc and back
        // reuses the existing components instead of adding duplicates.
        if (IsVisible && DeviceGroupComponents.None())
        {
            AddTcSection();
        }
    }

    /// <summary>
    /// A unit change re-checks LRV and URV against the limiter bounds.
    /// </summary>
    private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateTemperatureParameterValues();
    }

    /// <summary>
    /// InitializeComponents must run first: AddTcSection assigns _sensorTypeParam and the LRV and
    /// URV fields that the clamp reads.
    /// </summary>
    private void TypeClassParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        InitializeComponents();
        UpdateTemperatureParameterValues();
    }

    /// <summary>
    /// Each component is added only if the device has its parameter; a missing parameter leaves its
    /// row out and its field unassigned.
    /// </summary>
    private void AddTcSection()
    {
        if (DeviceModel.HasParameter<ISensorTypeTcParameter>())
        {
            _sensorTypeParam?.UnsubscribeValueChanged(SensorTypeParam_ValueChanged);
            _sensorTypeParam = DeviceModel.GetParameter<ISensorTypeTcParameter>();
            _sensorTypeParam.SubscribeValueChanged(SensorTypeParam_ValueChanged);

            // Kept in a field so SensorTypeParam_ValueChanged can rewrite the label when the
            // sensor type changes.
            _tcBaseValueVm = AddComponent(new DeviceGroupTextViewModel($"Sensor type {_sensorTypeParam.ActualStateFlag}:"));
        }

        if (DeviceModel.HasParameter<ITemperatureLrvParameter>())
        {
            _temperatureLrvParameter = DeviceModel.GetParameter<ITemperatureLrvParameter>();
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(_temperatureLrvParameter));
        }

        if (DeviceModel.HasParameter<ITemperatureUrvParameter>())
        {
            _temperatureUrvParameter = DeviceModel.GetParameter<ITemperatureUrvParameter>();
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(_temperatureUrvParameter));
        }

        if (DeviceModel.HasParameter<IRtdEnableWireBreakParameter>())
        {
            var state = DeviceModel.GetParameter<IRtdEnableWireBreakParameter>();
            AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(state));
        }

        // Runs the connection and compensation sections through Caliburn's UI-thread dispatcher
        // after the basic components are added.
        Execute.OnUIThread(AddConnectionSettingsSection);
    }

    private void AddConnectionSettingsSection()
    {
        // All seven parameters must exist; if any one is missing, neither the connection settings
        // nor the 2-wire compensation section is built.
        if (!DeviceModel.HasParameter<ITcConnectionTypeParameter>()
            || !DeviceModel.HasParameter<ITcFixedCjcTempParameter>()
            || !DeviceModel.HasParameter<IRtdBaseValueParameter>()
            || !DeviceModel.HasParameter<ISensorTypeRtdParameter>()
            || !DeviceModel.HasParameter<IRtdConnectionTypeParameter>()
            || !DeviceModel.HasParameter<IRtdCableResistanceParameter>()
            || !DeviceModel.HasParameter<IColdJunctionOffsetParameter>())
        {
            return;
        }

        var connectionSettingsSection = AddSection(new DeviceGroupSectionViewModel("Connection settings"));

        var connectionTypeParam = DeviceModel.GetParameter<ITcConnectionTypeParameter>();

        connectionSettingsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(connectionTypeParam));

        var fixedConnectionCondition = new StateVisibilityCondition(
            connectionTypeParam,
            TcConnectionTypeParameter.States.Fixed);

        // Added to the group and then to the connection section, and shown only while the
        // connection type is Fixed.
        var fixedCjcTemp = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ITcFixedCjcTempParameter>()));

        fixedCjcTemp.AddVisibilityCondition(fixedConnectionCondition);
        connectionSettingsSection.AddComponent(fixedCjcTemp);

        // Two conditions on the connection type: RTD type and RTD base value show for Wire2 or
        // Wire3, and cable resistance shows only for Wire2.
        var twoOrThreeWireCondition = new StateVisibilityCondition(
            connectionTypeParam,
            new List<Enum> { TcConnectionTypeParameter.States.Wire2, TcConnectionTypeParameter.States.Wire3 });

        var twoWireCondition = new StateVisibilityCondition(
            connectionTypeParam,
            TcConnectionTypeParameter.States.Wire2);

        // Same unsubscribe-then-subscribe pattern as the other parameters, so rebuilding does not
        // duplicate the handler.
        _sensorTypeRtdParam?.UnsubscribeValueChanged(SensorTypeRtdParam_ValueChanged);
        _sensorTypeRtdParam = DeviceModel.GetParameter<ISensorTypeRtdParameter>();
        _sensorTypeRtdParam.SubscribeValueChanged(SensorTypeRtdParam_ValueChanged);

        var twoWireCompensationSection
            = AddSection(new DeviceGroupSectionViewModel("2 - wire compensation"));

        var sensorTypeRtdParam = AddComponent(new DeviceGroupTextAndComboBoxViewModel(_sensorTypeRtdParam));

        _rtdBaseValueVm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IRtdBaseValueParameter>()));

        // Takes only the part of the RTD state title before the first comma; for a title "X, Y"
        // the label reads "CJC RTD type X:".
        _rtdBaseValueVm.DescriptionText = "CJC RTD type "
                                          + FormatSensorTypeParamTitle(_sensorTypeRtdParam.ActualStateTitle)
                                          + ":";

        sensorTypeRtdParam.AddVisibilityCondition(twoOrThreeWireCondition);
        _rtdBaseValueVm.AddVisibilityCondition(twoOrThreeWireCondition);

        var rtdCableResistanceParameter = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IRtdCableResistanceParameter>()));

        rtdCableResistanceParameter.AddVisibilityCondition(twoWireCondition);

        // Has no condition of its own and depends on the section condition set below.
        var coldJunctionOffset = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IColdJunctionOffsetParameter>()));

        twoWireCompensationSection.AddComponent(sensorTypeRtdParam);
        twoWireCompensationSection.AddComponent(_rtdBaseValueVm);
        twoWireCompensationSection.AddComponent(rtdCableResistanceParameter);
        twoWireCompensationSection.AddComponent(coldJunctionOffset);

        // The whole compensation section is hidden unless the connection type is Wire2 or Wire3.
        twoWireCompensationSection.VisibilityCondition = twoOrThreeWireCondition;
    }

    private void SensorTypeParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Refreshes the label built in AddTcSection; a new sensor type can also move the limiter
        // bounds, so LRV and URV are re-clamped.
        _tcBaseValueVm.DescriptionText = $"Sensor type {_sensorTypeParam.ActualStateFlag}:";
        UpdateTemperatureParameterValues();
    }

    private void SensorTypeRtdParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Uses the same formatting as the initial label, so both stay consistent.
        _rtdBaseValueVm.DescriptionText = "CJC RTD type "
                                          + FormatSensorTypeParamTitle(_sensorTypeRtdParam.ActualStateTitle)
                                          + ":";
    }

    /// <summary>
    /// Clamps only toward the inside: LRV is raised to Min and URV is lowered to Max. With Min -200
    /// and LRV -250, LRV becomes -200; an LRV above Max is left unchanged.
    /// </summary>
    private void UpdateTemperatureParameterValues()
    {
        // Null before AddTcSection runs and after DisposeDeviceGroupContainersAndComponents, so
        // the clamp is skipped while the Tc components are absent.
        if (_sensorTypeParam == null)
        {
            return;
        }

        // Min value and max value are set by the CalculatedTemperatureLimiterParameter
        var calculatedTempLimiter = DeviceModel.GetParameter<CalculatedTemperatureLimiterParameter>().Limiter;

        if (_temperatureLrvParameter.ScaledValue < calculatedTempLimiter.Min)
        {
            _temperatureLrvParameter.ScaledValue = calculatedTempLimiter.Min;
        }

        if (_temperatureUrvParameter.ScaledValue > calculatedTempLimiter.Max)
        {
            _temperatureUrvParameter.ScaledValue = calculatedTempLimiter.Max;
        }
    }

    private string FormatSensorTypeParamTitle(string title)
    {
        // Splitting always yields at least one part, so a title without a comma is returned whole.
        return title.Split(",").First();
    }
}
