namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// The temperature unit codes of the Flex transmitters' unit selection (0 Celsius, 1
    /// Fahrenheit), as their temperature unit parameters hold them.
    /// </summary>
    public static class TemperatureUnit
    {
        public const long Celsius = (long)States.Celsius;

        public const long Fahrenheit = (long)States.Fahrenheit;

        /// <summary>
        /// Degrees Celsius, the unit the transmitters measure in.
        /// </summary>
        public const long dDC = Celsius;

        public enum States
        {
            Celsius = 0,
            Fahrenheit = 1
        }
    }
}
