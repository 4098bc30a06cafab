/*
 * Adds output-setting controls to any document deriving from InputOutputDocViewModelBase. For each
 * of two digital output source parameters the device model has, it adds a titled section with a
 * help tip and a radio-button selector bound to that parameter. A device with neither parameter
 * gets no sections.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OM60.Groups.Parametrization;

public class OutputSourceGroupViewModel : DeviceGroupBaseViewModel<OM60DeviceModelBase>
{
    /// <summary>
    /// Stored for InitializeDeviceGroupComponents, which assigns a help tip to each new section.
    /// </summary>
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    public OutputSourceGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager)
    {
        _helpTipServiceAllocator = helpTipServiceAllocator;
    }

    public override int SortingIndex => 2;

    public override string DisplayName => Visuals.SensorPlugin.Groups.GroupTitles.OutputSettings;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
    {
        // The decision depends only on the doc type; the item argument is not consulted.
        return doc is Docs.Bases.InputOutputDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // The HasParameter guard lets device variants without this parameter skip the section, and
        // GetParameter below runs only when the parameter exists.
        if (DeviceModel.HasParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1.DigitalOutput1SourceParameter>())
        {
            var sioSectionViewModel = AddSection(new DeviceGroupSectionViewModel("SIO 1 mode"));
            _helpTipServiceAllocator.Assign(sioSectionViewModel, "OM60.SioMode");
            // The explicit cast throws InvalidCastException if the parameter does not implement
            // ILongParameter.
            var digitalOutput1SourceParameterViewModel = new DeviceGroupRadioButtonsViewModel((Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.ILongParameter)DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1.DigitalOutput1SourceParameter>());
            sioSectionViewModel.AddComponent(digitalOutput1SourceParameterViewModel);
        }
        
        // Checked independently of the first parameter, so either section can appear alone. When
        // both exist, the SIO 1 section is added first.
        if (DeviceModel.HasParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2.DigitalOutput2SourceParameter>())
        {
            var inputSectionViewModel = AddSection(new DeviceGroupSectionViewModel("Control input"));
            _helpTipServiceAllocator.Assign(inputSectionViewModel, "OM60.OutputSettings");
            var digitalOutput2SourceParameterViewModel = new DeviceGroupRadioButtonsViewModel((Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.ILongParameter)DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2.DigitalOutput2SourceParameter>());
            inputSectionViewModel.AddComponent(digitalOutput2SourceParameterViewModel);
        }
    }
}
