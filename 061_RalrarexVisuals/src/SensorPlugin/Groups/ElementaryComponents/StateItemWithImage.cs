/*
 * A state item that pairs a title with an enum flag and an image path; the title is fixed at
 * construction, while the flag and image source can be replaced later.
 */
using System;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    public class StateItemWithImage : IStateItemWithImage
    {
        public StateItemWithImage(string title, Enum flag, string imageSource)
        {
            Title = title;
            Flag = flag;
            ImageSource = imageSource;
        }

        public string Title { get; }

        public Enum Flag { get; set; }

        public string ImageSource { get; set; }
    }
}
