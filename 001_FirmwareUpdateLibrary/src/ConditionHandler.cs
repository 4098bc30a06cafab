/*
 * Stores the condition validators passed in at construction, unchanged, as the handler's set of
 * validators.
 */
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;

internal partial class ConditionHandler : IConditionHandler
{
    private readonly IEnumerable<IConditionValidator> _validators;

    public ConditionHandler(IEnumerable<IConditionValidator> validators)
    {
        _validators = validators;
    }
}
