using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.CheckBox.ViewModel;

/// <summary>
/// Bindable base of the control view models; holds the title colours a control switches between.
/// </summary>
public class ControlBaseViewModel : BindableObject
{
    protected Color _titleColor;
    protected Color _successTitleColor;
    protected Color _errorTitleColor;

    /// <summary>
    /// Stores the value and raises PropertyChanged only when it differs; returns whether it did.
    /// </summary>
    protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
    {
        if (EqualityComparer<T>.Default.Equals(backingStore, value))
            return false;

        backingStore = value;
        OnPropertyChanged(propertyName);
        return true;
    }
}
