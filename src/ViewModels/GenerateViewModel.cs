/*
 * Backs the generate page: the exposed commands pick OSC script files, parse each into a
 * ScriptFile for the selected object type, and hand the loaded ScriptFiles to VarlistHelper for
 * generation, optionally clearing the list or copying a configuration text to the clipboard
 * afterwards. Results and errors are reported through the shared DialogService, and InfoBarOpen
 * signals whether duplicate variables exist across the loaded scripts.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using OMSIVariableListGenerator.Helpers;
using OMSIVariableListGenerator.Model;
using OMSIVariableListGenerator.Services;
using OMSIVariableListGenerator.View;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace OMSIVariableListGenerator.ViewModels;

public class GenerateViewModel : BindableBase
{
    ObjectType _selectedObjectType;
    ObservableCollection<ScriptFile> _scriptFiles = [];
    bool _infoBarOpen;
    readonly DialogService _dialogService;

    public ObjectType[] ObjectTypes =
        (ObjectType[])Enum.GetValues(typeof(ObjectType));

    public ObjectType SelectedObjectType
    {
        get => _selectedObjectType;
        set => SetProperty(ref _selectedObjectType, value);
    }

    public ObservableCollection<ScriptFile> ScriptFiles
    {
        get => _scriptFiles;
        set => SetProperty(ref _scriptFiles, value);
    }

    public bool InfoBarOpen
    {
        get => _infoBarOpen;
        set => SetProperty(ref _infoBarOpen, value);
    }

    public ICommand SelectScriptsCommand { get; }
    public ICommand GenerateScriptsCommand { get; }
    public ICommand GenerateAndClearScriptsCommand { get; }
    public ICommand GenerateAndCopyCommand { get; }
    public ICommand GenerateSingleCommand { get; }
    public ICommand ClearScriptsCommand { get; }

    public GenerateViewModel(DialogService dialogService)
    {
        _dialogService = dialogService;
        SelectScriptsCommand = new RelayCommand(SelectScripts);
        GenerateScriptsCommand = new RelayCommand(GenerateVarlists);
        GenerateAndClearScriptsCommand = new RelayCommand(GenerateAndClearScripts);
        GenerateAndCopyCommand = new RelayCommand(GenerateAndCopyScripts);
        GenerateSingleCommand = new RelayCommand(GenerateSingleVarlist);
        ClearScriptsCommand = new RelayCommand(ClearScripts);
    }

    /// <summary>
    /// Files already loaded under the same full path are skipped, and a file that fails to parse is
    /// reported and skipped without stopping the others. The object type is read at parse time, so
    /// changing it later does not reparse loaded scripts.
    /// </summary>
    async void SelectScripts()
    {
        FileOpenPicker picker = new();
        InitializeWithWindow.Initialize(picker, WindowNative.GetWindowHandle(MainWindow.Instance));
        picker.ViewMode = PickerViewMode.List;
        picker.SuggestedStartLocation = PickerLocationId.Desktop;
        picker.FileTypeFilter.Add(".osc");

        IReadOnlyList<Windows.Storage.StorageFile>? files = await picker.PickMultipleFilesAsync();
        InfoBarOpen = false;

        // Nothing is reloaded or counted when the picker returns no files, though the info bar has
        // already been closed.
        if (files.Count > 0)
        {
            foreach (Windows.Storage.StorageFile file in files)
            {
                if (ScriptFiles.Where(x => x.FullFilePath == file.Path).Any()) continue;

                try
                {
                    ScriptFiles.Add(ScriptFile.CreateScript(file.Path, _selectedObjectType));
                }
                catch (Exception e)
                {
                    await _dialogService.ShowGeneratePageDialogAsync("An error occured",
                        $"Could not parse script file {file.DisplayName}: {e.Message}");
                }
            }

            // The duplicate check and the final count run over all loaded scripts, not only the
            // ones just picked; the count includes duplicates.
            IEnumerable<Variable> variables = ScriptFiles.SelectMany(list => list);
            IEnumerable<Variable> allDuplicatedVariables = variables.GroupBy(obj => new
            {
                obj.Name,
                obj.Type
            }).Where(group => group.Count() > 1).SelectMany(group => group);

            if (allDuplicatedVariables.Any())
            {
                InfoBarOpen = true;

                HashSet<(string, VariableType)> foundDuplicates = [];
                // The first occurrence of each name and type, in file load order, stays unmarked
                // and every later one is flagged: with door in three scripts, the second and third
                // get IsDuplicate. Flags already set are never cleared here.
                foreach (Variable allDuplicatedVariable in allDuplicatedVariables)
                {
                    if (foundDuplicates.Contains((allDuplicatedVariable.Name, allDuplicatedVariable.Type)))
                        allDuplicatedVariable.IsDuplicate = true;
                    else
                        foundDuplicates.Add((allDuplicatedVariable.Name, allDuplicatedVariable.Type));
                }
            }

            await Task.Delay(750);
            await _dialogService.ShowGeneratePageDialogAsync("Scripts parsed successfully",
                $"A total of {variables.Count()} variables are now loaded.");
        }
    }

    /// <summary>
    /// Clears the list even when generation failed, because GenerateVarlistsAsync reports errors
    /// itself and does not throw.
    /// </summary>
    async void GenerateAndClearScripts()
    {
        await GenerateVarlistsAsync();
        ClearScripts();
    }

    async void GenerateAndCopyScripts()
    {
        VarlistGenerationResult? result = await GenerateVarlistsAsync();

        // A null result means generation threw and was already reported, so nothing is copied.
        if (result == null) return;

        DataPackage dataPackage = new();
        dataPackage.SetText(VarlistHelper.CreateConfiguration(_scriptFiles, result));
        Clipboard.SetContent(dataPackage);
    }

    async void GenerateSingleVarlist() => await GenerateVarlistsAsync(false);

    async void GenerateVarlists() => await GenerateVarlistsAsync();

    /// <summary>
    /// Returns null when VarlistHelper throws; the error dialog is awaited before returning, so
    /// callers continue only after it closes. The single-varlist command passes false for
    /// splitFiles.
    /// </summary>
    async Task<VarlistGenerationResult?> GenerateVarlistsAsync(bool splitFiles = true)
    {
        VarlistGenerationResult? result = null;
        try
        {
            result = await VarlistHelper.GenerateVarlist(_scriptFiles, splitFiles);
            await _dialogService.ShowGeneratePageDialogAsync("Successfully created files",
                $"Created {result.GeneratedFloatVarlists.Count} varlists and {result.GeneratedStringVarlists.Count} stringvarlists.");
        }
        catch (Exception e)
        {
            await _dialogService.ShowGeneratePageDialogAsync("An error occured",
                $"Could not generate varlist files: {e.Message}");
        }

        return result;
    }

    void ClearScripts()
    {
        InfoBarOpen = false;
        ScriptFiles.Clear();
    }
}

/// <summary>
/// Wraps an action as an ICommand; with no canExecute delegate it is always executable, and
/// CanExecuteChanged fires only when RaiseCanExecuteChanged is called.
/// </summary>
public class RelayCommand(Action action, Func<bool>? canExecute = null) : ICommand
{
    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter) => canExecute?.Invoke() ?? true;
    public void Execute(object? parameter) => action.Invoke();

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}
