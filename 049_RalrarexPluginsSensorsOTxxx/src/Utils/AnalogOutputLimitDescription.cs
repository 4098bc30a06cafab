/*
 * Integer analog output limits; the calculated max-limit parameters read ProcessMaxLimit and
 * ValueMaxLimit.
 */
namespace Ralrarex.Plugins.Sensors.OTxxx.Utils
{
    public class AnalogOutputLimitDescription
    {
        public int ProcessMinLimit { get; set; }
        public int ProcessMaxLimit { get; set; }
        public int ValueMinLimit { get; set; }
        public int ValueMaxLimit { get; set; }
    }
}
