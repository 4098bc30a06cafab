using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    /// <summary>
    ///     Represents the base class for a component of the device group which is shown in the main view (i.e. buttons and text
    ///     blocks). This client must *not* create new component views to enhance the device group functionality.
    /// </summary>
    public abstract class DeviceGroupComponentBase : Screen, IHaveDeviceAccessRestriction, IDisposable
    {
        private bool _isVisible = true;
        private string _descriptionText;
        private bool _isDeviceAccessRestricted;
        private bool _isReadOnly;

        protected IDeviceModel DeviceModel;

        private readonly List<IDeviceParameter> _assignedParameters = new List<IDeviceParameter>();
        private readonly List<IVisibilityCondition> _visibilityConditions = new List<IVisibilityCondition>();

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceGroupComponentBase" /> class.
        /// </summary>
        /// <param name="parameter">The parameter which is related to the <see cref="DeviceGroupComponentBase" />.</param>
        protected DeviceGroupComponentBase(IDeviceParameter parameter)
        {
            AssignParameter(parameter);
        }


        protected DeviceGroupComponentBase()
        {
        }

        /// <summary>
        ///     Gets or sets the description text which will be shown close to the UI elements.
        /// </summary>
        public string DescriptionText
        {
            get => _descriptionText;
            set => Set(ref _descriptionText, value);
        }

        /// <summary>
        ///     Determines whether this component is enabled (readonly: not enabled). Access to this component is prohibited if
        ///     when the ReadOnly option in this group is set.
        /// </summary>
        public virtual bool IsReadOnly
        {
            // Device access restriction overrides the local flag: the component stays read-only
            // while restricted, whatever IsReadOnly was last set to.
            get => _isReadOnly || _isDeviceAccessRestricted;

            // Setting false does not lift a device access restriction, because the getter still
            // ORs in the restriction.
            set => Set(ref _isReadOnly, value);
        }

        public virtual bool IsVisible
        {
            get => _isVisible;

            // Setting true does not force visibility: the visibility conditions are re-evaluated
            // and may hide the component again. Setting false always hides it.
            set
            {
                _isVisible = value;

                if (_isVisible)
                {
                    SetVisibilityRegardingVisibilityConditions();
                }
                else
                {
                    NotifyOfPropertyChange(nameof(IsVisible));
                }
            }
        }

        /// <summary>
        /// Detaches every parameter and condition handler so the component no longer receives their
        /// events after disposal.
        /// </summary>
        public virtual void Dispose()
        {
            _assignedParameters.ForEach(parameter => parameter.ValueChanged -= Parameter_ValueChanged);
            _assignedParameters.Clear();
            _visibilityConditions.ForEach(visCon => visCon.VisibilityChanged -= VisibilityCondition_VisibilityChanged);
            _visibilityConditions.Clear();
        }

        public virtual void RestrictDeviceAccess(bool isRestricted)
        {
            _isDeviceAccessRestricted = isRestricted;
            NotifyOfPropertyChange(nameof(IsReadOnly));
        }

        public void AddVisibilityCondition(IVisibilityCondition condition)
        {
            if (condition == null)
            {
                return;
            }

            _visibilityConditions.Add(condition);

            // Evaluated before subscribing, so a condition that is already unfulfilled hides the
            // component at once.
            SetVisibilityRegardingVisibilityConditions();
            condition.VisibilityChanged += VisibilityCondition_VisibilityChanged;
        }

        public virtual void UpdateDisplayedValues()
        {
            
        }

        /// <summary>
        ///     Subscribes to the value changes of the given parameter.
        /// </summary>
        protected void AssignParameter(IDeviceParameter parameter)
        {
            if (parameter == null)
            {
                return;
            }

            _assignedParameters.Add(parameter);
            parameter.ValueChanged += Parameter_ValueChanged;
        }

        /// <summary>
        /// Visible only if every condition is fulfilled. The loop stops at the first unfulfilled
        /// one, and with no conditions the component is visible.
        /// </summary>
        protected virtual void SetVisibilityRegardingVisibilityConditions()
        {
            _isVisible = true;

            foreach (var visibilityCondition in _visibilityConditions)
            {
                _isVisible = visibilityCondition.IsFulfilled;

                if (!_isVisible)
                {
                    break;
                }
            }

            NotifyOfPropertyChange(nameof(IsVisible));
        }

        /// <summary>
        ///     Sets the readonly-flag to true for 500ms and to false afterwards. If already set to true, nothing happens.
        /// </summary>
        protected async Task SetReadOnlyFor500Ms() 
        {
            // IsReadOnly includes the access restriction, so a restricted component is never
            // toggled and stays locked.
            if (IsReadOnly)
            {
                return;
            }

            IsReadOnly = true;

            await Task.Delay(500);

            // Clears only the local flag; a restriction applied during the delay keeps the
            // component read-only.
            IsReadOnly = false;
        }

        private void VisibilityCondition_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            SetVisibilityRegardingVisibilityConditions();
        }

        private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Any value change of any assigned parameter refreshes the displayed values; derived
            // classes override UpdateDisplayedValues.
            UpdateDisplayedValues();
        }
    }
}
