using DbcParserLib.Model;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.J1939.Import.Spn;

namespace Ralrarex.Common.J1939.Device.Interfaces;

/// <summary>
/// Creates the data item of a parameter (SPN file entry) or of a signal (DBC).
/// </summary>
public interface IDataItemFactory
{
    IDataItem CreateDataItem(SpnDescription spnDescription);

    IDataItem CreateDataItem(Signal signal);
}
