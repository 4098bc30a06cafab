/*
 * Provides a document for reading and writing raw parameters on a Flex sensor and keeps a short
 * history of the results. UpdateCurrentItem stores the selected IFlexSensor, and Initialize then
 * picks an accessor for the sensor's protocol: ModBus, Slim or ConfigBus. Initialize builds a read
 * and a write ReadWriteParameterViewModel that share that accessor and one input validator. Their
 * ParameterChanged events are handled only while the document is active, and each event appends an
 * entry to History, which holds at most ten entries.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.ConfigBus;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.Flex.Devices.Slim;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.RawDataAccessors;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex
{
    public class FlexDeviceRawDataDocViewModel : DocViewModelBase, IDependOnItemAndModel
    {
        /// <summary>
        /// Cap on History. When History already holds 10 entries, AddToHistory removes index 0
        /// before adding, so an 11th entry pushes out the oldest.
        /// </summary>
        private const ushort MaxHistoryEntries = 10;

        private readonly IResourceManager _resourceManager;

        private ReadWriteParameterViewModel _readParameterViewModel;

        /// <summary>
        /// Set by UpdateCurrentItem just before Initialize runs, and Initialize switches on its
        /// concrete type.
        /// </summary>
        protected IFlexSensor _sensor;

        private ReadWriteParameterViewModel _writeParameterViewModel;

        /// <summary>
        /// Ordered oldest first: new entries go to the end and trimming removes index 0.
        /// </summary>
        public BindableCollection<FlexRawHistoryEntryViewModel> History { get; set; } = new();

        public FlexDeviceRawDataDocViewModel(IResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }
        
        public ReadWriteParameterViewModel ReadParameterViewModel
        {
            get => _readParameterViewModel;
            protected set => Set(ref _readParameterViewModel, value);
        }

        public ReadWriteParameterViewModel WriteParameterViewModel
        {
            get => _writeParameterViewModel;
            protected set => Set(ref _writeParameterViewModel, value);
        }

        /// <summary>
        /// A FlexComSensor model is refused before the IFlexSensor test, so this document is
        /// offered only for other IFlexSensor models on a FlexRawPage.
        /// </summary>
        public virtual bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is FlexComSensor)
            {
                return false;
            }

            return IsAssociatedWithItem(item) && itemModel is IFlexSensor;
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is FlexRawPage;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Any other model keeps the previous sensor and view models unchanged.
            if (item.ItemModel is not IFlexSensor sensor)
            {
                return;
            }

            _sensor = sensor;
            // Creates new read/write view models. While the document is active, the
            // ParameterChanged handlers are moved from the old view models to the new ones.
            if (IsActive)
            {
                if (ReadParameterViewModel != null)
                {
                    ReadParameterViewModel.ParameterChanged -= ReadParameterViewModel_OnParameterChanged;
                }

                if (WriteParameterViewModel != null)
                {
                    WriteParameterViewModel.ParameterChanged -= WriteParameterViewModel_OnParameterChanged;
                }
            }

            // The unsubscribe above must come first, because Initialize replaces both properties
            // and the old view models could then no longer be reached to detach the handlers.
            Initialize();

            if (IsActive)
            {
                ReadParameterViewModel.ParameterChanged += ReadParameterViewModel_OnParameterChanged;
                WriteParameterViewModel.ParameterChanged += WriteParameterViewModel_OnParameterChanged;
            }
        }

        /// <summary>
        /// Handlers are attached only while the document is active, so History records changes only
        /// then. The null checks cover activation before any sensor has been set.
        /// </summary>
        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            if (ReadParameterViewModel != null)
            {
                ReadParameterViewModel.ParameterChanged += ReadParameterViewModel_OnParameterChanged;
            }

            if (WriteParameterViewModel != null)
            {
                WriteParameterViewModel.ParameterChanged += WriteParameterViewModel_OnParameterChanged;
            }

            await base.OnActivateAsync(cancellationToken);
        }

        /// <summary>
        /// Mirrors OnActivateAsync, so an inactive document holds no handlers on either view model.
        /// </summary>
        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if (ReadParameterViewModel != null)
            {
                ReadParameterViewModel.ParameterChanged -= ReadParameterViewModel_OnParameterChanged;
            }

            if (WriteParameterViewModel != null)
            {
                WriteParameterViewModel.ParameterChanged -= WriteParameterViewModel_OnParameterChanged;
            }

            await base.OnDeactivateAsync(close, cancellationToken);
        }

        /// <summary>
        /// Maps each sensor type to an accessor and a label for the index field: ModBus gives
        /// "Register", Slim gives "Address" and ConfigBus gives "Index". The ConfigBus accessor
        /// also receives the sensor's Variables. Any other IFlexSensor type throws
        /// InvalidOperationException, and the exception leaves UpdateCurrentItem uncaught.
        /// </summary>
        protected virtual void Initialize()
        {
            IParameterAccessor accessor;
            string indexText;

            switch (_sensor)
            {
                case ModBusSensor modbusSensor:
                    accessor = new ModBusParameterAccessor(modbusSensor.ApplicationLayer);
                    indexText = "Register";
                    break;
                case SlimSensor slimSensor:
                    accessor = new SlimParameterAccessor(slimSensor.SlimProtocol);
                    indexText = "Address";
                    break;
                case ConfigBusSensor configBusSensor:
                    accessor = new ConfigBusParameterAccessor(configBusSensor.ApplicationLayer, _sensor.Variables);
                    indexText = "Index";
                    break;
                default:
                    throw new InvalidOperationException();
            }

            // One validator instance serves both the read and the write view model.
            var octetStringInputValidator = new OctetStringInputValidator(8);

            // Both view models wrap the same accessor and differ only in operation type and icon
            // resource.
            ReadParameterViewModel = new ReadWriteParameterViewModel(OperationType.Read,
                _resourceManager.GetResource<Geometry>("GUpload"), accessor, octetStringInputValidator, _resourceManager);
            ReadParameterViewModel.IndexText = indexText;

            WriteParameterViewModel = new ReadWriteParameterViewModel(OperationType.Write,
                _resourceManager.GetResource<Geometry>("GDownload"), accessor, octetStringInputValidator, _resourceManager);
            WriteParameterViewModel.IndexText = indexText;

            // The document title follows the current sensor's name.
            DisplayName = _sensor.Name;
        }

        /// <summary>
        /// Records the read view model's current index, data and status message, labelled with the
        /// Read operation's name.
        /// </summary>
        protected virtual void ReadParameterViewModel_OnParameterChanged(object sender, EventArgs e)
        {
            FlexRawHistoryEntryViewModel entry = new(ReadParameterViewModel.ParameterIndex,
                ReadParameterViewModel.Data,
                Utils.RawDocOperationType.Read.ToString(),
                ReadParameterViewModel.StatusMessage);

            AddToHistory(entry);
        }

        /// <summary>
        /// Write counterpart of the read handler, taking its values from WriteParameterViewModel.
        /// </summary>
        protected virtual void WriteParameterViewModel_OnParameterChanged(object sender, EventArgs e)
        {
            FlexRawHistoryEntryViewModel entry = new(WriteParameterViewModel.ParameterIndex,
                WriteParameterViewModel.Data,
                Utils.RawDocOperationType.Write.ToString(),
                WriteParameterViewModel.StatusMessage);

            AddToHistory(entry);
        }

        /// <summary>
        /// An explicit property notification is raised only when the oldest entry is trimmed. The
        /// Add call relies on the collection's own change notification.
        /// </summary>
        protected void AddToHistory(FlexRawHistoryEntryViewModel historyEntryViewModel)
        {
            if (History.Count >= MaxHistoryEntries)
            {
                History.RemoveAt(0);
                NotifyOfPropertyChange(nameof(History));
            }

            History.Add(historyEntryViewModel);
        }
    }
}
