/*
 * Builds the uncertainty settings group for a device. At initialization it adds a numeric read-out
 * for the uncertainty value parameter and an editable text box for the bit threshold parameter,
 * each only if the device model has it. The components are added once and no parameter is
 * observed, so nothing rebuilds them later. Attachment to documents works by type match, and a
 * help tip is always assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Caliburn.Micro;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

public sealed class UncertaintyGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
    #region Private fields

    private readonly IEnumerable<Type> _associatedDocTypes;

    #endregion

    #region Con-/Destructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="deviceModelManager">The device model manager.</param>
    /// <param name="associatedDocTypes">The document types this group is associated with.</param>
    public UncertaintyGroupViewModel(IDeviceModelManager deviceModelManager,
                                     IHelpTipServiceAllocator helpTipServiceAllocator,
                                     IEnumerable<Type> associatedDocTypes,
                                     string? helpId = null,
                                     int sortingIndex = 3) :
        base(deviceModelManager)
    {
        _associatedDocTypes = associatedDocTypes;
        SortingIndex = sortingIndex;
        // Only null falls back to the default help id. An empty string is passed on unchanged,
        // unlike SwitchCountsGroupViewModel, which skips assignment for empty ids.
        var finalHelpId = helpId ?? "Visuals.Uncertainty";
        helpTipServiceAllocator.Assign(this, finalHelpId);
    }

    #endregion
    #region DeviceGroupBaseViewModel implementation

    /// <inheritdoc cref="ScreenExtension.DisplayName"/>
    public override string DisplayName => GroupTitles.UncertaintySettings;

    /// <inheritdoc cref="DeviceGroupBaseViewModel{TDeviceModel}.IsOnAlternativePane"/>
    public override bool IsOnAlternativePane => false;

    /// <inheritdoc/>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // The item is ignored; a document matches when it is an instance of any listed type, and
        // an empty list matches nothing.
        return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
    }

    #endregion
    #region Initialization

    /// <inheritdoc/>
    protected override void InitializeDeviceGroupComponents()
    {
        // Either parameter may be missing. With neither, the group stays empty and shows no
        // notification.
        if (DeviceModel.HasParameter<IUncertaintyValueLongParameter>())
        {
            AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IUncertaintyValueLongParameter>(), false, null));
        }
        if (DeviceModel.HasParameter<IUncertaintyBitThresholdLongParameter>())
        {
            // The threshold gets a text box component, whereas the uncertainty value above gets a
            // text-block component.
            AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IUncertaintyBitThresholdLongParameter>()));
        }
    }

    #endregion
}
