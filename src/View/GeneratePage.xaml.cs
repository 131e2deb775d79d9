/*
 * A page that hands itself to the app's DialogService when constructed, so that service can show
 * one-button message dialogs through ShowDialogAsync, and exposes a view model taken from the same
 * container.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using OMSIVariableListGenerator.Model;
using OMSIVariableListGenerator.Services;
using OMSIVariableListGenerator.ViewModels;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage.Pickers;
using Window = Microsoft.UI.Xaml.Window;

namespace OMSIVariableListGenerator.View;

public sealed partial class GeneratePage : Page
{
    public GeneratePage()
    {
        this.InitializeComponent();
        ((App)Application.Current).Container.GetService<DialogService>()!.Initialize(this);
    }

    public async Task<ContentDialogResult> ShowDialogAsync(string title, string message)
    {
        // XamlRoot comes from this page's content, so the dialog can only be shown after the page
        // is in the visual tree.
        ContentDialog dialog = new()
        {
            XamlRoot = Content.XamlRoot,
            Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style,
            Title = title,
            PrimaryButtonText = "OK",
            DefaultButton = ContentDialogButton.Primary,
            Content = message
        };

        // With only a primary button, the result is Primary, or None when dismissed.
        return await dialog.ShowAsync();
    }

    /// <summary>
    /// The ! only suppresses the nullable warning; an unregistered view model leaves this null.
    /// </summary>
    public GenerateViewModel ViewModel { get; } = ((App)Application.Current).Container.GetService<GenerateViewModel>()!;
}
