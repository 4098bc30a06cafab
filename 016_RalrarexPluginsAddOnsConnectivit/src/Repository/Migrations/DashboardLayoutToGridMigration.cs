/*
 * Migration from DashboardConfigurationV1 to DashboardConfiguration, identified by fixed source
 * and target hash strings. MigrateUp does not read its input and returns a newly constructed
 * DashboardConfiguration.
 */
using System;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Configuration.Migrations;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository.Migrations
{
    public class DashboardLayoutToGridMigration : IMigration
    {
        public string SourceTypeHash
        {
            get
            {
                return "27BE5B19DBD068F019E3081425443FF1D43D73A2E090C58BE00B6ACBE933E5DA371DEF42126922D1477D2220087B8647";
            }
        }

        public string TargetTypeHash { 
            get
            {
                return "9844C30FF88FC3AEE92E6EEC19E413F7354011086A0C1E55648D45061E4114E330FB058CB44414EFB9824B0C606CCB1A";
            }
        }

        public Type SourceType { get { return typeof(DashboardConfigurationV1); } }

        public object MigrateUp(object from)
        {
            return new DashboardConfiguration();
        }
    }
}
