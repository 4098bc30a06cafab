namespace Ralrarex.Common.Import.IoLink.DataItem;

public enum Category
{
    /// <summary>
    /// Unknown is first, so an unset category reads as Unknown.
    /// </summary>
    Unknown,
    /// <summary>
    /// IODD constants (No access)
    /// </summary>
    IoddConstant,
    Variable,
    PdIn,
    PdOut,
    /// <summary>
    /// The names the tables give the categories: a variable is read and written by ISDU.
    /// </summary>
    Isdu = Variable,
    ISDU = Variable,
    Pdi = PdIn,
    PDI = PdIn,
    ProcessDataIn = PdIn,
    Pdo = PdOut,
    PDO = PdOut,
    ProcessDataOut = PdOut
}
