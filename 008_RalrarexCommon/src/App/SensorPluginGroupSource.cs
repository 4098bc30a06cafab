using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac.Builder;
using Autofac.Core;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Common.App
{
    /// <summary>
    /// The groups of a sensor plugin's assembly that its installer does not register itself: one
    /// instance each of every group whose constructor asks only for services (and optional values,
    /// which keep their defaults). A group that needs
    /// values of its own (its documents, a channel) is registered by the installer with them.
    /// </summary>
    internal sealed class SensorPluginGroupSource(Assembly assembly) : IRegistrationSource
    {
        public bool IsAdapterForIndividualComponents => false;

        public IEnumerable<IComponentRegistration> RegistrationsFor(Service service,
            Func<Service, IEnumerable<ServiceRegistration>> registrationAccessor)
        {
            if (service is not IServiceWithType { ServiceType: var type } || type != typeof(IGroupContentViewModel))
            {
                return Enumerable.Empty<IComponentRegistration>();
            }

            var registered = registrationAccessor(service).Select(r => r.Registration.Activator.LimitType).ToHashSet();
            return LoadableTypes()
                .Where(t => t is { IsClass: true, IsAbstract: false, ContainsGenericParameters: false }
                            && typeof(IGroupContentViewModel).IsAssignableFrom(t)
                            && !registered.Contains(t)
                            && t.GetConstructors().Any(c => c.GetParameters().All(p => p.ParameterType.IsInterface || p.HasDefaultValue)))
                .Select(t => RegistrationBuilder.ForType(t).As<IGroupContentViewModel>().SingleInstance().CreateRegistration())
                .ToList();
        }

        private IEnumerable<Type> LoadableTypes()
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
