/*
 * Base for editors that offer a data item's named single values in a combo box. The names and
 * values are snapshotted once from the sensor variable's item. Typed text is first matched against
 * the names; if no name matches, the text goes to the typed `TrySetLocalValue` of a subclass, and
 * each subclass stores its own local value. After a device update, the selected index is moved to
 * the entry whose name equals the displayed text.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public abstract class ComboBoxViewModel : ValueEditorViewModel
    {
        /// <summary>
        /// Filled once in the constructor. Single values added to the item later do not appear
        /// here.
        /// </summary>
        protected readonly List<ISingleValue> _singleValues;
        protected IDataItem _dataItem;
        protected Func<object, bool> _selector;
        private string _text;

        public int SelectedIndex { get; set; } = -1;

        protected ComboBoxViewModel(ISensorVariable sensorVariable) : base(sensorVariable)
        {
            _dataItem = sensorVariable.Item;

            _singleValues = sensorVariable.Item.GetSingleValues().ToList();
        }

        public bool IsEditable
        {
            get
            {
                // The text is editable only when the item has a `Range` that is neither
                // `AllRanges` nor `AllValues`. A null item or null range also makes the text not
                // editable.
                return _dataItem?.Range != null && _dataItem.Range.AllRanges == false &&
                       _dataItem.Range.AllValues == false;
            }
        }

        /// <summary>
        /// `Items` and `Values` are rebuilt on every read from the same list in the same order, so
        /// index i in one corresponds to index i in the other.
        /// </summary>
        public List<string> Items
        {
            get { return _singleValues.Select(d => d.Name).ToList(); }
        }

        public List<object> Values
        {
            get { return _singleValues.Select(d => d.Value).ToList(); }
        }

        public override void InitFromFile(string initializer)
        {
            // This callback is installed before the lookup, so it stays set even when no value
            // matches. It marks the state `LoadedFromFile` while the displayed value equals the
            // file value, and `LocallyChanged` otherwise.
            _postUpdateDisplayedValued = value =>
            {
                State = value.Equals(_valueFromFile) ? ItemState.LoadedFromFile : ItemState.LocallyChanged;
            };

            var index = Values.IndexOf(Values.FirstOrDefault(x => x.ToString()
                .Equals(initializer)));

            // The file text is compared with each value's `ToString()`. If nothing matches, the
            // editor is left unchanged, apart from the callback above.
            if (index == -1)
            {
                return;
            }

            var initValue = Items[index];

            State = ItemState.LoadedFromFile;

            // The value is fed in by its name, so the exact-name path of
            // `ParseAndValidateValueInternal` handles it.
            ParseAndValidateValue(initValue);
            ReloadFileValue();
            SelectedIndex = index;

            // Set again after the base calls and the index change, so `LoadedFromFile` is the
            // final state whatever those calls assigned.
            State = ItemState.LoadedFromFile;
        }

        protected abstract string TrySetLocalValue(string value);
        protected abstract void SetLocalValue(ISingleValue singleValue);

        protected sealed override string ParseAndValidateValueInternal(string value)
        {

            _text = value;
            // The comparison is exact and case-sensitive, and the first matching name wins if
            // names repeat.
            var newValue = _singleValues.FirstOrDefault(d => d.Name == _text);
            if (newValue != null)
            {
                SetLocalValue(newValue);

                return null;
            }

            return TrySetLocalValue(_text);
        }

        protected override void PostUpdateFromDevice()
        {
            base.PostUpdateFromDevice();

            // If the displayed text is not one of the names, the previous `SelectedIndex` is kept.
            int index = Items.IndexOf(DisplayedValue);
            if (index != -1)
            {
                SelectedIndex = index;
                NotifyOfPropertyChange(nameof(SelectedIndex));
            }
        }
    }
}
