/*
 * Base for device groups whose components are built only after every parameter in a
 * subclass-chosen collection has left the Unknown state. InitializeDeviceGroupComponents detaches
 * any previous collection, lets the subclass fill _parameterCollection, and calls Initialize. If
 * every parameter has already been read, the components are built at once and InitStatus finishes.
 * Otherwise a busy indicator is shown and each parameter's state changes are watched. Once the
 * last one is read, the handlers are detached and, on the UI thread, the indicator is swapped for
 * the real components. Those components are activated again if the group was activated while
 * waiting.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    public abstract class ShowWhenAllReadGroupViewModelBase<T> : DeviceGroupBaseViewModel<T>
        where T : DeviceModelBase
    {
        /// <summary>
        /// Set only when activation happens while initialization is deferred, and cleared on
        /// deactivation, so a group deactivated before its parameters are read does not activate
        /// its components.
        /// </summary>
        private bool _activateComponentsAfterInitialize;
        private DeviceGroupBusyIndicatorViewModel _busyIndicatorViewModel;

        protected ParameterCollection _parameterCollection;

        protected ShowWhenAllReadGroupViewModelBase(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public InitializationStatus InitStatus { get; } = new InitializationStatus();

        /// <summary>
        /// Initialization counts as deferred for as long as a busy indicator exists.
        /// </summary>
        private bool IsDeferred => _busyIndicatorViewModel != null;

        public void Initialize()
        {
            // SetupRelevantParameterCollection must have assigned _parameterCollection, because
            // the deferred path reads its Parameters directly.
            if (AllParametersInitialized(_parameterCollection))
            {
                // In this path the components are built through the UI dispatcher, and only then
                // do they get the notification service and the status become Finished.
                Execute.OnUIThread(InitializeComponents);
                AssignNotificationServiceToComponents();
                InitStatus.SetFinished();
                return;
            }

            DeferInitialization();
        }

        protected override void DisposeDeviceGroupContainersAndComponents()
        {
            // Handlers are detached before the base disposes the components, so late state changes
            // do not reach a disposed group.
            CleanUpParameters();
            base.DisposeDeviceGroupContainersAndComponents();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The previous collection's handlers are removed before the subclass supplies a new
            // collection.
            CleanUpParameters();
            SetupRelevantParameterCollection();
            Initialize();
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            if (IsDeferred)
            {
                // Components built later by OnVariableStateChanged missed this activation, so the
                // request is remembered.
                _activateComponentsAfterInitialize = true;
            }

            return base.OnActivateAsync(cancellationToken);
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            _activateComponentsAfterInitialize = false;
            return base.OnDeactivateAsync(close, cancellationToken);
        }

        protected void CleanUpParameters()
        {
            if (_parameterCollection == null)
            {
                return;
            }

            _parameterCollection.Parameters.ForEach(
                x => x.VariableStateChanged -= OnVariableStateChanged);
            _parameterCollection = null;
        }

        protected abstract void InitializeComponents();

        protected abstract void SetupRelevantParameterCollection();

        private static bool AllParametersInitialized(ParameterCollection parameterCollection)
        {
            // A parameter counts as unread only while its state is Unknown; an empty collection
            // counts as fully read.
            return GetUninitializedParameters(parameterCollection).None();
        }

        private void DeferInitialization()
        {
            _busyIndicatorViewModel = new DeviceGroupBusyIndicatorViewModel();
            UpdateBusyIndicatorToolTip();
            AddComponent(_busyIndicatorViewModel);
            _parameterCollection.Parameters.ForEach(
                x =>
                {
                    x.VariableStateChanged += OnVariableStateChanged;
                });

            // A parameter may have finished reading before the handlers were attached.
            if (AllParametersInitialized(_parameterCollection))
            {
                // The handler ignores both sender and arguments, so passing null here is enough to
                // finish initialization.
                OnVariableStateChanged(this, null);
            }
        }

        private void OnVariableStateChanged(object sender, Common.Devices.Variables.IVariableState e)
        {
            UpdateBusyIndicatorToolTip();

            // Every state change refreshes the tooltip, but the method returns here until no
            // parameter is Unknown.
            if (!AllParametersInitialized(_parameterCollection))
            {
                return;
            }

            // Handlers are removed before the UI work is queued, so further state changes do not
            // start a second initialization.
            _parameterCollection.Parameters.ForEach(
                x => x.VariableStateChanged -= OnVariableStateChanged);
            var initializationTask = Execute.OnUIThreadAsync(async () =>
            {
                // If the indicator is already gone, the components are not built again.
                if (_busyIndicatorViewModel == null)
                {
                    return;
                }

                DeviceGroupComponents.Remove(_busyIndicatorViewModel);
                _busyIndicatorViewModel?.Dispose();
                _busyIndicatorViewModel = null;
                InitializeComponents();
                AssignNotificationServiceToComponents();

                // We have to activate these components again
                if (_activateComponentsAfterInitialize)
                {
                    await ActivateComponents(CancellationToken.None).ConfigureAwait(true);
                }
            });

            // InitStatus becomes InProgress, and it turns Finished when the UI task completes
            // without fault.
            InitStatus.SetInProgress(initializationTask);
        }

        private void UpdateBusyIndicatorToolTip()
        {
            // The tooltip lists the parameters that are still unread; this is a no-op when there
            // is no indicator.
            _busyIndicatorViewModel?.Do(x => x.SetToolTipFromUninitializedParameters(GetUninitializedParameters(_parameterCollection)));
        }

        private static IDeviceParameter[] GetUninitializedParameters(ParameterCollection parameterCollection)
        {
            // A null collection yields null rather than an empty array.
            if (parameterCollection == null)
            {
                return null;
            }

            return parameterCollection.Parameters
                .Where(x => x.VariableState is Common.Devices.Variables.VariableState.Unknown or Common.Devices.Variables.VariableState.Unknown)
                .ToArray();
        }
    }
}
