/*
 * Gives standard IODD definitions: items built from data types, variables by id as a clone or the
 * original, and event descriptions by code.
 */
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.IoLink.Definitions
{
    public interface IIoddStandardValues
    {
        DataItemBase GetItemFromDataTypes( string newValueId, string typeId );

        DataItemBase GetVariableClone(string id);
        DataItemBase GetVariableOriginal( string id );
        EventDescription GetEventDescription(int code);
    }
}
