/*
 * A side bar entry that runs an action on a left-button release instead of becoming the selected
 * item, and that can be found by its string Id.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class SideBarCommandItemViewModel : SideBarItemViewModel
    {
        private readonly Action _command;

        /// <summary>
        /// The base receives no active icon, no tooltip (so the label is used) and a null selection
        /// action; the MouseUp override never calls the base version, so that action is never
        /// awaited.
        /// </summary>
        public SideBarCommandItemViewModel( string id, ImageSource icon, string label, object userData, Action command ) :
            base( icon, null, label, userData, null, null )
        {
            Id = id;
            _command = command;
        }

        public string Id { get; }

        public void Invoke()
        {
            // A null action makes Invoke do nothing.
            _command?.Invoke();
        }

        public override Task MouseUp( MouseButtonEventArgs e )
        {
            if(e.ChangedButton == MouseButton.Left)
            {
                Invoke();
            }

            return Task.CompletedTask;
        }
    }
}
