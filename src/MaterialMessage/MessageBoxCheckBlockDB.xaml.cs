using System;
using System.Windows;
using System.Windows.Input;
using Core;
using Core.Classes;

namespace CHEAT_CHECKER.MaterialMessage;

/// <summary>
/// Looks an id up in the server's block database: this machine's HWID unless a subclass sets
/// another.
/// </summary>
public partial class MessageBoxCheckBlockDB : Window, IDisposable
{
    protected string Id = Requests.HWID;

    public MessageBoxCheckBlockDB()
    {
        InitializeComponent();
    }

    private async void WindowLoaded(object sender, RoutedEventArgs e)
    {
        Id_Text.Content = Id;
        try
        {
            Ban? ban = await Requests.BlockDBRequest(Id);
            Answer_Text.Text = ban == null
                ? Translations.GetTranslationString("NotBlocked")
                : $"{Translations.GetTranslationString("Reason")}: {ban.Reason}\n"
                  + $"{Translations.GetTranslationString("DataEnd")}: {ban.DateEnd}\n"
                  + $"{Translations.GetTranslationString("BanGaven")}: {ban.Name}";
        }
        catch (Exception ex)
        {
            // An unreachable server or a bad answer is shown in place of the result.
            Answer_Text.Text = ex.Message;
        }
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

    private void ExitClick(object sender, RoutedEventArgs e)
    {
        Close();
    }
}

public class MessageBoxCheckBlockIPDB : MessageBoxCheckBlockDB
{
    public MessageBoxCheckBlockIPDB(string IP)
    {
        Id = IP;
    }
}
