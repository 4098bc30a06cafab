/*
 * Grid cell that shows its content through the IodGridButtonValueTemplate and runs a
 * caller-supplied action when its button command fires.
 */
using System;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class IodGridButtonCellViewModel : GridViewCellViewModel, IIodGridValueCellViewModel
    {
        public IodGridButtonCellViewModel(DataItemBase dataItem, object content, Action buttonAction) : 
            base(content, "IodGridButtonValueTemplate")
        {
            DataItem = dataItem;
            // The null check happens at run time, so a missing action makes the command do
            // nothing.
            ButtonCommand = new ActionCommand(() => buttonAction?.Invoke());
        }

        public ActionCommand ButtonCommand { get; }
        public DataItemBase DataItem { get; set; }
    }
}
