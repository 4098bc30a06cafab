/*
 * Wraps one content object with a title and a collapse state for display as a group. The collapse
 * state lives in a collapse-button view model, and changes to it are raised again as IsCollapsed.
 * The help-tip members pass through to the content when it implements IHaveHelpTip and fall back
 * to null or false when it does not. A handler on the content keeps Title in step with the
 * content's DisplayName and raises IsVisible again when the content's visibility changes.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.Controls.Buttons;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class GroupViewModel<T> : PropertyChangedBase, IDisposable, IHaveHelpTip, IGroupViewModel, IHaveDynamicVisibility where T : INotifyPropertyChanged
    {
        private T _content;
        private string _title;
        private bool _helpTipButtonIsEnabled = true;

        /// <summary>
        /// This constructor gives no content and sets up no collapse callback; assigning Content
        /// later hooks its PropertyChanged but does not install the IDynamicCollapsible callback.
        /// </summary>
        public GroupViewModel()
        {
            CollapseButtonVm.PropertyChanged += CollapseButtonVm_PropertyChanged;
        }

        public GroupViewModel(T groupContent, string title)
        {
            Content = groupContent;
            Title = title;
            CollapseButtonVm.PropertyChanged += CollapseButtonVm_PropertyChanged;
            if (Content is IDynamicCollapsible dynamicCollapsible)
            {
                // Lets the content collapse or expand its own group; Dispose sets the callback
                // back to null.
                dynamicCollapsible.SetCollapsedState = (isCollapsed) => IsCollapsed = isCollapsed;
            }
        }

        public PaneCollapseButtonViewModel CollapseButtonVm { get; } = new();
        public bool IsCollapseAnimated { get; set; } = true;
        /// <summary>
        /// Needs non-null content; with none, calling GetType throws a NullReferenceException.
        /// </summary>
        public Type ContentType => _content.GetType();
        public object GenericContent => _content;

        #region HELP TIP
        public IHelpTipService HelpTipService
        {
            get
            {
                if (Content is IHaveHelpTip iHaveHelpTip)
                {
                    return iHaveHelpTip.HelpTipService;
                }

                return null;
            }
            set
            {
                if (Content is IHaveHelpTip iHaveHelpTip)
                {
                    iHaveHelpTip.HelpTipService = value;
                }
            }
        }

        public string HelpId
        {
            get
            {
                if (Content is IHaveHelpTip iHaveHelpTip)
                {
                    return iHaveHelpTip.HelpId;
                }

                return null;
            }
            set
            {
                if (Content is IHaveHelpTip iHaveHelpTip)
                {
                    iHaveHelpTip.HelpId = value;
                }
            }
        }

        public bool HelpIsValid
        {
            get
            {
                if (Content is IHaveHelpTip iHaveHelpTip)
                {
                    return iHaveHelpTip.HelpIsValid;
                }

                return false;
            }
            set
            {
                if (Content is IHaveHelpTip iHaveHelpTip)
                {
                    iHaveHelpTip.HelpIsValid = value;
                }
            }
        }
        #endregion

        public T Content
        {
            get => _content;
            set
            {
                // Assigning the same content again does nothing, so its handler is never attached
                // twice.
                if (Equals(_content, value))
                {
                    return;
                }

                // The old content is unhooked before the field is replaced, so a removed content
                // no longer updates this group's Title or IsVisible.
                if (_content is not null)
                {
                    _content.PropertyChanged -= Content_PropertyChanged;
                }

                _content = value;
                NotifyOfPropertyChange(() => Content);
                if (_content is not null)
                {
                    _content.PropertyChanged += Content_PropertyChanged;
                }
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                NotifyOfPropertyChange(() => Title);
            }
        }

        /// <summary>
        /// The state is stored only in CollapseButtonVm. If that model raises its own change,
        /// IsCollapsed is notified a second time through CollapseButtonVm_PropertyChanged.
        /// </summary>
        public bool IsCollapsed
        {
            get => CollapseButtonVm.IsCollapsed;
            set
            {
                CollapseButtonVm.IsCollapsed = value;
                NotifyOfPropertyChange(nameof(IsCollapsed));
            }
        }

        /// <summary>
        /// False only when the help-tip button is off and the help is valid: for example,
        /// HelpTipButtonIsEnabled false and HelpIsValid true give false.
        /// </summary>
        public bool IsEnabled => HelpTipButtonIsEnabled || !HelpIsValid;

        public bool HelpTipButtonIsEnabled
        {
            get => _helpTipButtonIsEnabled;
            set
            {
                _helpTipButtonIsEnabled = value;
                // Only IsEnabled is notified, because bindings read the button state through it.
                NotifyOfPropertyChange(() => IsEnabled);
            }
        }

        /// <summary>
        /// Content that does not implement IHaveDynamicVisibility, or null content, counts as
        /// visible.
        /// </summary>
        public bool IsVisible => (Content as IHaveDynamicVisibility)?.IsVisible ?? true;

        public void Dispose()
        {
            if (_content is not null)
            {
                _content.PropertyChanged -= Content_PropertyChanged;
            }

            if (Content is IDynamicCollapsible dynamicCollapsible)
            {
                dynamicCollapsible.SetCollapsedState = null;
            }

            CollapseButtonVm.PropertyChanged -= CollapseButtonVm_PropertyChanged;
        }

        /// <summary>
        /// Setting Content to default goes through the setter, which unhooks the old content's
        /// handler.
        /// </summary>
        public void Clear()
        {
            Title = null;
            Content = default;
        }

        public void HelpTipButtonPressed(object args)
        {
            if (args is not HelpTipIconButton ibExpander)
            {
                return;
            }

            // The id shown comes from the pressed button, not from HelpId; with no help-tip
            // service nothing is shown.
            HelpTipService?.Show(ibExpander.HelptipId, ibExpander);
        }

        private void Content_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The title follows DisplayName only when the content is an IGroupContentViewModel;
            // other content keeps the title it was given.
            if (e.PropertyName == nameof(Caliburn.Micro.IHaveDisplayName.DisplayName) && sender is IGroupContentViewModel groupContent)
            {
                Title = groupContent.DisplayName;
            }

            if (sender is IHaveDynamicVisibility &&
                e.PropertyName == nameof(IHaveDynamicVisibility.IsVisible))
            {
                NotifyOfPropertyChange(nameof(IsVisible));
            }
        }

        private void CollapseButtonVm_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(CollapseButtonVm.IsCollapsed))
            {
                NotifyOfPropertyChange(() => IsCollapsed);
            }
        }
    }
}
