/*
 * Pairs a correlation id with a response string for IRegistrationClient.ValidateRegistration; both
 * are set in the constructor and stay writable afterwards.
 */
namespace Ralrarex.Backend.Contracts
{
    public class ValidationDto
    {
        public ValidationDto(string correlationId, string response)
        {
            CorrelationId = correlationId;
            Response = response;
        }

        public string CorrelationId { get; set; }
        public string Response { get; set; }
    }
}
