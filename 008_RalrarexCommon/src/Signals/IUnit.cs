/*
 * Unit contract with an abbreviation, a text, a base unit and a conversion factor.
 */
namespace Ralrarex.Common.Signals
{
    public interface IUnit
    {
        string Abbreviation { get; }
        string Text { get; }
        IUnit BaseUnit { get; }
        double ConversionFactor { get; }
    }
}
