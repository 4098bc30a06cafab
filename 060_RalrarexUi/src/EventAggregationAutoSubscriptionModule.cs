/*
 * Hooks the activation pipeline of every component registration so that, right after an instance
 * is built, an instance implementing IHandle<> is subscribed to the event aggregator of the
 * lifetime scope it was activated in. The unsubscription is attached to that scope's disposer, so
 * the subscription ends with the scope.
 */
using System;
using Autofac;
using Autofac.Core;
using Autofac.Core.Registration;
using Autofac.Core.Resolving.Pipeline;
using Caliburn.Micro;

namespace Ralrarex.Ui
{
    public class EventAggregationAutoSubscriptionModule : Autofac.Module
    {
        protected override void AttachToComponentRegistration(IComponentRegistryBuilder registry, IComponentRegistration registration)
        {
            // EndOfPhase places this middleware after the other activation steps for the
            // registration.
            registration.PipelineBuilding += (sender, pipeline) => pipeline.Use(PipelinePhase.Activation, MiddlewareInsertionMode.EndOfPhase, (context, next) =>
            {
                // The rest of the pipeline must run first so that context.Instance holds the
                // constructed object.
                next(context);
                OnComponentActivated(sender, new ActivatedEventArgs<object>(context, context.Service, context.Registration, context.Parameters, context.Instance));
            });
        }

        private static void OnComponentActivated(object sender, ActivatedEventArgs<object> args)
        {
            if(args == null) return;

            var handler = args.Instance;
            if(!handler.GetType().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHandle<>))) return;

            // The scope comes from the activating context, so subscriptions follow the lifetime of
            // the scope that created the handler.
            var scope = args.Context.Resolve<ILifetimeScope>();
            var eventAggregator = scope.Resolve<IEventAggregator>();
            eventAggregator.Subscribe(handler);
                
            var unsubscriber = new DisposableAction(() => eventAggregator.Unsubscribe(handler));
            // When the scope is disposed, the disposer runs the action and unsubscribes the
            // handler.
            scope.Disposer.AddInstanceForDisposal(unsubscriber);
        }
    }
}
