namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Published by the IODD manager when it has removed one installed IODD.
    /// </summary>
    public class IoddRemovedEvent
    {
        public IoddRemovedEvent(Iodd iodd)
        {
            Iodd = iodd;
        }

        public Iodd Iodd { get; }
    }
}
