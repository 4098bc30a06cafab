/*
 * Matches inactive IODD parameter sources to active candidate parameters. It compares five values:
 * the name, the parameter view model's UniqueId and Unit, the read-only flag and the value type's
 * display name. One static criteria array is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Utils.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class IoddParameterMapper : Mapper<IParameterContentSource>
    {
        private static readonly IEnumerable<IMappingCriterion<IParameterContentSource>> Criteria =
            new ValueEqualityMappingCriterion<IParameterContentSource>[]
            {
                new("Name", x => x.Name, 8),
                new("Id", x => (x.TableItem as IParameterViewModel)?.UniqueId, 16),
                new("Unit", x => (x.TableItem as IParameterViewModel)?.Unit, 2),
                new("ReadOnly", x => x.IsReadOnly(), 4),
                new("Value Type", x => x.GetValueTypeDisplayName(), 8)
            };

        public IoddParameterMapper(IEnumerable<IParameterContentSource> candidates)
            : base(Criteria, candidates.Where(x => x.IsActive))
        {
        }
    }
}
