using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using OMSIVariableListGenerator.ViewModels;
using WinRT.Interop;

namespace OMSIVariableListGenerator.View;

public sealed partial class MainWindow : Window
{
    /// <summary>
    ///     Static instance of the Window. This is later used for certain pickers that rely on window handles.
    /// </summary>
    public static MainWindow Instance { get; private set; }

    public MainWindow()
    {
        InitializeComponent();

        // With content extended into the title bar, SetTitleBar gives the window an element to
        // drag it by.
        ExtendsContentIntoTitleBar = true;
        SetTitleBar(AppTitleBar);

        // Must be set before any picker asks for the window handle.
        Instance = this;
        contentFrame.Navigate(typeof(GeneratePage));
        AppWindow.Resize(new(650, 900));
    }
}
