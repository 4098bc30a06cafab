/*
 * Presents several tree source collections as one. Each query method joins the results of the same
 * query on every wrapped collection, in constructor order. The joining is lazy, so wrapped
 * collections are only queried when the caller enumerates the result. Dispose passes disposal on
 * to the wrapped collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    public class CombinedTreeSourceCollection : ITreeSourceCollection, IDisposable
    {
        readonly ITreeSourceCollection[] _collections;

        public CombinedTreeSourceCollection(params ITreeSourceCollection[] collections)
        {
            _collections = collections;
        }
        
        public void Dispose()
        {
            // Only wrapped collections that implement IDisposable are disposed; the others are
            // skipped without error.
            _collections.OfType<IDisposable>().ForEach(x => x.Dispose());
        }

        public IEnumerable<ITileContentSource> GetSourceCollection()
        {
            return _collections.SelectMany(x => x.GetSourceCollection());
        }

        public IEnumerable<ITileContentSource> GetOutputSources()
        {
            return _collections.SelectMany(x => x.GetOutputSources());
        }

        public IEnumerable<ITileContentSource> GetInputSources()
        {
            return _collections.SelectMany(x => x.GetInputSources());
        }

        public IEnumerable<ITileContentSource> GetIdentSources()
        {
            return _collections.SelectMany(x => x.GetIdentSources());
        }

        public IEnumerable<ITileContentSource> GetHierarchicalSourceCollection()
        {
            return _collections.SelectMany(x => x.GetHierarchicalSourceCollection());
        }
    }
}
