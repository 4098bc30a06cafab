/*
 * Enumerates the histogram event codes in four blocks of consecutive hexadecimal values: Position
 * 0 from 0x00 to 0x0F, Position 1 from 0x10 to 0x1F, Environment from 0x20 to 0x2F and Info from
 * 0x30 to 0x40. The block names line up with the EventCategory members. Description attributes
 * hold display text, and the reserved Environment and Info codes have none.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums
{
#pragma warning disable SA1602, SA1649
    public enum HistogramEvent
    {
        /// <summary>
        /// Each Position 0 code has a Position 1 twin exactly 0x10 higher, for example Pos0Boot
        /// 0x02 and Pos1Boot 0x12, so a value below 0x10 belongs to Position 0.
        /// </summary>
        [Description("Too much light")]
        Pos0TooMuchLight = 0x00,
        [Description("Too little light")]
        Pos0TooLittleLight = 0x01,
        [Description("Boot error")]
        Pos0Boot = 0x02,
        [Description("Environment event")]
        Pos0Environment = 0x03,

        [Description("Sc error")]
        Pos0ScError = 0x04,
        [Description("Prc error")]
        Pos0PrcError = 0x05,
        [Description("MtCom")]
        Pos0MtCom = 0x06,
        [Description("Mt value")]
        Pos0MtValue = 0x07,

        [Description("MtSt sync")]
        Pos0MtStSync = 0x08,
        [Description("EEPROM CRC")]
        Pos0EepromCrc = 0x09,
        [Description("ICPZ overtemperature")]
        Pos0IcpzOvertemp = 0x0A,
        [Description("ICPZ undervoltage")]
        Pos0IcpzUndervolt = 0x0B,

        [Description("Interfaces error")]
        Pos0Interfaces = 0x0C,
        [Description("Digital adjustment")]
        Pos0DigAdj = 0x0D,
        [Description("Reserved 1")]
        Pos0Reserved1 = 0x0E,
        [Description("Reserved 2")]
        Pos0Reserved2 = 0x0F,
        /// <summary>
        /// The Position 1 block starts here. Its Description texts mostly repeat the Position 0
        /// ones, so the text alone does not tell the two positions apart.
        /// </summary>
        [Description("Too much light")]
        Pos1TooMuchLight = 0x10,
        [Description("Too little light")]
        Pos1TooLittleLight = 0x11,
        [Description("Boot error")]
        Pos1Boot = 0x12,
        [Description("Environment event")]
        Pos1Environment = 0x13,

        [Description("Sc error")]
        Pos1ScError = 0x14,
        [Description("Prc error")]
        Pos1PrcError = 0x15,
        [Description("MtCom error")]
        Pos1MtCom = 0x16,
        [Description("Mt value")]
        Pos1MtValue = 0x17,

        [Description("MtSt sync")]
        Pos1MtStSync = 0x18,
        [Description("EEPROM CRC")]
        Pos1EepromCrc = 0x19,
        [Description("ICPZ overtemperature")]
        Pos1IcpzOvertemp = 0x1A,
        [Description("ICPZ undervoltage")]
        Pos1IcpzUndervolt = 0x1B,

        [Description("Interfaces")]
        Pos1Interfaces = 0x1C,
        [Description("Digital adjustment")]
        Pos1DigAdj = 0x1D,
        [Description("Reserved 1")]
        Pos1Reserved1 = 0x1E,
        [Description("Reserved 2")]
        Pos1Reserved2 = 0x1F,
        /// <summary>
        /// The Environment block starts at 0x20. Only its first three codes have a Description;
        /// 0x23 through 0x2F are reserved names without one.
        /// </summary>
        [Description("Overloaded LD03")]
        EnvOverloadedLd03 = 0x20,
        [Description("Overloaded HTL")]
        EnvOverloadedHtl = 0x21,
        [Description("Overloaded SW")]
        EnvOverloadedSw = 0x22,
        EnvReserved0 = 0x23,
        EnvReserved1 = 0x24,
        EnvReserved2 = 0x25,
        EnvReserved3 = 0x26,
        EnvReserved4 = 0x27,
        EnvReserved5 = 0x28,
        EnvReserved6 = 0x29,
        EnvReserved7 = 0x2A,
        EnvReserved8 = 0x2B,
        EnvReserved9 = 0x2C,
        EnvReservedA = 0x2D,
        EnvReservedB = 0x2E,
        EnvReservedC = 0x2F,

        /// <summary>
        /// The Info block starts at 0x30 with four named codes, followed by reserved codes up to
        /// 0x40. That gives seventeen members, one more than each other block.
        /// </summary>
        [Description("Boot extended")]
        InfoBootExt = 0x30,
        [Description("Parameter store")]
        InfoParamStore = 0x31,
        [Description("Parameter load")]
        InfoParamLoad = 0x32,
        [Description("Parameter reset")]
        InfoParamReset = 0x33,

        InfoReserved0 = 0x34,
        InfoReserved1 = 0x35,
        InfoReserved2 = 0x36,
        InfoReserved3 = 0x37,
        InfoReserved4 = 0x38,
        InfoReserved5 = 0x39,
        InfoReserved6 = 0x3A,
        InfoReserved7 = 0x3B,
        InfoReserved8 = 0x3C,
        InfoReserved9 = 0x3D,
        InfoReservedA = 0x3E,
        InfoReservedB = 0x3F,
        InfoReservedC = 0x40,
    }
}
#pragma warning restore SA1602, SA1649
