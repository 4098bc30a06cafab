/*
 * Builds the left-pane electrical interface group for HOGxxx devices as three titled sections:
 * output level, zero pulse gating, and resolution plus direction. Resolution uses a combo box
 * seeded with a fixed set of counts, while the other settings use plain combo boxes bound to their
 * device parameters. The group registers its help tip at construction and is shown only for
 * electrical interface documents.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane;

/// <summary>
/// ElectricalInterfaceGroupViewModel.
/// </summary>
public class ElectricalInterfaceGroupViewModel : DeviceGroupBaseViewModel<HOGxxxDeviceModelBase>
    {
    public override int SortingIndex => 1;

    public ElectricalInterfaceGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator,
        INotificationService notificationService,
        ILastUsedPathsService lastUsedPathsService,
        IConfigurationService configurationService,
        IWindowManager windowManager
        ) : base (deviceModelManager)
        {
        helpTipServiceAllocator.Assign(this, HelpIds.ElectricalInterface);
        }

    public override string DisplayName => GroupTitles.ElectrticalInterfaceSettings;

    protected override void InitializeDeviceGroupComponents()
        {
        // AddSection returns the section it added, so a component can be chained onto it directly.
        AddSection(new DeviceGroupSectionViewModel ("Electrical interface"))
            .AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IOutputLevelModeParameter>()));

        AddSection(new DeviceGroupSectionViewModel ("Zero pulse"))
            .AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IK0GatingParameter>()));
        // Kept in a variable because two components are added to this section.
        DeviceGroupSectionViewModel section = AddSection(new DeviceGroupSectionViewModel ("Resolution settings"));

        // Keys are the labels offered in the list and values are the boxed int counts. The
        // collection initializer calls Add, so a repeated key would throw ArgumentException each
        // time the group is built.
        var predefinedList = new Dictionary<string, object>()
            {
            {"50", 50},
            {"500", 500},
            {"512", 512},
            {"1000", 1000},
            {"1024", 1024},
            {"2048", 2048},
            {"2500", 2500},
            {"4096", 4096},
            {"5000", 5000},
            };
        // Resolution is added before direction, so it appears first within the section.
        section.AddComponent(new DeviceGroupTextAndComboBoxWithPredefinedValuesViewModel(DeviceModel.GetParameter<IHogResolutionParameter>(), predefinedList));

        section.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDirectionParameter>()));
        }

    /// <summary>
    /// Only the document type decides; the item argument is not consulted.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is ElectricalInterfaceDocViewModelBase;
    }
