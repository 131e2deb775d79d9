/*
 * Forwards dialog requests to a GeneratePage registered through Initialize; before registration,
 * calls return the default ContentDialogResult without showing anything.
 */
using Microsoft.UI.Xaml.Controls;
using OMSIVariableListGenerator.View;

namespace OMSIVariableListGenerator.Services;

public class DialogService
{
    GeneratePage? _generatePage;

    public void Initialize(GeneratePage generatePage)
    {
        _generatePage = generatePage;
    }

    public async Task<ContentDialogResult> ShowGeneratePageDialogAsync(string title, string message)
    {
        return _generatePage is not null ? await _generatePage.ShowDialogAsync(title, message) : default;
    }
}
