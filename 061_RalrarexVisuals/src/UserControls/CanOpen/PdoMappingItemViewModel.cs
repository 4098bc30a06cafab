using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// An object the device can map into a TX PDO, with the texts the mapping grid shows of it.
    /// </summary>
    public class PdoMappingItemViewModel : PropertyChangedBase
    {
        public PdoMappingItemViewModel(IDataItem dataItem)
        {
            DataItem = dataItem;
        }

        public IDataItem DataItem { get; }

        public string Name => DataItem.Name;

        /// <summary>
        /// E.g. "6000h-01".
        /// </summary>
        public string IndexString => $"{DataItem.Index:X4}h-{DataItem.GetSubIndex():X2}";

        public string AccessString => DataItem.AccessRights.GetDescription();

        public string DataTypeString => DataItem.DataType.ToString();

        public string BitLengthString => $"{DataItem.BitLength} bit";

        /// <summary>
        /// The bytes the object takes in the PDO, e.g. 2 for 16 bits and 1 for a single bit.
        /// </summary>
        public int NumberOfBytes => (DataItem.BitLength + 7) / 8;

        /// <summary>
        /// True when the mapping read from the device names this object.
        /// </summary>
        public bool Matches(Ralrarex.Common.Devices.CanOpen.Pdo.PdoMapping mapping)
        {
            return mapping.Index == DataItem.Index && mapping.SubIndex == DataItem.GetSubIndex();
        }
    }
}
