/*
 * Broadcasts a signature-validation request, with empty event data, to every handler subscribed to
 * SignatureValidationRequested.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.CanSafety
{
    public class SafetyConfigurationEventDistributor : ISafetyConfigurationEventDistributor
    {
        public event EventHandler? SignatureValidationRequested;

        /// <summary>
        /// With no subscribers, the null-conditional invoke makes this call do nothing.
        /// </summary>
        public void RequestSignatureValidation()
            => SignatureValidationRequested?.Invoke(this, EventArgs.Empty);
    }
}
