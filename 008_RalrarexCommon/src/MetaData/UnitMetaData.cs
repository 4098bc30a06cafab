/*
 * Metadata entry holding an item's unit; Value returns the same object as Unit.
 */
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.MetaData
{
    public class UnitMetaData : IMetaData<IUnit>
    {
        public UnitMetaData(IUnit unit)
        {
            Unit = unit;
        }

        public IUnit Unit { get; }

        public IUnit Value => Unit;
    }
}
