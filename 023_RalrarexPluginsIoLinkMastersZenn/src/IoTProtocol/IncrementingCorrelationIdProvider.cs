/*
 * Hands out correlation ids from one counter shared by every instance, under a lock.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class IncrementingCorrelationIdProvider : ICorrelationIdProvider
    {
        private static readonly object LockObject = new object();
        private static int _correlationId = 1;

        public int Next()
        {
            int next;
            lock (LockObject)
            {
                // The post-increment means the first id is 2, and ids then cycle through 1..32766.
                // When the counter reaches 32766, the modulo gives 0 and the id is 1.
                next = (_correlationId++ % 32766) + 1;
            }
            return next;
        }
    }
}
