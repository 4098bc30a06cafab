/*
 * Holds one inquiry: its request time, a sales e-mail and a second e-mail address, a subject and a
 * description.
 */
using System;

namespace Ralrarex.Backend.Contracts
{
    public class InquiryContent
    {
        public DateTime RequestTime { get; set; }
        public string SalesEMail { get; set; }
        public string EMail { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
    }
}
