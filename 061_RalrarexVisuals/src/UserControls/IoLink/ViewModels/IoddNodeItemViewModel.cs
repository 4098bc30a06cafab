using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using Val = Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels {
	/// <summary>
	/// Base class for items in devices' <see cref="IMenuItem"/> tree structure
	/// that have <see cref="IMenuItem"/> item as subItem.
	/// E.g. RECORD, ISDU, ARRAY nodes
	/// </summary>
	public abstract class IoddNodeItemViewModel : IoddItem, IIoddNodeItem {
		private static readonly ILogger Logger = Common.Logging.Logger<IoddNodeItemViewModel>.Create();

		public readonly IIoddItem Parent;

		private RangeObservableCollection<IIoddItem> _childrenInternal;
		private Dictionary<IIoddItem, int> _childrenOrderDict;
		private bool _expandCollapseButtonNecessary;
		private string _indexColumnText;
		private bool _isAllExpanded = true;
		private bool _isExpanded = true;
		private IIoddItem _selectedItem;
		private bool _showVariableDescription;
		private RangeObservableCollection<IIoddItem> _visibleChildrenInternal;

		/// <summary>
		/// An <see cref="IoddNodeItemViewModel"/> doesn't have a value of its own. Some attributes might have one though.
		/// </summary>
		public Val.ValueViewModel ValueEditor { get; } = new Val.NoValueEditorViewModel();

		/// <summary>
		/// Used to create a <see cref="IoddNodeItemViewModel"/> with the specified variables
		/// Constructor.
		/// </summary>
		/// <param name="name">The name of the new node</param>
		/// <param name="parent">The parent of this node, or null if this node belongs directly to the device.
		/// Default value is null.</param>
		/// <param name="indexColumnText">Optional text shown as header for the IndexColumn.</param>
		protected IoddNodeItemViewModel(string name, IIoddItem parent = null, string indexColumnText = null, bool showVariableDescription = false) {
			Name = name;
			Parent = parent;
			IndexColumnText = indexColumnText ?? "INDEX";
			ShowVariableDescription = showVariableDescription;

			// A node without a parent is itself the root, so there is no ancestor to mark. A child
			// found during construction tells its root that the tree has nested nodes.
			if (Parent != null) {
				UpdateExpandCollapseButtonNecessary();
			}

			// This toggles on the root's IsAllExpanded. If any top-level node is collapsed, the
			// command expands all; otherwise it collapses all.
			ExpandCollapseAll = new DelegateCommand(() => {
				if (IsAllExpanded) {
					Collapse();
				} else {
					Expand();
				}
			});
		}

		public virtual bool IsPinningInfoVisible => false;

		/// <summary>
		/// Command to expand or collapse all items, or all items visible in the view.
		/// </summary>
		public ICommand ExpandCollapseAll { get; }

		/// <summary>
		/// Only root nodes have this property set to true.
		/// </summary>
		public bool ExpandCollapseButtonNecessary {
			get { return _expandCollapseButtonNecessary; }
			set {
				_expandCollapseButtonNecessary = value;
				NotifyOfPropertyChange(() => ExpandCollapseButtonNecessary);
			}
		}

		/// <summary>
		/// Indicates if all nodes which are visible within the view are expanded or not.
		/// Updated when expanding/collapsing a node via UpdateIsAllExpanded()
		/// </summary>
		public bool IsAllExpanded {
			get { return _isAllExpanded; }
			set {
				_isAllExpanded = value;
				NotifyOfPropertyChange(() => IsAllExpanded);
			}
		}

		public IIoddItem SelectedItem {
			get { return _selectedItem; }
			set {
				if (Equals(value, _selectedItem)) {
					return;
				}

				_selectedItem = value;
				NotifyOfPropertyChange(() => SelectedItem);
			}
		}

		public bool Downloading => false;

		/// <summary>
		/// A node doesn't have a value of its own, so writing is not applicable.
		/// </summary>
		public string Access => string.Empty;

		/// <summary>
		/// A node doesn't have a value of its own, so this doesn't apply.
		/// </summary>
		public string Description => string.Empty;

		/// <summary>
		/// A node doesn't have a value of its own, so this doesn't apply.
		/// </summary>
		public RangeInfo RangeInfo => new UnknownRangeInfo();

		/// <summary>
		/// Specifies the presence of a collapse or expand button on the left side
		/// </summary>
		public bool IsExpanded {
			get { return _isExpanded; }
			set {
				if (value == _isExpanded) {
					return;
				}

				_isExpanded = value;
				UpdateIsAllExpanded();
				NotifyOfPropertyChange(() => IsExpanded);
				NotifyOfPropertyChange(() => ContextMenu);
			}
		}

		/// <summary>
		/// Children are created lazily on first access, so GenerateChildren in a subclass runs
		/// after that subclass's constructor, not during the base constructor.
		/// </summary>
		private RangeObservableCollection<IIoddItem> ChildrenInternal {
			get {
				if (_childrenInternal == null) {
					InitializeChildren();
				}

				return _childrenInternal;
			}
		}

		/// <summary>
		/// Contains all of the children of this tree item.
		/// Cannot be used to dynamically add or remove any children of this item!
		/// </summary>
		public ReadOnlyObservableCollection<IIoddItem> Children => new ReadOnlyObservableCollection<IIoddItem>(
			ChildrenInternal);

		private RangeObservableCollection<IIoddItem> VisibleChildrenInternal {
			get {
				if (_visibleChildrenInternal == null) {
					InitializeChildren();
				}
				return _visibleChildrenInternal;
			}
		}

		/// <summary>
		/// Contains all of the visible children of this node
		/// </summary>
		public ReadOnlyObservableCollection<IIoddItem> VisibleChildren => new ReadOnlyObservableCollection<IIoddItem>(VisibleChildrenInternal);

		public string IndexColumnText {
			get { return _indexColumnText; }
			set { Set(ref _indexColumnText, value); }
		}

		public bool ShowVariableDescription {
			get { return _showVariableDescription; }
			set { Set(ref _showVariableDescription, value); }
		}

		/// <summary>
		/// Releases the resources of this tree item.
		/// </summary>
		public virtual void Dispose() {
			// _childrenInternal is checked directly so that disposing never-opened nodes does not
			// generate their children.
			if (_childrenInternal != null) {
				_childrenInternal.CollectionChanged -= ChildrenInternalCollectionChanged;
				_childrenInternal.OfType<IHaveDynamicVisibility>().Apply(c => c.PropertyChanged -= HandleChildVisibilityChanged);
				_childrenInternal.OfType<IDisposable>().Apply(c => c.Dispose());
			}
		}

		/// <summary>
		/// Collapses all nodes
		/// </summary>
		public void Collapse() {
			IsExpanded = false;

			// ToArray takes a snapshot, because collapsing a child can change visibility and
			// VisibleChildren while the loop runs.
			foreach (var child in VisibleChildren.OfType<IIoddNodeItem>().ToArray()) {
				child.Collapse();
			}
		}

		/// <summary>
		/// Expands all nodes
		/// </summary>
		public void Expand() {
			IsExpanded = true;

			foreach (var child in VisibleChildren.OfType<IIoddNodeItem>().ToArray()) {
				child.Expand();
			}
		}

		/// <summary>
		/// Reads the values of all variables from the device.
		/// </summary>
		public virtual async Task ReadFromDeviceAsync() {
			// Children hidden at the start are remembered because reading a visible value can
			// change device state and make a hidden child visible.
			var invisibleChildren
				= new HashSet<IIoddItem>(Children.Except(VisibleChildren));

			var childrenToReadQueue = new Queue<IIoddItem>(VisibleChildren);

			// The loop runs in rounds. Each round reads the queued children in order, then queues
			// children that became visible during it, so a condition that unlocks a deeper child
			// is read too. It stops when a round reveals nothing new. Each child is read at most
			// once, because it is removed from the hidden set when queued.
			while (childrenToReadQueue.Any()) {
				foreach (var child in childrenToReadQueue.DequeueAll()) {
					if (child is IIoddParameterViewModel param) {
						await param.UpdateAsync();
					} else if (child is IoddNodeItemViewModel node) {
						await node.ReadFromDeviceAsync();
					}
				}

				// Process properties that became visible and have not yet been updated.
				var unprocessedButNowVisibleProperties = invisibleChildren
					.Where(x => x is IHaveDynamicVisibility d && d.IsVisible)
					.ToArray();

				foreach (var property in unprocessedButNowVisibleProperties) {
					childrenToReadQueue.Enqueue(property);
					invisibleChildren.Remove(property);
				}
			}
		}

		/// <summary>
		/// Writes the variables to the device.
		/// </summary>
		public void WriteToDevice() {
			var parameters = VisibleChildren.OfType<IIoddParameterViewModel>().ToArray();
			var nodes = VisibleChildren.OfType<IoddNodeItemViewModel>().ToArray();

			foreach (var param in parameters) {
				param.Download();
			}

			foreach (var node in nodes) {
				node.WriteToDevice();
			}
		}

		protected override List<ContextMenuItemViewModel> BuildContextMenu() {
			var items = base.BuildContextMenu();

			if (IsExpanded) {
				items.Add(new ContextMenuItemViewModel("Collapse", Collapse));
			} else {
				items.Add(new ContextMenuItemViewModel("Expand", Expand));
			}

			return items;
		}

		/// <summary>
		/// Generates all children of this node.
		/// Subclasses must use this method to add children to the tree.
		/// </summary>
		protected virtual IEnumerable<IIoddItem> GenerateChildren() {
			return Enumerable.Empty<IIoddItem>();
		}

		protected void AddChildren(IEnumerable<IIoddItem> items) {
			ChildrenInternal.AddRange(items);
		}

		protected void RemoveChildren(IEnumerable<IIoddItem> items) {
			ChildrenInternal.RemoveRange(items);
		}

		private void InitializeChildren() {
			_childrenInternal = new RangeObservableCollection<IIoddItem>();
			_visibleChildrenInternal = new RangeObservableCollection<IIoddItem>();
			_childrenInternal.CollectionChanged += ChildrenInternalCollectionChanged;

			_childrenInternal.AddRange(GetChildren());
		}

		/// <summary>
		/// ShowParentName is set once when the children are generated. Items added later through
		/// AddChildren do not get it.
		/// </summary>
		private IIoddItem[] GetChildren() {
			var children = GenerateChildren().ToArray();

			children
				.OfType<IIoddParameterViewModel>()
				.ForEach(x => x.ShowParentName = GetShowParentNameFlag(x));

			return children;
		}

		private bool GetShowParentNameFlag(IIoddParameterViewModel ioddItem)
		{
			if (string.IsNullOrEmpty(ioddItem.ParentName)) {
				return false;
			}

			if (string.IsNullOrEmpty(this.Name)) {
				return true;
			}

			var parentName = ioddItem.ParentName.Trim().ToUpperInvariant();
			var currentName = this.Name.Trim().ToUpperInvariant();

			// The parent prefix is shown unless this node's name already equals or contains the
			// parent name, ignoring case and surrounding spaces. For example, a node named "Low
			// Limit Settings" hides the parent name "low limit".
			return parentName != currentName && ! currentName.Contains(parentName);
		}

		private void ChildrenInternalCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Any child collection change rebuilds the order map and re-syncs the visible list, so
			// a duplicate item would break the dictionary keyed by item; this check rejects it
			// first with an InvalidDataException.
			if (_childrenInternal.Distinct().Count() != _childrenInternal.Count) {
				throw new InvalidDataException("All children have to be unique!");
			}

			// Maps each child to its position in the full list. SortedInsert uses it, so visible
			// children keep the order of Children however often they are hidden and shown again.
			_childrenOrderDict = _childrenInternal.ToDictionary(x => x, x => _childrenInternal.IndexOf(x));

			// Despite the names, this holds children not yet in the visible list, which are the
			// newly added ones, and the next line holds visible items no longer among the
			// children, which are the removed ones.
			var hiddenChildren = _childrenInternal.Except(_visibleChildrenInternal).ToArray();
			var visibleChildren = _visibleChildrenInternal.Except(_childrenInternal).ToArray();
			// New dynamic-visibility children are subscribed, and removed visible ones unsubscribed.
			// Removed hidden ones are unsubscribed by the handler on their next notification.
			hiddenChildren.OfType<IHaveDynamicVisibility>().Apply(x => x.PropertyChanged += HandleChildVisibilityChanged);
			visibleChildren.OfType<IHaveDynamicVisibility>().Apply(x => x.PropertyChanged -= HandleChildVisibilityChanged);

			visibleChildren.Apply(x => _visibleChildrenInternal.Remove(x));
			// Children without dynamic visibility are always shown. Dynamic ones are inserted only
			// when IsVisible is true at this moment; later changes come through
			// HandleChildVisibilityChanged.
			hiddenChildren
				.Where(c => !(c is IHaveDynamicVisibility d) || d.IsVisible)
				.Apply(c => _visibleChildrenInternal.SortedInsert(c, x => _childrenOrderDict[x]));
		}

		private void HandleChildVisibilityChanged(object sender, PropertyChangedEventArgs e) {
			if (!(sender is IIoddItem c) ||
				!(c is IHaveDynamicVisibility d) ||
				e.PropertyName != nameof(IHaveVisibility.IsVisible)) {
				return;
			}

			if (!_childrenOrderDict.ContainsKey(c)) {
				d.PropertyChanged -= HandleChildVisibilityChanged;
				return;
			}

			// The Contains checks make repeated IsVisible notifications harmless, so a child is
			// never inserted twice or removed when absent.
			if (d.IsVisible) {
				if (!_visibleChildrenInternal.Contains(c)) {
					_visibleChildrenInternal.SortedInsert(c, x => _childrenOrderDict[x]);
				}
			} else {
				if (_visibleChildrenInternal.Contains(c)) {
					Logger.Debug("Hiding " + c.Name + " in menu " + Name);
					_visibleChildrenInternal.Remove(c);
				}
			}
		}

		private void UpdateIsAllExpanded() {
			var root = this.Parent as IoddNodeItemViewModel;
			if (root == null) {
				return;
			}

			// This walks up the Parent chain to the topmost IoddNodeItemViewModel. If an ancestor
			// is of another type, root becomes null and nothing is updated.
			while (root?.Parent != null) {
				root = root.Parent as IoddNodeItemViewModel;
			}

			if (root == null) {
				return;
			}

			// A root with no visible children keeps its current IsAllExpanded, so an empty tree
			// does not switch the button state.
			if (!root.VisibleChildren.Any()) {
				return;
			}

			// Only the root's direct visible node children are checked. Deeper nodes affect
			// IsAllExpanded only through their own IsExpanded setter calls.
			foreach (var child in root.VisibleChildren.OfType<IIoddNodeItem>().ToArray()) {
				if (!child.IsExpanded) {
					root.IsAllExpanded = false;
					return;
				}
			}

			root.IsAllExpanded = true;
		}

		private void UpdateExpandCollapseButtonNecessary() {
			var root = this.Parent as IoddNodeItemViewModel;
			if (root == null) {
				return;
			}

			while (root?.Parent != null) {
				root = root.Parent as IoddNodeItemViewModel;
			}

			if (root != null) {
				root.ExpandCollapseButtonNecessary = true;
			}

		}
	}
}
