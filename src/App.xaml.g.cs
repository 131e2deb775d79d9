#pragma warning disable 1591

using Microsoft.Extensions.DependencyInjection;
using OMSIVariableListGenerator.Services;

namespace OMSIVariableListGenerator
{
    public partial class App : global::Microsoft.UI.Xaml.Application, global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider
    {
        private global::Microsoft.UI.Xaml.Window _window;

        public App()
        {
            InitializeComponent();
        }

public System.IServiceProvider Container { get; private set; }

protected override void OnLaunched(Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
{
    Container = RegisterServices();
            _window = new OMSIVariableListGenerator.View.MainWindow();

    _window.Activate();
}

    private static ServiceProvider RegisterServices()
    {
        var services = new ServiceCollection();
        services.AddSingleton<DialogService>();
        services.AddTransient<OMSIVariableListGenerator.ViewModels.GenerateViewModel>();

        return services.BuildServiceProvider();
    }
    }
}

#pragma warning restore 1591
