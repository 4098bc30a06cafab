/*
 * Immutable record of a numeric error code, its message and optional extra text, which defaults to
 * an empty string rather than null.
 */
namespace Ralrarex.Common.PluginInterfaces.Texts;

public class ErrorDescription
{
    public ErrorDescription(int errorCode, string description, string additionalInformation = "")
    {
        ErrorCode = errorCode;
        Description = description;
        AdditionalInformation = additionalInformation;
    }

    public int ErrorCode { get; }
    public string Description { get; }
    public string AdditionalInformation { get; }
}
