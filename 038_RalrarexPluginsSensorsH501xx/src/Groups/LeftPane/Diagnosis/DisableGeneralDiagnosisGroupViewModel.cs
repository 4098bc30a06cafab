/*
 * Left-pane group shown with the diagnosis doc. It offers one toggle for the
 * disable-general-diagnosis parameter and, when the device model has reset commands, a reset
 * section that is given a help tip service. The window manager and the help tip allocator are held
 * only to build that optional section.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.H501xx.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Visuals.HelpTip.Service;
using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Diagnosis;
using Ralrarex.Plugins.Sensors.H501xx.Pages;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Parametrization;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Monitoring;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.LeftPane.Diagnosis;

public class DisableGeneralDiagnosisGroupViewModel : DeviceGroupBaseViewModel<H501xxDeviceModelBase>
{
    #region Fields
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
    private readonly IWindowManager _windowManager;
    #endregion Fields

    #region Ctor
    public DisableGeneralDiagnosisGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager,
        IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
    {
        _helpTipServiceAllocator = helpTipServiceAllocator;
        _windowManager = windowManager;
    }
    #endregion Ctor

    #region Properties
    public override string DisplayName => GroupTitles.GeneralDiagnosis;
    public override int SortingIndex => 2;
    #endregion Properties

    #region Methods

    /// <summary>
    /// Decided by doc type alone: any DiagnosisDocViewModel qualifies.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is DiagnosisDocViewModel;
    protected override void InitializeDeviceGroupComponents()
    {
        // The toggle is added unconditionally and is bound to IDisableGeneralDiagnosisParameter
        // from the device model.
        AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IDisableGeneralDiagnosisParameter>()));

        // Checked first, so devices without an IDeviceResetCommand get no reset section at all.
        if (DeviceModel.HasCommand<IDeviceResetCommand>())
        {
            // The section is given every IDeviceResetCommand on the model, a fresh
            // DeviceResetResetSectionConfiguration and the window manager.
            var section = AddSection(new BasicResetCommandsSectionViewModel(_windowManager, new DeviceResetResetSectionConfiguration(), DeviceModel.GetAllCommandsOfType<IDeviceResetCommand>()));
            // The help tip service is assigned to the section after AddSection returns it.
            _helpTipServiceAllocator.AssignService(section);
        }
    }
    #endregion Methods
}
