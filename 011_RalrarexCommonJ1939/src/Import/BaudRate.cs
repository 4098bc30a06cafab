using System.ComponentModel;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.J1939.Import;

/// <summary>
/// The bus speeds of a J1939 network. The numbers are the device's bus speed mode (0: 250 kbit/s,
/// 1: 500 kbit/s, 2: 1 Mbit/s): the baud rate handler writes and reads them as they are.
/// </summary>
public enum BaudRate
{
    [Title("Baud Rate 250")]
    [Description("250 kbit/s")]
    BaudRate250 = 0,
    [Title("Baud Rate 500")]
    [Description("500 kbit/s")]
    BaudRate500 = 1,
    [Title("Baud Rate 1000")]
    [Description("1000 kbit/s")]
    BaudRate1000 = 2
}
