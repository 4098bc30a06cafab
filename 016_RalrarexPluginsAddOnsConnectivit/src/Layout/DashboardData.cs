using System;
using System.Collections.Generic;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout
{
    public class DashboardData : PersistentData
    {
        //UI properties.
        public const double DefaultZoomFactor = 0.75;

        public bool IsDefault { get; set; }
        public string Name { get; set; }
        public string UId { get; set; }
        public string VendorDeviceId { get; set; }
        public bool IsLocked { get; set; }
        public string DeviceTypeId { get; set; }

        public List<TileData> Tiles { get; set; } = new List<TileData>();
        /// <summary>
        /// Dashboards start at 0.75 zoom unless stored data says otherwise.
        /// </summary>
        public double ZoomFactor { get; set; } = DefaultZoomFactor;

        //** Constructors **//
        [Newtonsoft.Json.JsonConstructor]
        public DashboardData() //Serializer
        {
        }

        /// <summary>
        /// This constructor assigns a new UId: a GUID in braced upper-case form, e.g.
        /// {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
        /// </summary>
        public DashboardData(Type viewModelType) : base(viewModelType) //Do a new
        {
            this.UId = Guid.NewGuid().ToString("B").ToUpperInvariant();
        }
    }
}
