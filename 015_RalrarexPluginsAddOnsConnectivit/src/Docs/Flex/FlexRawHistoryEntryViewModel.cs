/*
 * Holds one immutable raw read or write result for the history list, with its timestamp taken as
 * local long time text at construction.
 */
using Ralrarex.Common.Resources;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex
{
    public class FlexRawHistoryEntryViewModel
    {
        public FlexRawHistoryEntryViewModel(string address, string data, string operationType, string resultMessage)
        {
            Timestamp = DateTime.Now.ToLongTimeString();
            Address = address;
            Data = data;
            Result = resultMessage;
            OperationType = operationType;
        }

        public string Timestamp { get; }
        public string Address { get; }
        public string Data { get; }
        public string Result { get; }
        public string OperationType { get; }
    }
}
