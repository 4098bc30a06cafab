using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// A Flex record or bit-field variable: one sensor variable per part, each built by the
    /// protocol's factory and reached through the same accessor (which routes a part through its
    /// parent item). Reading reads every part; writing writes the parts that were changed.
    /// </summary>
    public class CompositeSensorVariable : ISensorVariable<IEnumerable<ISensorVariable>>
    {
        private readonly ICompositeDataItem _item;
        private readonly List<ISensorVariable> _parts;

        public CompositeSensorVariable(ICompositeDataItem item, IFlexAccessor accessor, IFlexSensorVariableFactory factory)
        {
            _item = item;
            _parts = item.Items.Select(part => factory.Create(part, accessor)).Where(part => part != null).ToList();
            _parts.ForEach(part => part.ValueChanged += (sender, args) => ValueChanged?.Invoke(this, args));
            _parts.ForEach(part => part.StateChanged += (sender, args) => StateChanged?.Invoke(this, args));
        }

        public CompositeSensorVariable(ICompositeDataItem item, IFlexSensorVariableFactory factory, IFlexAccessor accessor)
            : this(item, accessor, factory)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<ValueChangedEventArgs> ValueChanged;
        public event EventHandler<VariableStateChangedEventArgs> StateChanged;

        public IEnumerable<ISensorVariable> Value
        {
            get => _parts;
            set { }
        }

        public IEnumerable<ISensorVariable> GetDefaultValue() => _parts;

        /// <summary>
        /// The first part in error, else the first part's state.
        /// </summary>
        public IVariableState State =>
            _parts.Select(p => p.State).FirstOrDefault(s => s.Type == VariableState.Error)
            ?? _parts.FirstOrDefault()?.State
            ?? CommonVariableState.Create(VariableState.Unknown);

        public string Id => _item.Id;
        public bool IsDynamic => Item?.Dynamic ?? false;
        public DataItemBase Item => _item as DataItemBase;
        public bool IsWritable => _item.IsWritable;
        public bool IsReadable => _item.IsReadable;

        public bool ReadFromDevice()
        {
            // Every part is read, also after one has changed.
            return _parts.Aggregate(false, (changed, part) => part.ReadFromDevice() | changed);
        }

        public void WriteToDevice()
        {
            foreach (var part in _parts.Where(p => p.State.Type == VariableState.LocallyChanged))
            {
                part.WriteToDevice();
            }
        }
    }
}
