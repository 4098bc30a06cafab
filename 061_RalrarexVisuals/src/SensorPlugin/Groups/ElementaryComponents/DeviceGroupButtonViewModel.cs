using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Buttons to send <see cref="IDeviceCommand"/>s.
    /// </summary>
    public class DeviceGroupButtonViewModel : DeviceGroupComponentBase
    {
        #region Variables

        /// <summary>
        /// Runs after the press has finished and the button is enabled again; null means nothing
        /// runs.
        /// </summary>
        private readonly Action? _taskFinishedCallback;
        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupButtonViewModel"/> class.
        /// </summary>
        /// <param name="deviceCommand">The device command.</param>
        public DeviceGroupButtonViewModel(IDeviceCommand deviceCommand) : base(null)
        {
            Text = deviceCommand.Title;
            // The button sends the command itself, and no finished callback is set.
            ButtonPressedTask = deviceCommand.SendCommandAsync;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupButtonViewModel"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="deviceCommand">The device command.</param>
        public DeviceGroupButtonViewModel(string text, IDeviceCommand deviceCommand) : base(null)
        {
            Text = text;
            ButtonPressedTask = deviceCommand.SendCommandAsync;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupButtonViewModel"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="buttonPressedTask">The button pressed task.</param>
        /// <param name="taskFinishedCallback">The task finished callback.</param>
        /// <exception cref="System.ArgumentNullException">buttonPressedTask</exception>
        public DeviceGroupButtonViewModel(string text, Func<Task> buttonPressedTask, Action? taskFinishedCallback = null)
            : base(null)
        {
            _taskFinishedCallback = taskFinishedCallback;
            Text = text;
            // Only this constructor rejects a null task; the command constructors take the
            // delegate from the command.
            ButtonPressedTask = buttonPressedTask ?? throw new ArgumentNullException(nameof(buttonPressedTask));
        }

        /// <summary>
        /// Gets the text which is displayed on the button.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Gets the task that is invoked when the button is pressed.
        /// </summary>
        public Func<Task>? ButtonPressedTask { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="DeviceGroupButtonViewModel"/> is visible, taking into account whether device access is restricted.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        public override bool IsVisible => base.IsVisible && !_isDeviceAccessRestricted;
        #endregion

        #region IHaveDeviceAccessRestriction

        /// <inheritdoc cref="Interfaces.IHaveDeviceAccessRestriction.RestrictDeviceAccess(bool)" />
        public override void RestrictDeviceAccess(bool isRestricted)
        {
            // The base only notifies IsReadOnly, but visibility here also depends on the
            // restriction, so IsVisible is raised too.
            base.RestrictDeviceAccess(isRestricted);
            NotifyOfPropertyChange(nameof(IsVisible));
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Occurs when the button is pressed.
        /// </summary>
        public async Task ButtonPressed()
        {
            // With no task the button stays enabled and the callback is not invoked.
            if (ButtonPressedTask == null)
                return;

            // Disables the button for the whole command, so a second click cannot start the
            // command again while it runs.
            IsReadOnly = true;
            // If the task throws, the button is still enabled again and the callback still runs.
            try
            {
                await ButtonPressedTask();
                await Task.Delay(500); //For the moment, this is necessary to wait a short while before allowing the button to be clicked again. Needs to be adjusted when a proper "IsReadOnly"-solution is found.
            }
            finally
            {
                // Re-enables the button only after the command and a further 500 ms, so clicks come at
                // least half a second apart.
                IsReadOnly = false;
                _taskFinishedCallback?.Invoke();
            }
        }
        #endregion

        #region DeviceGroupComponentBase

        /// <inheritdoc cref="DeviceGroupComponentBase.SetVisibilityRegardingVisibilityConditions" />
        protected override void SetVisibilityRegardingVisibilityConditions()
        {
            // Visibility conditions are not re-evaluated while a press is in progress, so the
            // button does not vanish mid-command.
            if (!IsReadOnly)
                base.SetVisibilityRegardingVisibilityConditions();
        }
        #endregion
    }
}
