using System;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Deactivates (closes) by itself once the given time has passed, unless the token is canceled
    /// first; a self-closing dialog given it as a parent closes then.
    /// </summary>
    public class TimedDeactivate : IDeactivate
    {
        public TimedDeactivate(TimeSpan timeout, CancellationToken cancellationToken = default)
        {
            Task.Delay(timeout, cancellationToken)
                .ContinueWith(_ => DeactivateAsync(true), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public event EventHandler<DeactivationEventArgs> AttemptingDeactivation;

        public event AsyncEventHandler<DeactivationEventArgs> Deactivated;

        public async Task DeactivateAsync(bool close, CancellationToken cancellationToken = default)
        {
            var eventArgs = new DeactivationEventArgs { WasClosed = close };
            AttemptingDeactivation?.Invoke(this, eventArgs);
            await (Deactivated?.Invoke(this, eventArgs) ?? Task.CompletedTask);
        }
    }
}
