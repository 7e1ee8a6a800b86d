/*
 * Holds the bindable state of one answer checkbox and derives the color of its title from that
 * state. Setting IsEnabled, IsCorrect or IsWrong recomputes TitleColor through UpdateTitleColor.
 * The other properties only store their value through SetProperty.
 */
using System;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.CheckBox.ViewModel;

public class BindableCheckBoxViewModel : ControlBaseViewModel
{
    private Guid _cardAnswerId;
    private bool _isEnabled;
    private bool _isChecked;
    private bool _isCorrect;
    private bool _isWrong;
    private bool _isAnswerCorrect;
    private string _menuTitle;

    public Guid CardAnswerId
    {
        get => _cardAnswerId;
        set => SetProperty(ref _cardAnswerId, value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set
        {
            // The color is recomputed on every set, whether or not the value changed.
            SetProperty(ref _isEnabled, value);
            UpdateTitleColor();
        }
    }

    public bool IsChecked
    {
        get => _isChecked;
        set => SetProperty(ref _isChecked, value);
    }

    public bool IsCorrect
    {
        get => _isCorrect;
        set
        {
            SetProperty(ref _isCorrect, value);
            UpdateTitleColor();
        }
    }

    public bool IsWrong
    {
        get => _isWrong;
        set
        {
            SetProperty(ref _isWrong, value);
            UpdateTitleColor();
        }
    }

    public bool IsAnswerCorrect
    {
        get => _isAnswerCorrect;
        set => SetProperty(ref _isAnswerCorrect, value);
    }

    public string MenuTitle
    {
        get => _menuTitle;
        set => SetProperty(ref _menuTitle, value);
    }

    public Color TitleColor
    {
        get => _titleColor;
        set => SetProperty(ref _titleColor, value);
    }

    /// <summary>
    /// IsWrong takes precedence over IsCorrect: if both are true, the error color wins. If neither
    /// is true, the title gets a fixed gray. IsEnabled is never read here.
    /// </summary>
    private void UpdateTitleColor()
    {
        if (IsWrong)
        {
            TitleColor = _errorTitleColor;
            return;
        }

        if (IsCorrect)
        {
            TitleColor = _successTitleColor;
            return;
        }

        TitleColor = Color.FromHex("#6A6C6F");
    }

    public void SetEnable(bool isEnable)
    {
        IsEnabled = isEnable;
    }

    /// <summary>
    /// The success and error colors are assigned here, so they are already set before any setter
    /// calls UpdateTitleColor.
    /// </summary>
    public BindableCheckBoxViewModel()
    {
        _successTitleColor = Color.FromHex("#6fcd11");
        _errorTitleColor = Color.FromHex("#d62c1a");
    }
}
