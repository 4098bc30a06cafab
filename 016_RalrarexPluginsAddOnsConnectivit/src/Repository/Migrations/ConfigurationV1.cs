/*
 * Declares earlier persisted shapes of the dashboard configuration, a dashboard and a tile as
 * public fields, so stored data in that shape can still be read. DashboardLayoutToGridMigration
 * names DashboardConfigurationV1 as its source type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository;


namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository.Migrations
{
    [Guid("6731F011-69BF-4F53-9006-1FF13E700AB3")]
    public class DashboardConfigurationV1 : PersistentData, IConfigurationObject
    {
        public static string Location => "Connectivity\\Dashboards";

        public string CurrentDashboard;
        public DashboardDataV1[] Dashboards;
        public RepositoryDeviceSettingsData[] Devices;
        public string Uid;
    }

    public class DashboardDataV1 : PersistentData
    {
        public bool IsDefault;
        public string Name;
        public List<TileDataV1> Tiles = new List<TileDataV1>();
        public string UId;
        public string VendorDeviceId;
        /// <summary>
        /// Newtonsoft.Json runs the parameterless constructor first, so this "0.1" stays when
        /// stored data has no Version.
        /// </summary>
        public string Version = "0.1";

        /// <summary>
        /// Used by Newtonsoft.Json when deserializing; the Type overload passes the view-model type
        /// to PersistentData.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public DashboardDataV1()
        {
        }

        public DashboardDataV1(Type viewModelType) : base(viewModelType)
        {
        }
    }

    public class TileDataV1 : PersistentData
    {
        public string BackgroundBrush;
        public string BorderBrush;
        public PersistentData Configuration;
        public string GroupName;
        public Indicator.IndicatorPersistentData Indicator;
        public bool IsFlowBreak;
        /// <summary>
        /// Stored as the DevExpress LayoutControl TileSize type.
        /// </summary>
        public DevExpress.Xpf.LayoutControl.TileSize Size;
        public string Title;
        public string Value;
        public string ValueTypeName;

        [Newtonsoft.Json.JsonConstructor]
        public TileDataV1()
        {
        }

        public TileDataV1(Type viewModelType) : base(viewModelType)
        {
        }
    }
}
