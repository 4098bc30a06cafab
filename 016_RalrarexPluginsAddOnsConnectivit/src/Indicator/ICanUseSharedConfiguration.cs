using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    /// <summary>
    /// Allows indicators to utilize non-indicator-specific properties, <see cref="IIndicatorConfigurationViewModel"/>.
    /// For Example the "CyclicDataUpdate"-Property.
    /// </summary>
    /// <remarks>
    /// Examples in <see cref="Dashboard.Indicators.IoddParameter.IoddParameterIndicator"/>.
    /// </remarks>
    public interface ICanUseSharedConfiguration
    {
        /// <summary>
        /// The <see cref="IIndicatorConfigurationViewModel"/> type the indicator supports.
        /// </summary>
        Type SharedConfigurationType { get; }

        /// <summary>
        /// Gets a <see cref="IIndicatorConfigurationViewModel"/> passed to the <see cref="TypedIndicatorFactoryBase.Create(IndicatorConstructionParameters)"/> method.
        /// Use this configuration instance within the new indicator object.
        /// </summary>
        void UseSharedConfiguration(IIndicatorConfigurationViewModel configuration);
    }
}
