/*
 * Builds the switch-counter group for a device. It shows one numeric read-out for each SSC switch
 * count parameter the device model has, for up to four channels. Initialization first fetches the
 * optional mode and count parameters into fields and subscribes to each mode parameter's value
 * changes. It then builds the components. Every mode change rebuilds the whole list, so a
 * channel's counter appears or disappears as its mode turns active or inactive. When counters
 * exist but none is shown, a notification takes their place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

/// <summary>
/// Sealed group view model over the generic IDeviceModel; its components live in the base class's
/// DeviceGroupComponents collection.
/// </summary>
public sealed class SwitchCountsGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
    #region Private fields

    /// <summary>
    /// Document view model types this group attaches to; IsGroupAssociatedWith matches them with
    /// instance-of tests.
    /// </summary>
    private readonly IEnumerable<Type> _associatedDocTypes;

    #endregion
    #region SWITCH PARAMETERS

    /// <summary>
    /// Each channel has an optional count parameter and an optional mode parameter. A field stays
    /// null when the device model lacks that parameter, and UpdateSscCountVms treats a null mode as
    /// active.
    /// </summary>
    ISsc1SwitchCountParameter? _ssc1SwitchCountParameter;
    ISsc1SwitchModeParameter? _ssc1SwitchModeParameter;

    ISsc2SwitchCountParameter? _ssc2SwitchCountParameter;
    ISsc2SwitchModeParameter? _ssc2SwitchModeParameter;

    ISsc3SwitchCountParameter? _ssc3SwitchCountParameter;
    ISsc3SwitchModeParameter? _ssc3SwitchModeParameter;

    ISsc4SwitchCountParameter? _ssc4SwitchCountParameter;
    ISsc4SwitchModeParameter? _ssc4SwitchModeParameter;

    #endregion
    #region Con-/Destructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="deviceModelManager">The device model manager.</param>
    /// <param name="associatedDocTypes">The document types this group is associated with.</param>
    public SwitchCountsGroupViewModel(IDeviceModelManager deviceModelManager,
                                      IEnumerable<Type> associatedDocTypes,
                                      IHelpTipServiceAllocator helpTipServiceAllocator,
                                      string? helpId = null,
                                      int sortingIndex = 3) :
                                      base(deviceModelManager)
    {
        _associatedDocTypes = associatedDocTypes;
        SortingIndex = sortingIndex;
        // The help tip is assigned only for a non-null, non-empty help id, so a group built with
        // the default null gets none.
        if (!helpId.IsNullOrEmpty())
            helpTipServiceAllocator.Assign(this, helpId!);
    }

    #endregion
    #region DeviceGroupBaseViewModel implementation

    /// <inheritdoc cref="ScreenExtension.DisplayName"/>
    public override string DisplayName => GroupTitles.SwitchCounts;

    /// <inheritdoc cref="DeviceGroupBaseViewModel{TDeviceModel}.IsOnAlternativePane"/>
    public override bool IsOnAlternativePane => true;

    /// <inheritdoc/>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // The item is ignored. The group matches when the document is an instance of any listed
        // type, subclasses included, and an empty list matches nothing.
        return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
    }

    #endregion
    #region Initialization

    /// <inheritdoc/>
    protected override void InitializeDeviceGroupComponents()
    {
        // Mode parameters are fetched and subscribed first, then count parameters. Both sets of
        // fields must be filled before UpdateSscCountVms reads them to build the list.
        InitSwitchModeParameters();
        InitSwitchCountParameters();

        UpdateSscCountVms();
    }

    private void InitSwitchModeParameters()
    {
        if (DeviceModel.HasParameter<ISsc1SwitchModeParameter>())
        {
            _ssc1SwitchModeParameter = DeviceModel.GetParameter<ISsc1SwitchModeParameter>();
            AddToObservedParameters(_ssc1SwitchModeParameter, SscSwitchModeParameter_ValueChanged);
        }
        if (DeviceModel.HasParameter<ISsc2SwitchModeParameter>())
        {
            _ssc2SwitchModeParameter = DeviceModel.GetParameter<ISsc2SwitchModeParameter>();
            AddToObservedParameters(_ssc2SwitchModeParameter, SscSwitchModeParameter_ValueChanged);
        }
        if (DeviceModel.HasParameter<ISsc3SwitchModeParameter>())
        {
            _ssc3SwitchModeParameter = DeviceModel.GetParameter<ISsc3SwitchModeParameter>();
            AddToObservedParameters(_ssc3SwitchModeParameter, SscSwitchModeParameter_ValueChanged);
        }
        if (DeviceModel.HasParameter<ISsc4SwitchModeParameter>())
        {
            _ssc4SwitchModeParameter = DeviceModel.GetParameter<ISsc4SwitchModeParameter>();
            AddToObservedParameters(_ssc4SwitchModeParameter, SscSwitchModeParameter_ValueChanged);
        }
    }

    private void InitSwitchCountParameters()
    {
        if (DeviceModel.HasParameter<ISsc1SwitchCountParameter>())
        {
            _ssc1SwitchCountParameter = DeviceModel.GetParameter<ISsc1SwitchCountParameter>();
        }
        if (DeviceModel.HasParameter<ISsc2SwitchCountParameter>())
        {
            _ssc2SwitchCountParameter = DeviceModel.GetParameter<ISsc2SwitchCountParameter>();
        }
        if (DeviceModel.HasParameter<ISsc3SwitchCountParameter>())
        {
            _ssc3SwitchCountParameter = DeviceModel.GetParameter<ISsc3SwitchCountParameter>();
        }
        if (DeviceModel.HasParameter<ISsc4SwitchCountParameter>())
        {
            _ssc4SwitchCountParameter = DeviceModel.GetParameter<ISsc4SwitchCountParameter>();
        }
    }

    #endregion

    #region Event handler

    /// <summary>
    /// Only mode parameters are observed. A change on any of the four channels rebuilds all counter
    /// components, while a change in a count value triggers no rebuild here.
    /// </summary>
    private void SscSwitchModeParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
        => UpdateSscCountVms();

    #endregion

    #region Private Utils and helpers

    private void UpdateSscCountVms()
    {
        // Removes the previous components on the UI thread before the list is rebuilt, so the
        // component list is refilled from scratch on each pass.
        Execute.OnUIThread((() => DeviceGroupComponents.Clear()));
        // With no count parameter at all, the method stops after clearing and leaves the group
        // empty, without the notification below.
        if (!HasAnySwitchCountParameters())
            return;

        if (_ssc1SwitchCountParameter is not null)
        {
            // A missing mode parameter yields null, and ?? true then shows the counter. For
            // example, a device with the Ssc1 count parameter but no Ssc1 mode parameter always
            // lists the Ssc1 counter.
            if (_ssc1SwitchModeParameter?.IsActive() ?? true)
                AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(new DeviceGroupTextAndTextBlockParameterNumericViewModel(_ssc1SwitchCountParameter, true, null));
        }
        if (_ssc2SwitchCountParameter is not null)
        {
            if (_ssc2SwitchModeParameter?.IsActive() ?? true)
                AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(new DeviceGroupTextAndTextBlockParameterNumericViewModel(_ssc2SwitchCountParameter, true, null));
        }
        if (_ssc3SwitchCountParameter is not null)
        {
            if (_ssc3SwitchModeParameter?.IsActive() ?? true)
                AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(new DeviceGroupTextAndTextBlockParameterNumericViewModel(_ssc3SwitchCountParameter, true, null));
        }
        if (_ssc4SwitchCountParameter is not null)
        {
            if (_ssc4SwitchModeParameter?.IsActive() ?? true)
                AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(new DeviceGroupTextAndTextBlockParameterNumericViewModel(_ssc4SwitchCountParameter, true, null));
        }
        // no switching channel is available for showing the switch counter.
        if (!DeviceGroupComponents.Any())
        {
            // Reached only when at least one count parameter exists but every matching mode
            // parameter is inactive. For example, Ssc1 and Ssc2 count parameters are present while
            // both of their mode parameters are inactive.
            AddComponent<DeviceGroupNotificationViewModel>(new DeviceGroupNotificationViewModel("All SSC switch counters are disabled."));
        }
    }

    /// <summary>
    /// Queries the device model directly instead of the cached fields, so it gives the same answer
    /// as the checks in InitSwitchCountParameters.
    /// </summary>
    private bool HasAnySwitchCountParameters() => DeviceModel.HasParameter<ISsc1SwitchCountParameter>() ||
                                                   DeviceModel.HasParameter<ISsc2SwitchCountParameter>() ||
                                                   DeviceModel.HasParameter<ISsc3SwitchCountParameter>() ||
                                                   DeviceModel.HasParameter<ISsc4SwitchCountParameter>();
    #endregion
}
