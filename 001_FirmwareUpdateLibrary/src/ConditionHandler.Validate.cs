using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;

internal partial class ConditionHandler
{
    /// <summary>
    /// True when every condition holds. Each condition goes to the validator of its Type; a
    /// condition that no validator knows cannot hold, so it fails the package.
    /// </summary>
    public bool Validate(IEnumerable<Condition> conditions)
    {
        foreach (var condition in conditions)
        {
            var validator = _validators.FirstOrDefault(v => v.Type == condition.Type);
            if (validator == null || !validator.Validate(condition.Arg))
            {
                return false;
            }
        }

        return true;
    }
}
