/*
 * Shows the details of one selected event status code in the left pane while an EventDocViewModel
 * is the active document. ShowDetails is the entry point: it copies the three general category
 * values as text, lets SetCategoryProperties choose one of the position, environment or info flags
 * and a header, and then builds a new detail view model for that category from the status code's
 * detailed info. EventSelected is set last and is never reset in this class. Detail view models
 * for categories not shown are not cleared; they keep whatever an earlier event put there.
 */
#region Using Directives

using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Events.SubDocs;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;
using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin.Groups;

#endregion

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events
{
    public class EventDetailsGroupViewModel : GroupContentViewModelBase, IShowHogEventDetails
    {
        #region member fields

        /// <summary>
        /// Replaced by SetupEnvironmentCategory for each environment event; it keeps its last value
        /// while events of other categories are shown.
        /// </summary>
        private EnvironmentDetailsViewModel _environmentDetailsViewModel;

        private string _errorWarning;

        /// <summary>
        /// False until the first ShowDetails call completes.
        /// </summary>
        private bool _eventSelected;

        private InfoDetailsViewModel _infoDetailsViewModel;

        /// <summary>
        /// Chosen by SetCategoryProperties. It keeps the previous event's text when the new
        /// category has none of the four flags set.
        /// </summary>
        private string _infoSpecificGroupHeader;

        private string _initStartup;

        private bool _isEnvironmentCategory;

        private bool _isInfoCategory;

        private bool _isPositionCategory;

        private string _persistence;

        private PositionDetailsViewModel _positionDetailsViewModel;

        #endregion

        #region UI properties

        public EnvironmentDetailsViewModel EnvironmentDetailsViewModel
        {
            get => _environmentDetailsViewModel;
            set => Set(ref _environmentDetailsViewModel, value);
        }

        public PositionDetailsViewModel PositionDetailsViewModel
        {
            get => _positionDetailsViewModel;
            set => Set(ref _positionDetailsViewModel, value);
        }

        #endregion

        #region overrides of GroupViewModelBase

        public override string DisplayName => GroupTitles.EventDetails;
        
        /// <summary>
        /// Orders this group among the left-pane groups; HistogramSelectionGroupViewModel uses 2.
        /// </summary>
        public override int SortingIndex => 1;

        #endregion

        #region UI properties

        public bool EventSelected
        {
            get => _eventSelected;
            set => Set(ref _eventSelected, value);
        }

        public bool IsPositionCategory
        {
            get => _isPositionCategory;
            set => Set(ref _isPositionCategory, value);
        }

        public bool IsEnvironmentCategory
        {
            get => _isEnvironmentCategory;
            set => Set(ref _isEnvironmentCategory, value);
        }

        public bool IsInfoCategory
        {
            get => _isInfoCategory;
            set => Set(ref _isInfoCategory, value);
        }

        public string Persistence
        {
            get => _persistence;
            set => Set(ref _persistence, value);
        }

        public string InitStartup
        {
            get => _initStartup;
            set => Set(ref _initStartup, value);
        }

        public string ErrorWarning
        {
            get => _errorWarning;
            set => Set(ref _errorWarning, value);
        }

        public string InfoSpecificGroupHeader
        {
            get => _infoSpecificGroupHeader;
            set => Set(ref _infoSpecificGroupHeader, value);
        }

        public InfoDetailsViewModel InfoDetailsViewModel
        {
            get => _infoDetailsViewModel;
            set => Set(ref _infoDetailsViewModel, value);
        }


        /// <summary>
        /// statusCode and its EventCategory are dereferenced without checks, so a null for either
        /// throws before any property changes.
        /// </summary>
        public void ShowDetails(EventStatusCode statusCode)
        {
            Persistence = statusCode.EventCategory.EventPersistence.ToString();
            InitStartup = statusCode.EventCategory.InitializationStartup.ToString();
            ErrorWarning = statusCode.EventCategory.ErrorWarning.ToString();

            // This call must come before the three checks below, because they read the category
            // flags it sets.
            SetCategoryProperties(statusCode.EventCategory);

            // The "as" cast yields null when the detail object does not match the category. The
            // info, position and environment views then stay empty.
            if (IsInfoCategory) SetupInfoCategory(statusCode.EventDetailedInfo as InfoCategoryDetails);
            if (IsPositionCategory) SetupPositionCategory(statusCode.EventDetailedInfo as Position10CategoryDetails);
            if (IsEnvironmentCategory) SetupEnvironmentCategory(statusCode.EventDetailedInfo as ApplicationEnvironmentCategoryDetails);

            // Set only after all category values and detail view models are in place.
            EventSelected = true;
        }

        #endregion

        #region overrides of GroupContentViewModelBase

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored; only the document type decides.
            return doc is EventDocViewModel;
        }

        #endregion



        #region Initializations

        private void SetupEnvironmentCategory(ApplicationEnvironmentCategoryDetails environmentDetails)
        {
            EnvironmentDetailsViewModel = new EnvironmentDetailsViewModel(environmentDetails);
        }

        private void SetupPositionCategory(Position10CategoryDetails positionDetails)
        {
            PositionDetailsViewModel = new PositionDetailsViewModel(positionDetails);
        }

        private void SetupInfoCategory(InfoCategoryDetails infoDetails)
        {
            InfoDetailsViewModel = new InfoDetailsViewModel(infoDetails);
        }

        /// <summary>
        /// The four checks run in order, and each later match overwrites what an earlier one set.
        /// So when several bits are set, Info wins over ApplicationEnvironment, which wins over
        /// Position1 and Position0. For example, Position0 and Info both true gives "Event specific
        /// info" with only IsInfoCategory true. When no bit is set, the flags and header keep the
        /// values from the previous event.
        /// </summary>
        private void SetCategoryProperties(EventCategory category)
        {
            if (category.Position0)
            {
                InfoSpecificGroupHeader = "Position 0 specific info";
                IsInfoCategory = false;
                IsEnvironmentCategory = false;
                IsPositionCategory = true;
            }

            // Position 0 and Position 1 share the same position flag and the same detail type;
            // only the header text tells them apart.
            if (category.Position1)
            {
                InfoSpecificGroupHeader = "Position 1 specific info";
                IsInfoCategory = false;
                IsEnvironmentCategory = false;
                IsPositionCategory = true;
            }

            if (category.ApplicationEnvironment)
            {
                InfoSpecificGroupHeader = "Application environment specific info";
                IsInfoCategory = false;
                IsEnvironmentCategory = true;
                IsPositionCategory = false;
            }

            if (category.Info)
            {
                InfoSpecificGroupHeader = "Event specific info";
                IsInfoCategory = true;
                IsEnvironmentCategory = false;
                IsPositionCategory = false;
            }
        }

        #endregion
    }
}
