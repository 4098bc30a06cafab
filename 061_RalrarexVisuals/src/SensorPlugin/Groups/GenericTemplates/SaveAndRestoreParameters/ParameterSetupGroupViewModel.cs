/*
 * Builds the save-and-restore group for a device model from up to three parts: a parameter section
 * for IO-Link sensors, an access-locks section with whichever lock parameters the model has, and a
 * reset section for its basic reset commands. The constructor only stores services and settings.
 * InitializeDeviceGroupComponents builds the parts by running the three initializers in that
 * order. Each initializer checks the sensor or model first and adds nothing when its precondition
 * fails, so a group can end up with any subset of the parts.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Visuals.HelpTip;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection;
using Ralrarex.Visuals.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

public sealed class ParameterSetupGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
    private readonly IEnumerable<Type> _associatedDocTypes;
    private readonly ICoreServices _coreServices;
    /// <summary>
    /// When this condition is set, it replaces the doc-type check in IsGroupAssociatedWith.
    /// </summary>
    private readonly DeviceModelDependentIsAssociatedCondition _deviceModelDependentIsAssociatedCondition;
    private readonly string _helpIdDataStorage;
    private readonly string _helpIdImportExport;
    private readonly string _helpIdParameterSetups;
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
    private readonly ILastUsedPathsService _lastUsedPathsService;
    private readonly IParameterSectionFactory _parameterSectionFactory;
    private readonly IResetSectionConfiguration _resetSectionConfiguration;

    /// <summary>
    /// Only coreServices is null-checked; the other arguments are stored as given. Null help ids
    /// fall back to the fixed defaults below, and sortingIndex defaults to 50.
    /// </summary>
    public ParameterSetupGroupViewModel(
        ICoreServices coreServices,
        ILastUsedPathsService lastUsedPathsService,
        IDeviceModelManager deviceModelManager,
        IParameterSectionFactory parameterSectionFactory,
        IEnumerable<Type> associatedDocTypes,
        IHelpTipServiceAllocator helpTipServiceAllocator,
        IResetSectionConfiguration resetSectionConfiguration,
        DeviceModelDependentIsAssociatedCondition deviceModelDependentIsAssociatedCondition = null,
        int sortingIndex = 50,
        string helpIdParameterSetups = null,
        string helpIdImportExport = null,
        string helpIdDataStorage = null) : base(deviceModelManager)
    {
        _coreServices = coreServices ?? throw new ArgumentNullException(nameof(coreServices));
        _lastUsedPathsService = lastUsedPathsService;
        _parameterSectionFactory = parameterSectionFactory;
        _associatedDocTypes = associatedDocTypes;
        _helpTipServiceAllocator = helpTipServiceAllocator;
        _resetSectionConfiguration = resetSectionConfiguration;
        _deviceModelDependentIsAssociatedCondition = deviceModelDependentIsAssociatedCondition;

        _helpIdParameterSetups = helpIdParameterSetups ?? "Visuals.ParameterSetups";
        _helpIdImportExport = helpIdImportExport ?? "Visuals.ParameterExport";
        _helpIdDataStorage = helpIdDataStorage ?? "Visuals.DataStorage";
        SortingIndex = sortingIndex;
    }

    public override string DisplayName => GroupTitles.SaveAndRestoreParameters;

    /// <summary>
    /// With a device-model condition the doc types are ignored entirely. Otherwise a doc matches
    /// only if its runtime type exactly equals one of the listed types, so a subclass of a listed
    /// type does not match.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        if (_deviceModelDependentIsAssociatedCondition != null)
        {
            return this.IsAssociatedWithDeviceModel(item, doc, DeviceModelManager, _deviceModelDependentIsAssociatedCondition);
        }

        return _associatedDocTypes.Where(d => doc.GetType() == d).Any();
    }

    protected override void InitializeDeviceGroupComponents()
    {
        InitParameterSection();
        InitAccessLocksSection();
        InitResetSection();
    }

    private void InitParameterSection()
    {
        // A sensor that is not an IO-Link sensor gets no parameter section, but the access-lock
        // and reset sections are still tried.
        if (AssignedSensor is not Ralrarex.Common.Devices.IoLink.IIoLinkSensor ioLinkSensor)
        {
            return;
        }

        // Each initialization creates a fresh DefaultSensorParameterManager and turns on the
        // parameter-setup part of the section.
        var parameterSectionVm = _parameterSectionFactory.Create(
            _coreServices.Configuration,
            _coreServices.WindowManager,
            _coreServices.NotificationService,
            _lastUsedPathsService,
            new Ralrarex.Common.Devices.IoLink.DefaultSensorParameterManager(),
            hasParameterSetup: true);
        // Help ids are assigned before the sensor, and the section is added to the group last.
        parameterSectionVm.AssignParameterSetupHelp(_helpIdParameterSetups);
        parameterSectionVm.AssignImportExportHelp(_helpIdImportExport);
        parameterSectionVm.AssignDataStorageHelp(_helpIdDataStorage);
        parameterSectionVm.AssignSensor(ioLinkSensor);
        AddComponent(parameterSectionVm);
    }

    private void InitAccessLocksSection()
    {
        // The general access-lock parameter gates the whole section. The four specific locks below
        // each add a toggle only if present, so the section can be created with no toggles at all.
        if (DeviceModel.HasParameter<IAccessLockParameter>() == false)
        {
            return;
        }

        var accessLocksSection = AddSection(new DeviceGroupSectionViewModel("Access locks"));

        if (DeviceModel.HasParameter<IDataStorageLockParameter>())
        {
            accessLocksSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Data storage lock", DeviceModel.GetParameter<IDataStorageLockParameter>()));
        }

        if (DeviceModel.HasParameter<IParameterWriteAccessLockParameter>())
        {
            accessLocksSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Parameter write lock", DeviceModel.GetParameter<IParameterWriteAccessLockParameter>()));
        }

        if (DeviceModel.HasParameter<ILocalParametrizationAccessLockParameter>())
        {
            accessLocksSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Local parametrization lock", DeviceModel.GetParameter<ILocalParametrizationAccessLockParameter>()));
        }

        if (DeviceModel.HasParameter<ILocalUserInterfaceLockParameter>())
        {
            accessLocksSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Local user interface lock", DeviceModel.GetParameter<ILocalUserInterfaceLockParameter>()));
        }
    }

    private void InitResetSection()
    {
        // All basic reset commands are handed over unfiltered. The injected
        // IResetSectionConfiguration's flags decide which kinds its help description covers.
        if (DeviceModel.HasCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.IBasicResetCommand>() == false)
        {
            return;
        }

        var resetSectionViewModel = AddSection(new BasicResetCommandsSectionViewModel(
            _coreServices.WindowManager,
            _resetSectionConfiguration,
            DeviceModel.GetAllCommandsOfType<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.IBasicResetCommand>()));
        // The help-tip service is attached after the section has been added to the group.
        _helpTipServiceAllocator.AssignService(resetSectionViewModel);
    }
}
