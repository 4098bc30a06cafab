/*
 * Pairs an indicator type with a delegate that builds its view model from construction parameters.
 * IndicatorViewModelFactory keys these by IndicatorType and calls Create when it builds an
 * indicator.
 */
using System;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    public class TypedIndicatorFactory : Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.ITypedIndicatorFactory
    {
        private readonly System.Func<Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorConstructionParameters, Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.IIndicatorViewModel> _constructor;
        public TypedIndicatorFactory(
            System.Type indicatorType,
            System.Func<Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorConstructionParameters, Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.IIndicatorViewModel> constructor)
        {
            // Both arguments are required, so a bad registration fails when the factory is
            // constructed, not later in Create.
            IndicatorType = indicatorType ?? throw new System.ArgumentNullException("indicatorType");
            _constructor = constructor ?? throw new System.ArgumentNullException("constructor");
        }

        public System.Type IndicatorType { get; }

        public Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.IIndicatorViewModel Create(Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorConstructionParameters parameters)
        {
            // Each call invokes the delegate again; whether it returns a new view model depends on
            // that delegate.
            return _constructor.Invoke(parameters);
        }
    }
}
