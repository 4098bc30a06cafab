/*
 * Supplies the same correlation id on every call to Next, 1 unless the caller passes another
 * value.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class ConstantCorrelationIdProvider : ICorrelationIdProvider
    {
        private readonly int _id;

        public ConstantCorrelationIdProvider()
        {
            this._id = 1;
        }

        public ConstantCorrelationIdProvider(int correlationId)
        {
            this._id = correlationId;
        }

        /// <summary>
        /// Two requests in a row get the same id, so a reply to an earlier request also passes the
        /// id check.
        /// </summary>
        public int Next()
        {
            return this._id;
        }
    }
}
