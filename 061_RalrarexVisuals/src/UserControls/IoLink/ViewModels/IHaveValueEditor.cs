/*
 * Exposes a value editor, plus an asynchronous update and a synchronous download operation for the
 * item.
 */
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IHaveValueEditor
    {
        ValueViewModel ValueEditor { get; }
        Task UpdateAsync();
        void Download();
    }
}
