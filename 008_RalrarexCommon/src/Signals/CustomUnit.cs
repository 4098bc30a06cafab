namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// A unit named by a description file: a short description, a title, and the factor that turns
    /// its values into the base unit (none when null).
    /// </summary>
    public class CustomUnit : IUnit
    {
        public CustomUnit(IUnit unit, double scaling, string description, string title)
        {
            BaseUnit = unit;
            ConversionFactor = scaling;
            Abbreviation = description;
            Text = title;
        }

        public string Abbreviation { get; }
        public string Text { get; }
        public IUnit BaseUnit { get; }
        public double ConversionFactor { get; }
    }
}
