/*
 * Looks up an IODD unit definition by its unit code.
 */
namespace Ralrarex.Common.Import.IoLink.Definitions
{
    public interface IIoddStandardUnits
    {
        IoddUnit GetUnit(string unitCode);
    }
}
