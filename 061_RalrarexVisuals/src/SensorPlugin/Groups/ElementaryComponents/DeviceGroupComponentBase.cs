using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using static MoreLinq.Extensions.ForEachExtension;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Abstract base base class that handles shared features between its derived classes:
    /// Such features include:
    /// 
    /// 1. Changes visibility according to multiple assigned <see cref="IVisibilityCondition"/>s.
    /// 2. Becomes read only if access to the relevant device is restricted.
    /// </summary>
    public abstract class DeviceGroupComponentBase
        : Screen, Interfaces.IHaveDeviceAccessRestriction, IDisposable, INeedNotificationService,
          IHaveDynamicVisibility, IHaveVisibility
    {
        #region Variables

        /// <summary>
        /// Combined state of all assigned parameters, recalculated by UpdateVariableState.
        /// </summary>
        private VariableState _variableState;
        private string? _descriptionText;
        /// <summary>
        /// Set by derived classes while user input is processed; suppresses VariableState updates
        /// from parameter events.
        /// </summary>
        protected bool _handlingInput;
        protected bool _isDeviceAccessRestricted;
        private bool _isReadOnly;
        private INotificationService? _notificationService;
        protected IDeviceModel? DeviceModel;
        /// <summary>
        /// Parameters whose events this instance is subscribed to; Dispose unsubscribes from each
        /// of them.
        /// </summary>
        private readonly List<IDeviceParameter> _assignedParameters = new List<IDeviceParameter>();
        /// <summary>
        /// At most one notification handler per parameter, created only once a notification service
        /// is set.
        /// </summary>
        private readonly Dictionary<IDeviceParameter, ParameterNotificationHandler> _notificationHandlers
            = new Dictionary<IDeviceParameter, ParameterNotificationHandler>();
        private readonly List<IVisibilityCondition> _visibilityConditions = new List<IVisibilityCondition>();
        private bool _isVisible = true;
        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupComponentBase"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected DeviceGroupComponentBase(IDeviceParameter? parameter)
        {
            // Subscribes and evaluates the variable state before Parameter is set; a null
            // parameter adds nothing.
            AssignParameter(parameter);
            Parameter = parameter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupComponentBase"/> class without a parameter.
        /// </summary>
        protected DeviceGroupComponentBase()
        {
        }
        #endregion

        #region Properties

        #region INeedNotificationService implementation

        /// <inheritdoc cref="INeedNotificationService.SetNotificationService(INotificationService)" />
        public void SetNotificationService(INotificationService notificationService)
        {
            _notificationService = notificationService;
            // Creates handlers for parameters assigned before the service was available.
            AddNotificationHandlers();
        }
        #endregion

        #region IDeviceParameter implementation
        /// <summary>
        /// Gets the description text.
        /// </summary>
        public string? DescriptionText
        {
            get => _descriptionText;
            set => Set(ref _descriptionText, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceGroupComponentBase"/> is read only.
        /// </summary>
        /// <value>
        /// <c>true</c> if read only; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsReadOnly
        {
            // Access restriction makes the component read-only regardless of the stored flag, and
            // setting false cannot override it.
            get => _isReadOnly || _isDeviceAccessRestricted;
            set => Set(ref _isReadOnly, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceGroupComponentBase"/> is visible,
        /// taking into account the <see cref="IVisibilityCondition"/>s as well as the state of the assigned
        /// <see cref="IDeviceParameter"/>.
        /// </summary>
        public virtual bool IsVisible
        {
            get => _isVisible;
            set
            {
                // Setting true does not force visibility; the conditions are re-checked and may
                // switch it back off.
                _isVisible = value;

                if (_isVisible)
                {
                    SetVisibilityRegardingVisibilityConditions();
                    return;
                }

                // Setting false bypasses the conditions and hides the component until it is set
                // true again.
                NotifyOfPropertyChange(nameof(IsVisible));
            }
        }

        /// <summary>
        /// Gets or sets the assigned parameter.
        /// </summary>
        public IDeviceParameter? Parameter { get; protected set; }

        /// <summary>
        /// Gets the variable state.
        /// </summary>
        public VariableState VariableState
        {
            get => _variableState;
            private set => Set(ref _variableState, value);
        }
        #endregion
        #endregion

        #region IHaveDeviceAccessRestriction

        /// <inheritdoc cref="Interfaces.IHaveDeviceAccessRestriction.RestrictDeviceAccess(bool)" />
        public virtual void RestrictDeviceAccess(bool isRestricted)
        {
            // Only the flag changes here; derived classes that hold inner controls must pass the
            // new state on.
            _isDeviceAccessRestricted = isRestricted;
            NotifyOfPropertyChange(nameof(IsReadOnly));
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// If overridden in a child class, must be called to save all data and/or properly 
        /// dispose of all resources. Following this call the object will be ready for disposal.
        /// </summary>
        public virtual void Dispose()
        {
            // Unsubscribes before clearing, so no parameter keeps a reference to this instance
            // afterwards.
            _assignedParameters.ForEach(parameter =>
            {
                parameter.ValueChanged -= Parameter_ValueChanged;
                parameter.VariableStateChanged -= Parameter_VariableStateChanged;
            });
            _assignedParameters.Clear();
            // Disposes each notification handler so it releases its own parameter subscriptions.
            _notificationHandlers.Values.ForEach(x => x.Dispose());
            _notificationHandlers.Clear();
            _visibilityConditions.ForEach(visCon => visCon.VisibilityChanged -= VisibilityCondition_VisibilityChanged);
            _visibilityConditions.Clear();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reads a variable again when its state if <see cref="VariableState.Error" />.
        /// </summary>
        public void ReReadVariableInErrorState()
        {
            // Does nothing unless the last combined state was an error.
            if (VariableState != VariableState.Error)
                return;

            // Parameter must be non-null here, which holds when the error state came from an
            // assigned parameter.
            Parameter!.ForceUpdate();

            // Uses the description without surrounding colons as the name, e.g. "Speed:" becomes
            // "Speed", else the parameter title.
            string variableName = DescriptionText?.Trim(':') ?? Parameter.Title;

            // Checks the state again after the forced update; this tells success from failure only
            // if VariableState has been updated by then.
            if (VariableState != VariableState.Error)
            {
                // A notification service must have been set before this is called.
                _notificationService!.NotifySuccess(
                    "Variable read", $"Successfully read variable {variableName}",
                    new DisplayOptions(DisplayDuration.For30Seconds), action: null);
            }
            else
            {
                _notificationService!.NotifyError(
                    "Variable read", $"There was an error trying to read {variableName}",
                    new DisplayOptions(DisplayDuration.For30Seconds), action: null);
            }
        }

        /// <summary>
        /// Adds a <see cref="IVisibilityCondition"/>.
        /// </summary>
        /// <remarks>
        /// This control is only visible if all <see cref="IVisibilityCondition"/>s are fulfilled.
        /// </remarks>
        /// <param name="condition">The condition.</param>
        public void AddVisibilityCondition(IVisibilityCondition condition)
        {
            // A null condition is ignored and does not change visibility.
            if (condition == null)
                return;

            _visibilityConditions.Add(condition);
            // Re-evaluates visibility with the new condition included, which may hide the
            // component at once.
            IsVisible = true;
            condition.VisibilityChanged += VisibilityCondition_VisibilityChanged;
        }

        /// <summary>
        /// Updates parameter values that are represented as an object that can be re-acquired.
        /// Should be called when the parameter value is changed by the internal logic of
        /// the device (or device communication) and not by the user.
        /// </summary>
        public virtual void UpdateDisplayedValues() { }

        /// <summary>
        /// Assigns a parameter to the instance of this class.
        /// </summary>
        /// <param name="parameter">The <see cref="IDeviceParameter"/></param>
        protected void AssignParameter(IDeviceParameter? parameter)
        {
            // A null parameter is ignored, so components without a parameter keep an empty list.
            if (parameter == null)
                return;

            _assignedParameters.Add(parameter);
            parameter.ValueChanged += Parameter_ValueChanged;
            parameter.VariableStateChanged += Parameter_VariableStateChanged;
            // Creates a notification handler for the new parameter only if the service is already
            // set.
            AddNotificationHandlers();
            UpdateVariableState();
        }

        /// <summary>
        /// Called by the <see cref="IVisibilityCondition.VisibilityChanged"/>
        /// event of its <see cref="IVisibilityCondition"/>s. Re-evaluates all
        /// <see cref="IVisibilityCondition"/>s to
        /// re-evaluate the visibility of this control.
        /// </summary>
        protected virtual void SetVisibilityRegardingVisibilityConditions()
        {
            // With no conditions the component is visible.
            _isVisible = true;

            foreach (IVisibilityCondition visibilityCondition in _visibilityConditions)
            {
                // Stops at the first unfulfilled condition, so visibility is true only if all
                // conditions are fulfilled.
                _isVisible = visibilityCondition.IsFulfilled;

                if (!_isVisible)
                    break;
            }

            NotifyOfPropertyChange(nameof(IsVisible));
        }

        /// <summary>
        /// A call made while already read-only does nothing, so it never clears a read-only state
        /// that others set.
        /// </summary>
        protected async Task SetReadOnlyFor500Ms()
        {
            if (IsReadOnly)
                return;

            IsReadOnly = true;
            await Task.Delay(500);
            // Clears only the stored flag; an access restriction keeps the component read-only.
            IsReadOnly = false;
        }

        /// <summary>
        /// Evaluates the combined variable state considering all assigned parameters.
        /// </summary>
        protected void UpdateVariableState()
        {
            // Uses all assigned parameters, so one parameter in error can determine the shown
            // state.
            VariableState = VariableStateEvaluation.Default(_assignedParameters);
        }
        #endregion

        #region Event Handlers

        private void Parameter_VariableStateChanged(object? sender, IVariableState e)
        {
            if(!_handlingInput)
                UpdateVariableState();
        }

        private void AddNotificationHandlers()
        {
            if (_notificationService == null)
                return;

            foreach (IDeviceParameter parameter in _assignedParameters)
            {
                // Skips parameters that already have a handler, so repeated calls do not add
                // duplicates.
                if (_notificationHandlers.ContainsKey(parameter))
                    continue;

                _notificationHandlers.Add(parameter, new ParameterNotificationHandler(parameter, _notificationService));
            }
        }

        private void VisibilityCondition_VisibilityChanged(object? sender, VisibilityChangedEventArgs e)
            => IsVisible = true;

        #region Parameter events

        /// <summary>
        /// Any change of any assigned parameter refreshes the displayed values through the virtual
        /// hook.
        /// </summary>
        private void Parameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e) => UpdateDisplayedValues();
        #endregion
        #endregion
    }
}
