using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// One store or restore button of a CANopen device's parameter block: the block's name, what the
    /// button does for it and whether it can be pressed.
    /// </summary>
    public abstract class ParameterBlockStepViewModel : PropertyChangedBase
    {
        private bool _isBusy;

        protected ParameterBlockStepViewModel(IParameterBlock parameterBlock, string text)
        {
            ParameterBlock = parameterBlock;
            Text = text;
        }

        public string Name => ParameterBlock.Name;

        public string Text { get; }

        public virtual bool CanExecute => false;

        public bool IsBusy
        {
            get => _isBusy;
            protected set
            {
                _isBusy = value;
                NotifyOfPropertyChange(nameof(IsBusy));
                NotifyOfPropertyChange(nameof(CanExecute));
            }
        }

        protected IParameterBlock ParameterBlock { get; }

        public virtual Task Execute() => Task.CompletedTask;
    }
}
