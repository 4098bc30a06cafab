/*
 * Builds the "Sensor info" group shown for flex sensors, made of sections of display and edit
 * components for whichever identification, type, date and HART parameters the device model has.
 * IsGroupAssociatedWith decides where the group appears: the item's model must be a flex sensor
 * and the document must be an instance of one of the configured types. InitializeComponents uses
 * the private Has helpers to add a section only when at least one of its parameters exists, then
 * checks each parameter again before adding its component. SetupRelevantParameterCollection
 * separately lists the parameters the group tracks in the base class's parameter collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;

public class FlexInfoGroupViewModel<T> : ShowWhenAllReadGroupViewModelBase<T> where T : DeviceModelBase
{
    /// <summary>
    /// Optional set of sensor type class states; when null, the additional type component is added
    /// without any visibility condition.
    /// </summary>
    private readonly IEnumerable<Enum>? _additionalTypeVisibilityStates;
    /// <summary>
    /// Matched with Type.IsInstanceOfType, so a document whose class derives from a listed type
    /// also matches.
    /// </summary>
    private readonly IEnumerable<Type> _associatedDocTypes;

    public FlexInfoGroupViewModel(IDeviceModelManager deviceModelManager, IEnumerable<Type> associatedDocTypes, IEnumerable<Enum>? additionalTypeVisibilityStates = null) : base(deviceModelManager)
    {
        _associatedDocTypes = associatedDocTypes;
        _additionalTypeVisibilityStates = additionalTypeVisibilityStates;
    }

    public override string DisplayName => GroupTitles.SensorInfo;

    public override int SortingIndex => 0;

    public override bool IsOnAlternativePane => false;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Items whose model does not implement IFlexSensor are rejected before the document types
        // are looked at.
        if (item.ItemModel is not IFlexSensor)
        {
            return false;
        }
        // An empty type list makes Any return false, so the group is then never associated with
        // any document.
        return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
    }

    protected override void InitializeComponents()
    {
        // One check covers both the class and the plain sensor type parameter, so the section
        // exists if either one is present, and each inner check then adds only what is there.
        if (HasSensorTypeParameter())
        {
            DeviceGroupSectionViewModel sectionViewModel = AddSection(new DeviceGroupSectionViewModel("Sensor type"));

            if (DeviceModel.HasParameter<ISensorTypeClassParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<ISensorTypeClassParameter>(), false, DisplayMode.DeviceStates));
            }

            // The additional type component needs the class parameter as well as its own, even
            // when no visibility states were given, so a device with only IAdditionalTypeParameter
            // shows nothing for it.
            if (DeviceModel.HasParameter<IAdditionalTypeParameter>() && DeviceModel.HasParameter<ISensorTypeClassParameter>())
            {
                DeviceGroupTextAndTextBlockParameterNumericViewModel additionalTypeComponent = sectionViewModel.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IAdditionalTypeParameter>(), false));

                if (_additionalTypeVisibilityStates is not null)
                {
                    // The condition is built from the class parameter and the configured states
                    // and attached only to the additional type component, not to the section.
                    StateVisibilityCondition visibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<ISensorTypeClassParameter>(), _additionalTypeVisibilityStates);
                    additionalTypeComponent.AddVisibilityCondition(visibilityCondition);
                }
            }

            if (DeviceModel.HasParameter<ISensorTypeParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<ISensorTypeParameter>(), false, DisplayMode.DeviceStates));
            }
        }

        // The section appears if any of the five identification parameters exists; its components
        // are added in a fixed order: application tag, short tag, type number, description,
        // message.
        if (HasIdentificationParameter())
        {
            DeviceGroupSectionViewModel sectionViewModel = AddSection(new DeviceGroupSectionViewModel("Identification"));

            if (DeviceModel.HasParameter<IApplicationTagParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IApplicationTagParameter>()));
            }

            if (DeviceModel.HasParameter<IShortTagParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IShortTagParameter>()));
            }

            if (DeviceModel.HasParameter<ITypeNumberParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(DeviceModel.GetParameter<ITypeNumberParameter>(), false));
            }

            if (DeviceModel.HasParameter<IDescriptionParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDescriptionParameter>()));
            }

            if (DeviceModel.HasParameter<IMessageParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMessageParameter>()));
            }
        }

        // Day, month and year are separate parameters, and any one of them is enough to create the
        // section with just the parts the device has.
        if (HasUserDateParameter())
        {
            DeviceGroupSectionViewModel sectionViewModel = AddSection(new DeviceGroupSectionViewModel("User date"));

            if (DeviceModel.HasParameter<IUserDateDayParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IUserDateDayParameter>()));
            }

            if (DeviceModel.HasParameter<IUserDateMonthParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IUserDateMonthParameter>()));
            }

            if (DeviceModel.HasParameter<IUserDateYearParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IUserDateYearParameter>()));
            }
        }

        if (HasProductionDateParameter())
        {
            DeviceGroupSectionViewModel sectionViewModel = AddSection(new DeviceGroupSectionViewModel("Production date"));

            if (DeviceModel.HasParameter<IProductionDateParameter>())
            {
                sectionViewModel.AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(DeviceModel.GetParameter<IProductionDateParameter>(), false));
            }
        }

        // HasHartParameters requires both parameters, which is why the two GetParameter calls
        // below need no checks of their own.
        if (HasHartParameters())
        {
            DeviceGroupSectionViewModel sectionViewModel = AddSection(new DeviceGroupSectionViewModel("HART protocol"));

            sectionViewModel.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IPollingAddressParameter>()));

            sectionViewModel.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ILoopCurrentModeParameter>()));
        }
    }

    protected override void SetupRelevantParameterCollection()
    {
        // Only parameters that exist on the device are added, so a model with none of them yields
        // an empty collection.
        List<IDeviceParameter> availableParameters = new List<IDeviceParameter>();

        // The list covers application tag, description, message, the three user date parts,
        // production date, polling address and loop current mode; the sensor type, class,
        // additional type, short tag and type number parameters are shown in components but are
        // not added here.
        if (DeviceModel.HasParameter<IApplicationTagParameter>())
        {
            availableParameters.Add(DeviceModel.GetParameter<IApplicationTagParameter>());
        }

        if (DeviceModel.HasParameter<IDescriptionParameter>())
        {
            availableParameters.Add(DeviceModel.GetParameter<IDescriptionParameter>());
        }

        if (DeviceModel.HasParameter<IMessageParameter>())
        {
            availableParameters.Add(DeviceModel.GetParameter<IMessageParameter>());
        }

        if (DeviceModel.HasParameter<IUserDateDayParameter>())
        {
            availableParameters.Add(DeviceModel.GetParameter<IUserDateDayParameter>());
        }

        if (DeviceModel.HasParameter<IUserDateMonthParameter>())
        {
            availableParameters.Add(DeviceModel.GetParameter<IUserDateMonthParameter>());
        }

        if (DeviceModel.HasParameter<IUserDateYearParameter>())
        {
            availableParameters.Add(DeviceModel.GetParameter<IUserDateYearParameter>());
        }

        if (DeviceModel.HasParameter<IProductionDateParameter>())
        {
            availableParameters.Add(DeviceModel.GetParameter<IProductionDateParameter>());
        }

        // Polling address and loop current mode are added independently here, while the HART
        // section needs both, so a device with only one has it in the collection without a HART
        // section.
        if (DeviceModel.HasParameter<IPollingAddressParameter>())
        {
            availableParameters.Add(DeviceModel.GetParameter<IPollingAddressParameter>());
        }

        if (DeviceModel.HasParameter<ILoopCurrentModeParameter>())
        {
            availableParameters.Add(DeviceModel.GetParameter<ILoopCurrentModeParameter>());
        }

        // Assigns the base class field, replacing any earlier collection.
        _parameterCollection = new ParameterCollection(availableParameters);
    }

    private bool HasSensorTypeParameter()
    {
        // Either type parameter is enough; the additional type parameter alone does not create the
        // section.
        return DeviceModel.HasParameter<ISensorTypeParameter>() ||
               DeviceModel.HasParameter<ISensorTypeClassParameter>();
    }

    private bool HasProductionDateParameter()
    {
        return DeviceModel.HasParameter<IProductionDateParameter>();
    }

    private bool HasUserDateParameter()
    {
        return DeviceModel.HasParameter<IUserDateDayParameter>() ||
               DeviceModel.HasParameter<IUserDateMonthParameter>() ||
               DeviceModel.HasParameter<IUserDateYearParameter>();
    }

    private bool HasIdentificationParameter()
    {
        return DeviceModel.HasParameter<IApplicationTagParameter>() ||
               DeviceModel.HasParameter<IShortTagParameter>() ||
               DeviceModel.HasParameter<IDescriptionParameter>() ||
               DeviceModel.HasParameter<IMessageParameter>() ||
               DeviceModel.HasParameter<ITypeNumberParameter>();
    }

    private bool HasHartParameters()
    {
        // Uses && rather than ||, unlike the other helpers, because the HART section fetches both
        // parameters unconditionally. For example, a device with a polling address but no loop
        // current mode gets no HART section.
        return DeviceModel.HasParameter<IPollingAddressParameter>() &&
               DeviceModel.HasParameter<ILoopCurrentModeParameter>();
    }
}
