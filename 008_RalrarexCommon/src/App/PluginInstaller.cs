using Autofac;
using Autofac.Core.Registration;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Common.App
{
    /// <summary>
    /// Base of each plugin's Autofac module. A registration made OnlyIf(IsActive&lt;TPlugin&gt;) is
    /// left out while the user has switched that plugin off.
    /// </summary>
    public abstract class PluginInstaller : Module
    {
        /// <summary>
        /// Set by the application before it registers the module; without it every plugin is
        /// active.
        /// </summary>
        public IPluginActivationService PluginActivationService { get; set; }

        /// <summary>
        /// Plugins are told apart by the full name of their main class.
        /// </summary>
        protected bool IsActive<TPlugin>(IComponentRegistryBuilder registry)
        {
            return PluginActivationService?.IsActive(typeof(TPlugin).FullName) ?? true;
        }
    }
}
