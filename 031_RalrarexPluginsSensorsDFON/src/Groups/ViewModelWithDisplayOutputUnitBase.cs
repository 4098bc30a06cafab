/*
 * Abstract Caliburn.Micro Screen that watches the display output unit and data display mode
 * parameters and calls the abstract DisplayOutputUnitParameterUpdated when either changes value.
 * Both subscriptions are made in the constructor and removed in Dispose. Derived classes call
 * UpdateDisplayOutputUnitParameter themselves to apply the initial state, as
 * MeasurementValueViewModel does.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.DFON.Groups;

public abstract class ViewModelWithDisplayOutputUnitBase : Screen, IDisposable
{
    private readonly DataDisplayModeParameter _dataDisplayModeParameter;
    private readonly IDisplayOutputUnitParameter _displayOutputUnitParameter;

    protected ViewModelWithDisplayOutputUnitBase(IDeviceModel deviceModel)
    {
        // Fetched as the concrete DisplayOutputUnitParameter but kept only through its interface.
        _displayOutputUnitParameter = deviceModel.GetParameter<DisplayOutputUnitParameter>();
        _displayOutputUnitParameter.SubscribeValueChanged(DisplayOutputUnitParameterOnValueChanged);

        _dataDisplayModeParameter = deviceModel.GetParameter<DataDisplayModeParameter>();
        _dataDisplayModeParameter.SubscribeValueChanged(OnDataDisplayModeParameterChanged);
    }

    /// <summary>
    /// Read live from the parameter on each access, with no cached copy.
    /// </summary>
    public Unit DisplayValueUnit => _displayOutputUnitParameter.Unit;

    protected abstract void DisplayOutputUnitParameterUpdated(IDisplayOutputUnitParameter displayOutputUnitParameter);

    #region IDisposable

    public virtual void Dispose()
    {
        _displayOutputUnitParameter.UnsubscribeValueChanged(DisplayOutputUnitParameterOnValueChanged);
        _dataDisplayModeParameter.UnsubscribeValueChanged(OnDataDisplayModeParameterChanged);
    }

    #endregion

    #region Methods

    protected void UpdateDisplayOutputUnitParameter()
    {
        DisplayOutputUnitParameterUpdated(_displayOutputUnitParameter);
    }

    #endregion

    #region Event Listeners

    private void DisplayOutputUnitParameterOnValueChanged(object sender,
        ValueChangedEventArgs<object> e)
    {
        UpdateDisplayOutputUnitParameter();
    }

    private void OnDataDisplayModeParameterChanged(object sender,
        ValueChangedEventArgs<object> e)
    {
        // A display mode change reruns the same hook even when the unit parameter itself did not
        // change, and the hook reads the unit again.
        UpdateDisplayOutputUnitParameter();
    }

    #endregion
}
