using System.Windows;

namespace Ralrarex.Ui;

/// <summary>
/// The desktop program; its bootstrapper builds the container and shows the shell at start.
/// </summary>
public partial class App : Application
{
    private readonly AppBootstrapper _bootstrapper;

    public App()
    {
        InitializeComponent();
        _bootstrapper = new AppBootstrapper();
    }
}
