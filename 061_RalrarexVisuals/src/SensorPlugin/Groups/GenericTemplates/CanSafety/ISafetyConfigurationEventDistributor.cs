/*
 * Lets parts request signature validation and others listen for that request.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.CanSafety;

public interface ISafetyConfigurationEventDistributor {
    event EventHandler SignatureValidationRequested;
    void RequestSignatureValidation();
}
