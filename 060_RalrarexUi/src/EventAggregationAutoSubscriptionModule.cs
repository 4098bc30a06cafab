using System;
using Autofac;
using Autofac.Core;
using Autofac.Core.Registration;
using Caliburn.Micro;

namespace Ralrarex.Ui
{
    /// <summary>
    /// Subscribes every container-built object that implements IHandle to the event aggregator and
    /// unsubscribes it when its lifetime scope is disposed.
    /// </summary>
    public class EventAggregationAutoSubscriptionModule : Autofac.Module
    {
        protected override void AttachToComponentRegistration(IComponentRegistryBuilder registry, IComponentRegistration registration)
        {
            registration.Activated += OnComponentActivated;
        }

        private static void OnComponentActivated(object sender, ActivatedEventArgs<object> args)
        {
            if(args == null) return;

            var handler = args.Instance as IHandle;
            if(handler == null) return;

            // The aggregator and the disposal hook come from the scope that built the instance, so
            // unsubscribing happens exactly when that scope ends.
            var scope = args.Context.Resolve<ILifetimeScope>();
            var eventAggregator = scope.Resolve<IEventAggregator>();
            eventAggregator.Subscribe(handler);
                
            var unsubscriber = new DisposableAction(() => eventAggregator.Unsubscribe(handler));
            scope.Disposer.AddInstanceForDisposal(unsubscriber);
        }
    }
}
