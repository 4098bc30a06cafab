/*
 * Records one step of an update report with its timing, result, messages and communication log;
 * child steps nest through UpdateSteps, forming a tree.
 */
using System;
using System.Collections.Generic;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateReport
{
    public class UpdateStep
    {
        public string Title { get; set; } = null;
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Computed from the two timestamps and made non-negative, so an EndTime 5 s before
        /// StartTime still gives 5 s; the empty setter ignores any assigned value.
        /// </summary>
        public TimeSpan Duration { get { return EndTime.Subtract(StartTime).Duration(); } set { } }

        public Result Result { get; set; }
        public string ResultMessage { get; set; } = null;
        public Exception Exception { get; set; } = null;
        public List<string> Messages { get; set; } = [];
        public List<UpdateStep> UpdateSteps { get; set; } = [];
        public List<string> CommunicationLog { get; set; } = [];
    }
}
