/*
 * Tracks whether a device's current 16- or 32-bit parameter selection is among a given set of
 * states and reports changes as visibility changes. The constructor hooks the device's
 * selection-changed event and Dispose unhooks it.
 */
using System;
using System.Linq;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope
{
    public class ParametrizationMode16Or32BitVisibilityCondition : IVisibilityCondition, IDisposable
    {
        private readonly IDeviceSupport16Or32BitParameter _deviceSupport16Or32BitParameter;
        private readonly Parameter16Or32BitSelection[] _requiredStates;

        public ParametrizationMode16Or32BitVisibilityCondition(
            IDeviceSupport16Or32BitParameter deviceSupport16Or32BitParameter,
            params Parameter16Or32BitSelection[] requiredStates)
        {
            _deviceSupport16Or32BitParameter = deviceSupport16Or32BitParameter;
            _requiredStates = requiredStates;

            _deviceSupport16Or32BitParameter.Parameter16Or32BitSelectionChanged += Parameter16Or32BitSelectionChanged;
        }

        public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

        /// <summary>
        /// Passing no required states leaves an empty array, so the condition is then never
        /// fulfilled.
        /// </summary>
        public bool IsFulfilled =>
            _requiredStates.Contains(_deviceSupport16Or32BitParameter.Parameter16Or32BitSelection);

        public void Dispose()
        {
            _deviceSupport16Or32BitParameter.Parameter16Or32BitSelectionChanged -=
                Parameter16Or32BitSelectionChanged;
        }

        private void Parameter16Or32BitSelectionChanged(object sender, EventArgs e)
        {
            // Fires on every selection change with the recomputed result, even if that result did
            // not change.
            VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(IsFulfilled));
        }
    }
}
