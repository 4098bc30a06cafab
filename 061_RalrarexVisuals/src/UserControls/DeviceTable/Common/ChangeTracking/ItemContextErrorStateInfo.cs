/*
 * Summarises the error state of a set of item contexts. It counts the contexts whose state is
 * Error, groups those by the type of their error, and turns the result into display text. With
 * exactly one context it returns a single sentence. Otherwise it returns a count header, then each
 * error group's description followed by the ids of its members, one per line and indented with a
 * tab.
 */
using System;
using System.Linq;
using System.Text;
using Ralrarex.Common.Devices.CanOpen.Sdo;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.Devices.Variables;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking
{
    public class ItemContextErrorStateInfo
    {
        public ItemContextErrorStateInfo(params ItemContext[] contextsToEvaluate)
        {
            // TotalCount includes contexts that are not in error.
            TotalCount = contextsToEvaluate.Length;

            var contextsInError = contextsToEvaluate.Where(x => x.GetState().Type == VariableState.Error).ToArray();
            ErrorCount = contextsInError.Length;

            // GetState is called again for each erroneous context while grouping, so the states
            // are read twice.
            ContextsByExceptionType = contextsInError.GroupBy(GetExceptionType).ToArray();
        }

        public System.Linq.IGrouping<Type, ItemContext>[] ContextsByExceptionType { get; set; }
        public int ErrorCount { get; }
        public int TotalCount { get; }

        public override string ToString()
        {
            var hasError = ErrorCount > 0;

            // Only a count of exactly one gets the short form; zero contexts fall through and
            // produce "0/0 variables have errors." with no detail groups.
            if (TotalCount == 1)
            {
                var errorDescription = hasError
                    ? $"The variable is in an erroneous state. Details: {GetExceptionDescription(ContextsByExceptionType.First().Key)}."
                    : "The variable is in an error free state.";
                return errorDescription;
            }

            var sb = new StringBuilder();
            // For example, 2 errors out of 5 give "2/5 variables have errors. Details:"; the word
            // "Details:" is left out when there are no errors.
            sb.AppendLine($"{ErrorCount}/{TotalCount} variables have errors.{(hasError ? " Details:" : string.Empty)}");

            // Loosely based on NI MAX: 
            // IO Link communication error
            // 	Variable_25
            // 	Variable_47
            //
            // generic error
            // 	Variable_150
            // 	Variable_155
            foreach (var context in ContextsByExceptionType)
            {
                sb.AppendLine($"{GetExceptionDescription(context.Key)}:");
                context.ForEach(itemContext => { sb.AppendLine($"\t{itemContext.Id}"); });
            }

            return sb.ToString();
        }

        private static Type GetExceptionType(ItemContext itemContext)
        {
            // A state that is not an IVariableErrorState is grouped under Exception, which maps to
            // "Generic error".
            var exceptionType = (itemContext.GetState() as IVariableErrorState)?.Error.GetType();

            return exceptionType ?? typeof(Exception);
        }

        private static string GetExceptionDescription(Type exceptionType)
        {
            // The checks compare exact types, so a subclass of any listed exception gets the
            // generic description.
            if (exceptionType == typeof(IoLinkException))
            {
                return "IO Link communication error";
            }

            if (exceptionType == typeof(IoLinkMasterCommunicationException))
            {
                return "IO Link master communication error";
            }

            if (exceptionType == typeof(UnauthorizedAccessException))
            {
                return "Insufficient permissions";
            }

            if (exceptionType == typeof(SdoAbortException))
            {
                return "SDO operation aborted";
            }

            // Generic exceptions that are not in our exception hierarchy
            return "Generic error";
        }
    }
}
