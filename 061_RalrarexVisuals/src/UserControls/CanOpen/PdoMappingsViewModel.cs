using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// The mappings of one TX PDO as the user edits them: the objects in the order they are mapped,
    /// each placed on the bytes it takes (a PDO carries eight), under the byte headers. Changes stay
    /// here until they are applied; revert goes back to what the device holds.
    /// </summary>
    public class PdoMappingsViewModel : PropertyChangedBase, IDisposable
    {
        public const int NumberOfBytes = 8;

        private readonly IEnumerable<PdoMappingItemViewModel> _allMappingItemViewModels;
        private readonly TxPdoConfiguration _configuration;
        private List<PdoMappingItemViewModel> _mappedByDevice = new();

        public PdoMappingsViewModel(TxPdoConfiguration configuration, IEnumerable<PdoMappingItemViewModel> allMappingItemViewModels)
        {
            _configuration = configuration;
            _allMappingItemViewModels = allMappingItemViewModels;
            ByteItemViewModels = Enumerable.Range(0, NumberOfBytes).Select(i => new ByteItemViewModel(i)).ToList();
            RevertChanges();
        }

        public event EventHandler MappingsChanged;

        public IReadOnlyList<ByteItemViewModel> ByteItemViewModels { get; }

        public ObservableCollection<MappingGridItemViewModel> MappedItemViewModels { get; } = new();

        /// <summary>
        /// The byte headers and the mapped objects, as the grid lays them out.
        /// </summary>
        public IEnumerable<IGridItemViewModel> GridItemViewModels => ByteItemViewModels.Cast<IGridItemViewModel>().Concat(MappedItemViewModels);

        public bool IsStaticPdoMapping => _configuration.IsStaticPdoMapping;

        public int UsedBytes => MappedItemViewModels.Sum(x => x.ColumnSpan);

        /// <summary>
        /// True when the objects mapped here differ from those the device holds.
        /// </summary>
        public bool AnyChanges => !MappedItemViewModels.Select(x => x.MappingItemViewModel).SequenceEqual(_mappedByDevice);

        /// <summary>
        /// A static mapping takes nothing; otherwise the object must fit into the bytes left and the
        /// PDO must have a mapping entry left.
        /// </summary>
        public bool CanAdd(PdoMappingItemViewModel item)
        {
            return !_configuration.IsStaticPdoMapping
                   && MappedItemViewModels.Count < _configuration.NumberOfMappableItems
                   && UsedBytes + item.NumberOfBytes <= NumberOfBytes;
        }

        /// <summary>
        /// Maps the object behind the others; an object that does not fit is not added.
        /// </summary>
        public void Add(PdoMappingItemViewModel item)
        {
            if (!CanAdd(item))
            {
                return;
            }

            AddGridItem(item);
            OnMappingsChanged();
        }

        /// <summary>
        /// Shows the objects the device holds again; a mapping naming no mappable object is left
        /// out.
        /// </summary>
        public void RevertChanges()
        {
            ClearGridItems();
            _mappedByDevice = _configuration.Mappings
                .Select(m => _allMappingItemViewModels.FirstOrDefault(i => i.Matches(m)))
                .Where(i => i != null)
                .ToList();
            _mappedByDevice.ForEach(AddGridItem);
            OnMappingsChanged();
        }

        public void Dispose()
        {
            ClearGridItems();
        }

        private void AddGridItem(PdoMappingItemViewModel item)
        {
            var gridItem = new MappingGridItemViewModel(item, UsedBytes);
            gridItem.Removed += GridItem_Removed;
            MappedItemViewModels.Add(gridItem);
        }

        private void ClearGridItems()
        {
            foreach (var gridItem in MappedItemViewModels)
            {
                gridItem.Removed -= GridItem_Removed;
            }

            MappedItemViewModels.Clear();
        }

        /// <summary>
        /// The objects behind the removed one move up to close the gap.
        /// </summary>
        private void GridItem_Removed(object sender, EventArgs e)
        {
            var gridItem = (MappingGridItemViewModel)sender;
            gridItem.Removed -= GridItem_Removed;
            MappedItemViewModels.Remove(gridItem);

            var column = 0;
            foreach (var item in MappedItemViewModels)
            {
                item.Column = column;
                column += item.ColumnSpan;
            }

            OnMappingsChanged();
        }

        private void OnMappingsChanged()
        {
            NotifyOfPropertyChange(nameof(GridItemViewModels));
            NotifyOfPropertyChange(nameof(UsedBytes));
            NotifyOfPropertyChange(nameof(AnyChanges));
            MappingsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
