namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// A power of ten a raw value is counted in: a value in E4 is the shown value times 10^4.
    /// </summary>
    public enum UnitPows
    {
        E0 = 0,
        E1 = 1,
        E2 = 2,
        E3 = 3,
        E4 = 4,
        E5 = 5,
        E6 = 6
    }
}
