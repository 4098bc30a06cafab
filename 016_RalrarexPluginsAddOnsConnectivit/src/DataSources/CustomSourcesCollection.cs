/*
 * Builds a two-level source tree with one "Custom" node holding a text source and an image source,
 * and exposes it both as root nodes and as a flat list. The tree is built in the constructor;
 * output, input and ident queries always return empty sequences.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
	public class CustomSourcesCollection : ITreeSourceCollection,
		IContentSourceCollection
	{
		private readonly IResourceManager _resourceManager;
		private IList<ITileContentSource> _flatList;
		private IList<ITileContentSource> _rootNodes;

		public CustomSourcesCollection(IResourceManager resourceManager)
		{
			_resourceManager = resourceManager;
			// Init must run here, because both getters return the lists it assigns and would
			// otherwise return null.
			Init();
		}

		public IEnumerable<ITileContentSource> GetSourceCollection()
		{
			return _flatList;
		}

		public IEnumerable<ITileContentSource> GetOutputSources()
		{
			return Enumerable.Empty<ITileContentSource>();
		}

		public IEnumerable<ITileContentSource> GetInputSources()
		{
			return Enumerable.Empty<ITileContentSource>();
		}

		public IEnumerable<ITileContentSource> GetIdentSources()
		{
			return Enumerable.Empty<ITileContentSource>();
		}

		public IEnumerable<ITileContentSource> GetHierarchicalSourceCollection()
		{
			return _rootNodes;
		}

		private void Init()
		{
			var branch = "Custom";
			var parent = new CustomNodeContentSource(branch);

			// Each child gets Parent and Branch set so it points back to the node it sits under;
			// its last argument is a placeholder string for text and the fallback image asset for
			// the image.
			parent.Children.Add(new CustomContentSource("Text", "CustomText", typeof(ICustomText), "<custom text>") { Parent = parent, Branch = branch });
			parent.Children.Add(new CustomContentSource("Image", "CustomImage", typeof(ICustomImage), GetDefaultCustomImage()) { Parent = parent, Branch = branch });

			_rootNodes = new List<ITileContentSource>
			{
				parent
			};

			// The flat list is derived from the roots by GetFlatListOfSources, so this must come
			// after _rootNodes is assigned.
			_flatList = _rootNodes.GetFlatListOfSources();
		}

		private ImageSource GetDefaultCustomImage()
		{
			return Assets.FallbackImage;
		}
	}
}
