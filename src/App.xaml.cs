/*
 * Starts the WinUI app: on launch it builds the dependency injection container, exposes it through
 * Container, then creates and activates the main window.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using OMSIVariableListGenerator.Services;
using OMSIVariableListGenerator.View;
using OMSIVariableListGenerator.ViewModels;

namespace OMSIVariableListGenerator;

public partial class App : Application
{
    private Window? _window;

    public App()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Stays null until OnLaunched assigns it.
    /// </summary>
    public IServiceProvider Container { get; private set; } = null!;

    protected override void OnLaunched(LaunchActivatedEventArgs args)
    {
        // Built before the window is created, so Container is already set when MainWindow is
        // constructed.
        Container = RegisterServices();
        _window = new MainWindow();

        _window.Activate();
    }

    private static ServiceProvider RegisterServices()
    {
        var services = new ServiceCollection();
        services.AddSingleton<DialogService>();
        services.AddTransient<GenerateViewModel>();

        return services.BuildServiceProvider();
    }
}
