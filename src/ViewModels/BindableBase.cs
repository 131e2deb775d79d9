/*
 * Base for view models: SetProperty stores a new value and raises PropertyChanged with the
 * caller's property name, but returns false and raises nothing when the default equality comparer
 * finds the values equal.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace OMSIVariableListGenerator.ViewModels;

public class BindableBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected bool SetProperty<T>(ref T originalValue, T newValue, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(originalValue, newValue)) return false;

        originalValue = newValue;
        OnPropertyChanged(propertyName);
        return true;
    }

    private void OnPropertyChanged(string? propertyName) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
