namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Asks the device library to select the entry of this IODD.
    /// </summary>
    public class SelectIoddEvent
    {
        public SelectIoddEvent(Iodd iodd)
        {
            Iodd = iodd;
        }

        public Iodd Iodd { get; }
    }
}
