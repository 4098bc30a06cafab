namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Published by the IODD manager when it has installed one IODD.
    /// </summary>
    public class IoddAddedEvent
    {
        public IoddAddedEvent(Iodd iodd)
        {
            Iodd = iodd;
        }

        public Iodd Iodd { get; }
    }
}
