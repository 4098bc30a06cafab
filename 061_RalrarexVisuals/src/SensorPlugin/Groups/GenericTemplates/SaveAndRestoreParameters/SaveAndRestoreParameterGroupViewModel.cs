/*
 * Shows the parameter import/export section for IO-Link sensors as a group whose visibility
 * follows the selected tab. The section is created once in the constructor and reused. On each
 * change of current item, the group hands the section the new sensor only when it differs from the
 * last one assigned.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

public sealed class SaveAndRestoreParameterGroupViewModel : GroupContentViewModelBase, IDependOnSelectedTab
{
    private readonly IEnumerable<Type> _associatedDocTypes;
    private readonly IEnumerable<Type> _associatedTabTypes;
    private IIoLinkSensor _assignedSensor;

    public SaveAndRestoreParameterGroupViewModel(ICoreServices coreServices,
        ILastUsedPathsService lastUsedPathsService,
        IParameterSectionFactory parameterSectionFactory,
        IEnumerable<Type> associatedDocTypes,
        IEnumerable<Type> associatedTabTypes,
        ISensorParameterManager exportParameterProvider,
        int sortingIndex,
        string helpIdDataStorage = null,
        string helpIdImportExport = null)
    {
        if (coreServices == null)
        {
            throw new ArgumentNullException(nameof(coreServices));
        }

        _associatedDocTypes = associatedDocTypes;
        _associatedTabTypes = associatedTabTypes;
        SortingIndex = sortingIndex;

        // No hasParameterSetup argument is passed, so the factory's default of false applies. Help
        // ids pass through as given and may be null.
        ParameterSectionVm = parameterSectionFactory.Create(coreServices.Configuration, coreServices.WindowManager, coreServices.NotificationService, lastUsedPathsService, exportParameterProvider);
        ParameterSectionVm.AssignImportExportHelp(helpIdImportExport);
        ParameterSectionVm.AssignDataStorageHelp(helpIdDataStorage);
        // ConductWith ties the section's activation, deactivation and closing to this group.
        ParameterSectionVm.ConductWith(this);
    }

    public override string DisplayName => GroupTitles.SaveAndRestoreParameters;
    public ParameterSectionViewModel ParameterSectionVm { get; }

    public void SetTab(ITabItem tab)
    {
        var associatedTabTypeQuery = _associatedTabTypes.Where(d => tab.GetType() == d);
        // An empty tab-type list makes the group visible on every tab. Otherwise the tab's runtime
        // type must exactly equal a listed type.
        IsVisible = associatedTabTypeQuery.Any() || !_associatedTabTypes.Any();
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Both conditions must hold: an exact doc-type match and an item model that is an IO-Link
        // sensor.
        return _associatedDocTypes.Where(d => doc.GetType() == d).Any() && item.ItemModel is IIoLinkSensor;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // The check follows the base update, so CurrentItem already holds the new item. An item
        // that is not an IO-Link sensor leaves the previously assigned sensor in place.
        if (CurrentItem?.ItemModel is not IIoLinkSensor sensor)
        {
            return;
        }

        if (UpdateSensor(sensor))
        {
            ParameterSectionVm.AssignSensor(sensor);
        }
    }

    private bool UpdateSensor(IIoLinkSensor newSensor)
    {
        // This compares references, so selecting the same sensor object again skips reassignment.
        if (_assignedSensor == newSensor)
        {
            return false;
        }

        _assignedSensor = newSensor;
        return true;
    }
}
