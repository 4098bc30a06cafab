/*
 * Shows a device group's components only once every parameter in a subclass-chosen collection has
 * left the Unknown variable state. On setup, old subscriptions are cleared and the subclass fills
 * _calibrationParameterCollection. Components are then either built at once, or a busy indicator
 * is shown while each parameter's state changes are watched. The first change that finds all
 * parameters known unsubscribes and, on the UI thread, swaps the busy indicator for the real
 * components. A lock and a queued flag make that swap happen once per deferral, even when changes
 * arrive concurrently.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.LeftPane
{
     /// <summary>
    ///     Base class for groups that show their components once all relevant parameters have been read
    /// </summary>
    /// <inheritdoc />
    /// <seealso cref="DeviceGroupBaseViewModel{TDeviceModel}" />
    public abstract class ShowWhenAllReadGroupViewModelBase : DeviceGroupBaseViewModel<PP20xDeviceModelBase>
    {
        private DeviceGroupBusyIndicatorViewModel _busyIndicatorViewModel;

        private readonly object _deferredBuildLock = new object();

        /// <summary>
        /// Guarded by _deferredBuildLock; becomes true once the build is scheduled, so later or
        /// racing state-change events skip it.
        /// </summary>
        private bool _deferredBuildQueued;

        protected Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection.ParameterCollection _calibrationParameterCollection;

        /// <inheritdoc />
        protected ShowWhenAllReadGroupViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        protected abstract void InitializeComponents();

        public void Initialize()
        {
            // SetupRelevantParameterCollection must have assigned the collection by now, since
            // AllParametersInitialized dereferences it without a null check.
            if (!AllParametersInitialized(_calibrationParameterCollection))
            {
                DeferInitialization();
            }
            else
            {
                InitializeComponents();
            }
        }

        public override void Dispose()
        {
	        _calibrationParameterCollection?.Parameters.ForEach(x => x.VariableStateChanged -= CalibrationParameterOnVariableStateChanged);
            base.Dispose();
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // Handlers are detached before the subclass replaces the collection, otherwise the old
            // parameters would keep triggering builds.
            CleanUpParameters();
            SetupRelevantParameterCollection();
            Initialize();
        }

        private void CleanUpParameters()
        {
            if (_calibrationParameterCollection is null)
            {
                return;
            }

            _calibrationParameterCollection.Parameters.ForEach(x => x.VariableStateChanged -= CalibrationParameterOnVariableStateChanged);
            _calibrationParameterCollection = null;
        }

        protected abstract void SetupRelevantParameterCollection();

        private void DeferInitialization()
        {
            _busyIndicatorViewModel = new DeviceGroupBusyIndicatorViewModel();
            AddComponent(_busyIndicatorViewModel);
            lock (_deferredBuildLock)
            {
                // Reset so this deferral can build even if an earlier deferral already set the
                // flag.
                _deferredBuildQueued = false;
            }

            _calibrationParameterCollection.Parameters.ForEach(x => x.VariableStateChanged += CalibrationParameterOnVariableStateChanged);

            // A parameter may have finished reading before the handlers were attached.
            CalibrationParameterOnVariableStateChanged(this, null);
        }

        void CalibrationParameterOnVariableStateChanged(object sender, IVariableState e)
        {
            bool buildNow;
            lock (_deferredBuildLock)
            {
                // With three parameters and two known, buildNow is false; when the third becomes
                // known, the first caller into the lock gets true and sets the flag, and a racing
                // second caller gets false.
                buildNow = !_deferredBuildQueued && AllParametersInitialized(_calibrationParameterCollection);
                _deferredBuildQueued |= buildNow;
            }

            if (buildNow)
            {
                _calibrationParameterCollection.Parameters.ForEach(x => x.VariableStateChanged -= CalibrationParameterOnVariableStateChanged);

                // The swap is queued to the UI thread because state changes may be raised on other
                // threads.
                Execute.BeginOnUIThread(
                    () =>
                    {
                        DeviceGroupComponents.Remove(_busyIndicatorViewModel);
                        _busyIndicatorViewModel.Dispose();
                        InitializeComponents();
                    });
            }
        }

        private bool AllParametersInitialized(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection.ParameterCollection deviceModelCalibrationParameters)
        {
            // None returns true for an empty collection, so a group with no parameters builds
            // immediately.
            return deviceModelCalibrationParameters.Parameters.None(x => x.VariableState == VariableState.Unknown);
        }
    }
}
