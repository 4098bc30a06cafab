using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.MetaData;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    /// <summary>
    /// A table item of one variable of a device that has no menu of its own (Flex, CANopen, J1939):
    /// its editor shows the variable's value; Download writes the edited value to the device and
    /// UpdateAsync reads it back.
    /// </summary>
    public class ParameterItem : PropertyChangedBase, IItemViewModel, IHaveValueEditor, IIdentity, IHaveMetaData
    {
        public ParameterItem(ISensorVariable variable, ValueViewModel valueEditor)
        {
            Variable = variable ?? throw new ArgumentNullException(nameof(variable));
            ValueEditor = valueEditor;
            Name = variable.Item?.Name ?? variable.Id;
        }

        public ISensorVariable Variable { get; }

        public ValueViewModel ValueEditor { get; }

        public string Name { get; }

        public string UniqueId => Variable.Id;

        public Type Type => GetType();

        public IEnumerable<ContextMenuItemViewModel> ContextMenu => null;

        public ICollection<IMetaData> MetaData { get; } = new List<IMetaData>();

        public async Task UpdateAsync()
        {
            await Task.Run(Variable.ReadFromDevice);
            ValueEditor?.UpdateFromVariable();
        }

        public void Download()
        {
            if (ValueEditor is ValueEditorViewModel editor)
            {
                editor.Apply();
            }

            Variable.WriteToDevice();
        }
    }
}
