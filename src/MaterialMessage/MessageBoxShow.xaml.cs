using System;
using System.Windows;
using System.Windows.Input;
using Core;

namespace CHEAT_CHECKER.MaterialMessage;

public partial class MessageBoxShow : Window, IDisposable
{
    public MessageBoxResult Result { get; set; }

    public MessageBoxShow()
    {
        InitializeComponent();
        BtnCancel.Content = Translations.GetTranslationString("Cancel");
    }

    /// <summary>
    /// Disposing only closes the window.
    /// </summary>
    public void Dispose()
    {
        Close();
    }

    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        DragMove();
    }

    private void BtnOk_OnClick(object sender, RoutedEventArgs e)
    {
        Result = MessageBoxResult.OK;
        Close();
    }

    private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
    {
        Result = MessageBoxResult.Cancel;
        Close();
    }

    /// <summary>
    /// The "X" closes a box of any mode, even one without buttons, and leaves Result as it is.
    /// </summary>
    private void ExitClick(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
