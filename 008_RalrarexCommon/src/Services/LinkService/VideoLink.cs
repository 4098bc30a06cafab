using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Services.LinkService
{
    /// <summary>
    /// A link to a help video that remembers whether it was opened; setting WasVisited to another
    /// value raises VisitedChanged.
    /// </summary>
    public class VideoLink : ILink, IHaveVisitedState
    {
        private bool _wasVisited;

        public VideoLink(string id, string name, Uri address)
        {
            Id = id;
            Name = name;
            Address = address;
        }

        public event EventHandler VisitedChanged;

        public string Id { get; }
        public Uri Address { get; }
        public string Name { get; }
        public Dictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();

        public bool WasVisited
        {
            get => _wasVisited;
            set
            {
                if (_wasVisited == value)
                {
                    return;
                }

                _wasVisited = value;
                VisitedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
