/*
 * Both constructors meet in the content constructor, which fixes the window size from the size
 * preset and picks the button list once. A click goes through ButtonClicked, which records Result
 * and then closes through TryCloseAsync. TryCloseAsync raises _closingFromCode so that
 * CanCloseAsync lets a close from code through even while DisableClosingFromUi holds. Activation
 * and deactivation are passed on to the content before the screen's own handling runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Ralrarex.Visuals.Dialogs
{
    /// <summary>
    /// A dialog with a title, a message or a content view model, and a row of buttons: the content's
    /// own buttons (IHaveOwnDialogButtons), else the default button set. A button sets Result and
    /// closes the dialog with it, running its action before or after closing as the button says.
    /// The size preset gives the window's starting (and smallest) size; 0 leaves it to the content.
    /// </summary>
    public class DialogViewModel : Screen
    {
        /// <summary>
        /// True only while TryCloseAsync runs, so CanCloseAsync can tell a close from code apart
        /// from one started by the window.
        /// </summary>
        private bool _closingFromCode;

        private bool _isWidthResizeable;
        private bool _isHeightResizeable;

        /// <summary>
        /// The cast to object selects the content constructor; a bare null would bind to this
        /// string overload again.
        /// </summary>
        public DialogViewModel(string title, string message, DialogSize size = DialogSize.Small, DefaultButtons defaultButtons = DefaultButtons.Ok)
            : this(title, (object)null, size, defaultButtons)
        {
            Message = message;
        }

        public DialogViewModel(string title, object content, DialogSize size = DialogSize.Small, DefaultButtons defaultButtons = DefaultButtons.Ok)
        {
            DisplayName = title;
            Content = content;
            Size = size;
            (WindowWidth, WindowHeight) = GetDimensions(size);
            // Content that brings its own buttons wins, and defaultButtons is then ignored.
            DialogButtonDefinitions = content is IHaveOwnDialogButtons ownButtons
                ? ownButtons.DialogButtonDefinitions
                : CreateDefaultButtons(defaultButtons);
        }

        public string Title => DisplayName;

        public string Message { get; }

        public bool HasMessage => !string.IsNullOrEmpty(Message);

        public object Content { get; }

        public DialogSize Size { get; }

        public double WindowWidth { get; }

        public double WindowHeight { get; }

        public bool IsWidthResizeable
        {
            get => _isWidthResizeable;
            set => Set(ref _isWidthResizeable, value);
        }

        public bool IsHeightResizeable
        {
            get => _isHeightResizeable;
            set => Set(ref _isHeightResizeable, value);
        }

        public List<DialogButtonDefinition> DialogButtonDefinitions { get; }

        /// <summary>
        /// When set, neither the window nor its buttons close the dialog; only its owner's code does
        /// (<see cref="TryCloseAsync"/>).
        /// </summary>
        public bool DisableClosingFromUi { get; set; }

        /// <summary>
        /// The result of the button that closed the dialog; null until then.
        /// </summary>
        public bool? Result { get; private set; }

        public async Task ButtonClicked(DialogButtonDefinition button)
        {
            // A null or disabled button, or any button while closing from the UI is disabled, does
            // nothing and leaves Result unchanged.
            if (button == null || !button.IsEnabled || DisableClosingFromUi)
            {
                return;
            }

            // Result is set before closing, so it already holds the button's value when the close
            // runs.
            Result = button.Result;
            if (button.CloseBeforeActionInvocation)
            {
                // The action runs after this await whether or not the close was allowed.
                await TryCloseAsync(button.Result);
                button.InvokeAction();
                return;
            }

            button.InvokeAction();
            await TryCloseAsync(button.Result);
        }

        public override async Task TryCloseAsync(bool? dialogResult = null)
        {
            // The finally clears the flag even when the base close throws, so later window closes
            // are still checked.
            _closingFromCode = true;
            try
            {
                await base.TryCloseAsync(dialogResult);
            }
            finally
            {
                _closingFromCode = false;
            }
        }

        public override Task<bool> CanCloseAsync(CancellationToken cancellationToken = default)
        {
            // With DisableClosingFromUi set, the window's close button gets false, while
            // TryCloseAsync gets true because the flag is raised.
            return Task.FromResult(!DisableClosingFromUi || _closingFromCode);
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // The content is activated before the screen itself, and on deactivation it is handled
            // first as well.
            if (Content is IActivate activate)
            {
                await activate.ActivateAsync(cancellationToken);
            }

            await base.OnActivateAsync(cancellationToken);
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if (Content is IDeactivate deactivate)
            {
                await deactivate.DeactivateAsync(close, cancellationToken);
            }

            (Content as IDialogContent)?.OnDeactivate();
            await base.OnDeactivateAsync(close, cancellationToken);
        }

        /// <summary>
        /// SmallWidthVariableHeight gives (400, 0): a fixed width of 400 and a height of 0 that
        /// leaves it to the content. An unknown preset gives (0, 0).
        /// </summary>
        private static (double Width, double Height) GetDimensions(DialogSize size) => size switch
        {
            DialogSize.Small => (400, 200),
            DialogSize.SmallWidthVariableHeight => (400, 0),
            DialogSize.Medium => (600, 400),
            DialogSize.Large => (800, 600),
            DialogSize.XLarge => (1000, 700),
            DialogSize.XxLarge => (1200, 800),
            _ => (0, 0)
        };

        /// <summary>
        /// Cancel, Close, No and the second button of each pair give false. An unknown value gives
        /// an empty list, so the dialog shows no buttons.
        /// </summary>
        private static List<DialogButtonDefinition> CreateDefaultButtons(DefaultButtons buttons) => buttons switch
        {
            DefaultButtons.Ok => new List<DialogButtonDefinition> { new("OK", result: true) },
            DefaultButtons.Cancel => new List<DialogButtonDefinition> { new("Cancel", result: false) },
            DefaultButtons.Close => new List<DialogButtonDefinition> { new("Close", result: false) },
            DefaultButtons.OkAndCancel => new List<DialogButtonDefinition> { new("OK", result: true), new("Cancel", result: false) },
            DefaultButtons.YesAndNo => new List<DialogButtonDefinition> { new("Yes", result: true), new("No", result: false) },
            DefaultButtons.RemoveAndCancel => new List<DialogButtonDefinition> { new("Remove", result: true), new("Cancel", result: false) },
            _ => new List<DialogButtonDefinition>()
        };
    }
}
