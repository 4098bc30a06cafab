/*
 * Holds seven services given to the constructor and returns each unchanged from a read-only
 * property, so a plugin reaches them all through one object.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.Names;
using Caliburn.Micro;
using IResourceManager = Ralrarex.Common.Resources.IResourceManager;

namespace Ralrarex.Common.App
{
    /// <summary>
    /// The shared services handed to plugins as one dependency.
    /// </summary>
    public class CoreServices : ICoreServices
    {
        /// <summary>
        /// No argument is checked; a null passed in is simply returned later by its property.
        /// </summary>
        public CoreServices(IResourceManager resourceManager, IFeatureToggles featureToggles, IWindowManager windowManager,
            IEventAggregator eventAggregator, INameService nameService, INotificationService notificationService,
            IConfigurationService configuration)
        {
            ResourceManager = resourceManager;
            FeatureToggles = featureToggles;
            WindowManager = windowManager;
            EventAggregator = eventAggregator;
            NameService = nameService;
            NotificationService = notificationService;
            Configuration = configuration;
        }

        public IResourceManager ResourceManager { get; }

        public IFeatureToggles FeatureToggles { get; }

        public IWindowManager WindowManager { get; }

        public IEventAggregator EventAggregator { get; }

        public INameService NameService { get; }

        public INotificationService NotificationService { get; }

        public IConfigurationService Configuration { get; }
    }
}
