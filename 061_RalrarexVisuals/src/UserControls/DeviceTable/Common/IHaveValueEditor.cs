using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface IHaveValueEditor
    {
        /// <summary>
        /// Editor holding the displayed value that device responses update.
        /// </summary>
        ValueViewModel ValueEditor { get; }

        /// <summary>
        ///     Returns a task that completes when the upload has finished. This is typically called after the user has changed a
        ///     value. If the device responds with a different value, this is expected to (eventually) update the given
        ///     <see cref="ValueEditor" />.
        /// </summary>
        Task UpdateAsync();

        /// <summary>
        /// Download runs synchronously, unlike UpdateAsync which returns a task to await.
        /// </summary>
        void Download();
    }
}
