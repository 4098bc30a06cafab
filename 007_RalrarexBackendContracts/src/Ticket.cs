/*
 * Describes a ticket with id, type, priority, version, variant, user, subject, description and
 * date, plus the two enums that classify it.
 */
using System;

namespace Ralrarex.Backend.Contracts
{
    public class Ticket
    {
        public string Id { get; set; }
        public TicketType Type { get; set; }
        public Priority Priority { get; set; }
        public string Version { get; set; }
        public string Variant { get; set; }
        public string User { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// Undefined comes first, so it has value 0 and is what a new Ticket's Priority holds until
    /// set.
    /// </summary>
    public enum Priority
    {
        Undefined,
        Low,
        Medium,
        High,
        Urgent
    }

    /// <summary>
    /// Undefined again comes first, so it is the default value 0 for Type.
    /// </summary>
    public enum TicketType
    {
        Undefined,
        Question,
        FeatureRequest,
        Bug
    }
}
