/*
 * Returned by Register: a correlation id and a challenge string.
 */
namespace Ralrarex.Backend.Contracts
{
    public class RegistrationResult
    {
        public string CorrelationId { get; set; }
        public string Challenge { get; set; }
    }
}
