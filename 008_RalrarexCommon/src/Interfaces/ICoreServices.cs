/*
 * Gathers the shared application services behind one getter-only interface: resources, feature
 * toggles, names, notifications and configuration, plus the Caliburn.Micro window manager and
 * event aggregator. A consumer can take all of them through this single dependency.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Resources;
using Caliburn.Micro;
using IResourceManager = Ralrarex.Common.Resources.IResourceManager;

namespace Ralrarex.Common.Interfaces
{
    public interface ICoreServices
    {
        IResourceManager ResourceManager { get; }

        IFeatureToggles FeatureToggles { get; }

        IWindowManager WindowManager { get; }

        IEventAggregator EventAggregator { get; }

        INameService NameService { get; }

        INotificationService NotificationService { get; }

        IConfigurationService Configuration { get; }
    }
}
