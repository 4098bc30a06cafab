/*
 * Creates parameter-section view models. It supplies the help-tip service it received at
 * construction, so callers pass only the per-group services and the sensor parameter manager.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.HelpTip;
using Caliburn.Micro;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection;

public class ParameterSectionFactory : IParameterSectionFactory
{
    private readonly IHelpTipService _helpTipService;

    public ParameterSectionFactory(IHelpTipService helpTipService)
    {
        _helpTipService = helpTipService;
    }

    /// <summary>
    /// Each call returns a new view model. hasParameterSetup stays false unless the caller asks for
    /// it, as ParameterSetupGroupViewModel does.
    /// </summary>
    public ParameterSectionViewModel Create(IConfigurationService configurationService, IWindowManager windowManager, INotificationService notificationService, ILastUsedPathsService lastUsedPathsService, ISensorParameterManager exportParameterProvider, bool hasParameterSetup = false)
    {
        return new ParameterSectionViewModel(configurationService, windowManager, notificationService, lastUsedPathsService, exportParameterProvider, _helpTipService, hasParameterSetup);
    }
}
