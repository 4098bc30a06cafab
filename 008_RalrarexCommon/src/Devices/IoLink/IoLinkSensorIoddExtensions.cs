/*
 * Wraps a loaded IODD for one sensor. At construction it turns each data item that is not process
 * data into a sensor variable when the factory yields one, flattening composite members into the
 * same list, and then starts a process-data selection handler. Callers use it to list variables
 * and signals, pick out menu variables, find device variants and run system commands through the
 * V_SystemCommand variable. Writes use the accessor and change observer it is given, and the
 * observer's suppression flag is set around an IdentMode command. Dispose releases the disposable
 * signals and the selection handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Import.IoLink.UserInterface;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Common.Devices.IoLink
{
    public sealed class IoLinkSensorIoddExtensions : ModelPropertyChangedBase, IIoLinkSensorIoddExtensions, IDisposable
    {
        private readonly IDataItemAccessor _portDataItemAccessor;
        private readonly ProcessDataSelectionHandler _processDataSelectionHandler;
        private readonly ISensorVariableFactory _sensorVariableFactory;
        private readonly List<ISignal> _signals;
        private readonly INotifyingVariableChangeObserver _variableChangeObserver;

        private readonly List<ISensorVariable> _variables = new();

        /// <summary>
        /// Both the IODD and the identity are required. The selection handler is created only after
        /// BuildVariables has filled the list, and it receives this instance.
        /// </summary>
        public IoLinkSensorIoddExtensions(Iodd iodd, IIdentity sensorIdentity, IDataItemAccessor dataItemAccessor, IEnumerable<ISignal> signals, ISensorVariableFactory sensorVariableFactory, INotifyingVariableChangeObserver variableChangeObserver)
        {
            Iodd = iodd ?? throw new ArgumentNullException(nameof(iodd));

            if (sensorIdentity == null)
            {
                throw new ArgumentNullException(nameof(sensorIdentity));
            }

            Id = sensorIdentity.UniqueId;
            Name = sensorIdentity.Name;
            _portDataItemAccessor = dataItemAccessor;
            _sensorVariableFactory = sensorVariableFactory;
            _variableChangeObserver = variableChangeObserver;
            // Copied once into a list; GetSignals returns this list itself.
            _signals = signals.ToList();

            BuildVariables();
            _processDataSelectionHandler = new ProcessDataSelectionHandler(this);
        }

        public event EventHandler ActiveSignalsChanged;
        public Iodd Iodd { get; }
        public IEnumerable<ISensorVariable> Variables => _variables;
        public string Id { get; }

        public string Name { get; }

        /// <summary>
        /// Only signals implementing IDisposable are disposed; variables are left alone.
        /// </summary>
        public void Dispose()
        {
            _signals.OfType<IDisposable>().Apply(disposable => disposable.Dispose());
            _processDataSelectionHandler?.Dispose();
        }

        public IEnumerable<ISignal> GetSignals()
        {
            return _signals;
        }

        /// <summary>
        /// Returns the first variant whose product id equals the given one by ordinary string
        /// equality, or null if none does.
        /// </summary>
        public DeviceVariantT GetDeviceVariant(string productId)
        {
            foreach (DeviceVariantT deviceVariantT in Iodd.IoDevice.ProfileBody.DeviceIdentity.DeviceVariantCollection.DeviceVariant.SaveIterate())
            {
                if (deviceVariantT.productId == productId)
                {
                    return deviceVariantT;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the ids of every data item in the chosen menus into a set. It then keeps the
        /// variables from the second collection of ExtractCompositeAndPlainVariables whose item id
        /// is in that set. A null menuSet means all menu sets.
        /// </summary>
        public IEnumerable<ISensorVariable> GetMenuVariables(MenuSet? menuSet = null)
        {
            var ioddMenuDataItems = GetMenus(menuSet)
                .SelectMany(m => m.GetAllDataItems())
                .Select(i => i.Id)
                .ToHashSet();

            return this.Variables
                .ExtractCompositeAndPlainVariables().Item2
                .Where(v => ioddMenuDataItems.Contains(v.Item.Id));
        }

        public IEnumerable<UserMenu> GetMenus(MenuSet? menuSet = null)
        {
            // Null selects the menus of every menu set in turn; otherwise only the named set's
            // menus are returned.
            if (menuSet == null)
            {
                return Iodd.MenuSets.Enumerate().SelectMany(x => x.Menus);
            }

            return Iodd.MenuSets.Get(menuSet.Value).Menus;
        }

        /// <summary>
        /// A command counts as supported when V_SystemCommand exists and one of its value items
        /// equals the command's numeric value. Without that variable the answer is false.
        /// </summary>
        public bool IsSystemCommandSupported(SystemCommand systemCommand)
        {
            var variableV_SystemCommand = GetSystemCommandVariable();

            var systemCommandItem = variableV_SystemCommand?.Item;
            return systemCommandItem != null && systemCommandItem.ValueItems.FirstOrDefault(v => v.Value.Equals((ulong)systemCommand)) != null;
        }

        /// <summary>
        /// Throws InvalidOperationException for unsupported commands. Otherwise it sets the value,
        /// writes it, and returns the variable's state after the write.
        /// </summary>
        public IVariableState ExecuteSystemCommand(SystemCommand systemCommand)
        {
            if (IsSystemCommandSupported(systemCommand))
            {
                var variableV_SystemCommand = GetSystemCommandVariable();

                variableV_SystemCommand.Value = (ulong) systemCommand;
                // For IdentMode the observer is told to suppress its modifying-write event for
                // this write. The flag is cleared after every write, whichever command ran.
                switch (variableV_SystemCommand.Value)
                {
                    case (ulong) SystemCommand.IdentMode:
                        _variableChangeObserver.SuppressModifyingWriteEvent = true;
                        break;
                }

                variableV_SystemCommand.WriteToDevice();
                _variableChangeObserver.SuppressModifyingWriteEvent = false;

                return variableV_SystemCommand.State;
            }
            else
            {
                throw new InvalidOperationException($"SystemCommand {systemCommand} is not supported by this IODD / device.");
            }
        }

        internal void ProcessDataSelectionChanged()
        {
            ActiveSignalsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Finds the variable with id V_SystemCommand, provided it is typed as ulong?.
        /// </summary>
        private ISensorVariable<ulong?> GetSystemCommandVariable()
        {
            return Variables.FirstOfType<ISensorVariable<ulong?>>(v => v.Id.Equals("V_SystemCommand"));
        }

        private void BuildVariables()
        {
            IEnumerable<DataItemBase> items = Iodd.Variables.Enumerate();

            foreach (DataItemBase ioddDataItem in items)
            {
                // Items that are process data in or out are skipped, so Variables excludes them.
                if (Iodd.ProcessDataIn.Exists(ioddDataItem.Id))
                {
                    continue;
                }

                if (Iodd.ProcessDataOut.Exists(ioddDataItem.Id))
                {
                    continue;
                }

                AddItem(ioddDataItem, _portDataItemAccessor, _variables);
            }
        }

        private void AddItem(DataItemBase ioddDataItem, IDataItemAccessor accessor, List<ISensorVariable> variables)
        {
            // A null from the factory means the item gets no variable and is left out.
            ISensorVariable variable = _sensorVariableFactory.Create(ioddDataItem, accessor);
            if (variable != null)
            {
                variables.Add(variable);
                // A record's or array's members follow it, so that they are found by their own id;
                // a look-up by index meets the record first.
                if (variable is ISensorVariable<IEnumerable<ISensorVariable>> composite)
                {
                    variables.AddRange(composite.Value);
                }
            }
        }
    }
}
