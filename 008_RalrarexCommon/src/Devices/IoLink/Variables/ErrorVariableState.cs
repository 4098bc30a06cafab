/*
 * Error state of a sensor variable. It keeps the exception and builds a readable message naming
 * the failed action, the variable id and the exception text. Type is always Error.
 */
using System;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class ErrorVariableState : IVariableErrorState
    {
        private ErrorVariableState(Exception error, VariableAction action, string id)
        {
            Error = error;
            // The first matching exception type picks the wording. For example, a plain exception
            // while reading variable x gives "Failed to read variable x. " followed by the
            // exception message.
            if (error is IoLinkException ioLinkEx)
            {
                ErrorText =
                    $"Failed to {action.ToString().ToLower()} variable {id} due to IO Link exception. {ioLinkEx.Message}";
            }
            else if (error is IoLinkMasterCommunicationException communicationEx)
            {
                ErrorText =
                    $"Failed to {action.ToString().ToLower()} variable {id} due to IO Link master exception. {communicationEx.Message}";
            }
            else
            {
                ErrorText = $"Failed to {action.ToString().ToLower()} variable {id}. {error.Message}";
            }
        }

        public static ErrorVariableState Create(Exception error, VariableAction action, string id)
        {
            return new ErrorVariableState(error, action, id);
        }

        public VariableState Type => VariableState.Error;
        public Exception Error { get; }
        public string ErrorText { get; }
    }
}
