/*
 * Creates a parameter section view model from caller-supplied configuration, window, notification
 * and last-used-path services plus a sensor parameter manager named exportParameterProvider;
 * hasParameterSetup defaults to false when omitted.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection;

public interface IParameterSectionFactory {
    ParameterSectionViewModel Create(IConfigurationService configurationService,
                                     IWindowManager windowManager,
                                     INotificationService notificationService,
                                     ILastUsedPathsService lastUsedPathsService,
                                     ISensorParameterManager exportParameterProvider,
                                     bool hasParameterSetup = false);
}
