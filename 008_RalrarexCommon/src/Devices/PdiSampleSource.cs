/*
 * Base for sample sources fed by one process variable. It listens to the variable's
 * PropertyChanged, and when "Value" changes it passes the elapsed seconds from SampleManager and
 * the variable to the subclass's ValueChanged, which raises the sample.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.Devices.IoLink.ProcessVariableSpecialisation;
using Ralrarex.Common.Sampling;

namespace Ralrarex.Common.Devices
{
    public abstract class PdiSampleSource<Ty> : SampleSourceBase<double, Ty>
    {
        private ProcessVariable _processVariable;

        /// <summary>
        /// The name is read with a null-conditional, so a null variable reaches the check below and
        /// throws ArgumentNullException.
        /// </summary>
        protected PdiSampleSource(ProcessVariable processVariable) : base(processVariable?.Name)
        {
            ProcessVariable = processVariable ?? throw new ArgumentNullException(nameof(processVariable));
        }


        protected abstract void ValueChanged(double seconds, ProcessVariable pv);

        public ProcessVariable ProcessVariable
        {
            get { return _processVariable; }
            // Moves the subscription from the old variable to the new one, so at most one variable
            // feeds this source. Setting null leaves none.
            set
            {
                if (ProcessVariable != null)
                {
                    ProcessVariable.PropertyChanged -= ProcessVariable_PropertyChanged;
                }
                _processVariable = value;
                if (ProcessVariable != null)
                {
                    ProcessVariable.PropertyChanged += ProcessVariable_PropertyChanged;
                }
            }
        }

        private void ProcessVariable_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Other property changes are ignored. The timestamp is taken when the notification
            // arrives.
            if ("Value".Equals(args.PropertyName))
            {
                var pv = sender as ProcessVariable;

                if (pv != null)
                {
                    ValueChanged(SampleManager.GetElapsedSeconds(), pv);
                }
            }
        }

    }
}
