/*
 * Pushes one Unit to every non-null component in a collection given at construction.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Visuals.Utils
{
    public class UnitProvider
    {
        private readonly IEnumerable<IComponentWithUnit> _components;

        public UnitProvider(IEnumerable<IComponentWithUnit> components)
        {
            _components = components ?? throw new ArgumentNullException(nameof(components));
        }

        public void SetUnit(Unit unit)
        {
            foreach (var plugin in _components)
            {
                // Null entries are skipped so one missing component does not stop the others from
                // updating.
                if (plugin == null)
                {
                    continue;
                }

                plugin.Unit = unit;
            }
        }
    }
}
