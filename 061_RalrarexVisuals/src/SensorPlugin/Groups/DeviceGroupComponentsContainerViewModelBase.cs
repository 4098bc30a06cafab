/*
 * Holds a device group's child screens and forwards container calls to them: activation,
 * deactivation, connecting and disconnecting device model events, access restriction and disposal
 * each loop over DeviceGroupComponents and reach only the children that implement the matching
 * interface. Visibility comes from an optional visibility condition, tracked through its
 * VisibilityChanged event. A container holding only buttons is also hidden while device access is
 * restricted. Children enter through AddComponent, which derived classes may override.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    /// <summary>
    ///     Represents the base class for a container which holds references to all involved screens for the given component.
    ///     It also has to implement the IScreen interface due to its underlying Caliburn usage.
    /// </summary>
    public abstract class DeviceGroupComponentsContainerViewModelBase : Screen, IDeviceGroupComponentsContainerViewModel
    {
        /// <summary>
        /// Last value passed to RestrictDeviceAccess, kept so the button-only visibility rule can
        /// be recomputed when the condition changes later.
        /// </summary>
        private bool _isDeviceAccessRestricted;
        private bool _isVisible = true;
        private IVisibilityCondition _visibilityCondition;

        /// <summary>
        ///     Gets the device group components.
        /// </summary>
        public ObservableCollection<IScreen> DeviceGroupComponents { get; } = new ObservableCollection<IScreen>();

        public bool IsVisible
        {
            get => _isVisible;
            set => Set(ref _isVisible, value);
        }

        public IVisibilityCondition VisibilityCondition
        {
            get => _visibilityCondition;
            set
            {
                // A null value is ignored, so once a condition is set it cannot be cleared.
                // Assigning the same instance again neither resubscribes nor re-reads IsFulfilled.
                if (_visibilityCondition == value || value == null)
                {
                    return;
                }

                // The previous condition is unhooked first, so only the current condition can
                // change IsVisible afterwards.
                if (_visibilityCondition != null)
                {
                    _visibilityCondition.VisibilityChanged -= VisibilityCondition_VisibilityChanged;
                }

                _visibilityCondition = value;
                // Visibility is taken straight from the new condition here; the access-restriction
                // rule is not applied until the next restriction call or condition change.
                IsVisible = _visibilityCondition.IsFulfilled;

                _visibilityCondition.VisibilityChanged += VisibilityCondition_VisibilityChanged;
            }
        }

        public void ConnectDeviceModelEvents()
        {
            foreach (var component in DeviceGroupComponents.OfType<IDeviceModelEventConnectable>())
            {
                component.ConnectDeviceModelEvents();
            }
        }

        public void DisconnectDeviceModelEvents()
        {
            foreach (var component in DeviceGroupComponents.OfType<IDeviceModelEventConnectable>())
            {
                component.DisconnectDeviceModelEvents();
            }
        }
        
        /// <summary>
        /// Events are disconnected and the condition unhooked before the children are disposed;
        /// only children implementing IDisposable are disposed, and the collection itself is left
        /// as it is.
        /// </summary>
        public virtual void Dispose()
        {
            DisconnectDeviceModelEvents();

            if (_visibilityCondition != null)
            {
                _visibilityCondition.VisibilityChanged -= VisibilityCondition_VisibilityChanged;
            }

            foreach (var component in DeviceGroupComponents.OfType<IDisposable>())
            {
                component.Dispose();
            }
        }

        public void RestrictDeviceAccess(bool isRestricted)
        {
            // Children get the restriction first, then the container stores it and recomputes its
            // own visibility.
            foreach (var component in DeviceGroupComponents.OfType<IHaveDeviceAccessRestriction>())
            {
                component.RestrictDeviceAccess(isRestricted);
            }

            _isDeviceAccessRestricted = isRestricted;

            UpdateVisibilityRegardingReadOnlyOption();
        }

        /// <summary>
        /// Virtual so derived classes can redirect it; DeviceGroupGridViewModel throws here and
        /// registers its components through AddRow instead.
        /// </summary>
        public virtual T AddComponent<T>(T component) where T : IScreen
        {
            DeviceGroupComponents.Add(component);
            return component;
        }

        protected override void OnActivate()
        {
            // The container is activated before its children; OnDeactivate below follows the same
            // order and passes the close flag on to each child.
            base.OnActivate();

            foreach (var component in DeviceGroupComponents)
            {
                component.Activate();
            }
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            foreach (var component in DeviceGroupComponents)
            {
                component.Deactivate(close);
            }
        }

        private void VisibilityCondition_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            // The condition sets visibility first, then the button-only rule may override it.
            IsVisible = _visibilityCondition.IsFulfilled;
            UpdateVisibilityRegardingReadOnlyOption();
        }

        private void UpdateVisibilityRegardingReadOnlyOption()
        {
            // All is also true for an empty collection, so an empty container follows this rule.
            // Example: restricted with a fulfilled condition gives hidden; unrestricted with a
            // fulfilled condition gives visible; unrestricted with no condition gives visible.
            if (DeviceGroupComponents.All(component => component is DeviceGroupButtonViewModel))
            {
                if (_visibilityCondition == null)
                {
                    IsVisible = !_isDeviceAccessRestricted;
                }
                else
                {
                    IsVisible = !_isDeviceAccessRestricted && _visibilityCondition.IsFulfilled;
                }
            }
        }
    }
}
