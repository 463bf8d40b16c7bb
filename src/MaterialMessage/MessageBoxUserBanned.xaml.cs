/*
 * Shows a ban notice window whose close button unlocks after a short countdown. The caller sets
 * the public text fields and IsUserBan before the window loads. WindowLoaded then starts a
 * one-second timer, plays a sound, fills the labels and hides the date and issue rows for a
 * non-user ban. Each TimerElapsed tick updates the close button until it is enabled.
 */
using System;
using System.Media;
using System.Windows;
using System.Windows.Input;
using Core;
using Timer = System.Timers.Timer;


namespace CHEAT_CHECKER.MaterialMessage;

public partial class MessageBoxUserBanned : Window, IDisposable
{
    /// <summary>
    /// Created in WindowLoaded rather than the constructor; its Elapsed event runs off the UI
    /// thread.
    /// </summary>
    private Timer? timer;
    public MessageBoxResult Result { get; set; }
    public bool IsUserBan = false;

    public string BannedName;
    public string Reason;
    public string DateStart;
    public string DateEnd;
    public string Issue;
    /// <summary>
    /// One decrement per one-second tick makes the button read 3, 2, 1 and 0, and the fifth tick
    /// enables it.
    /// </summary>
    private int remainingSeconds = 4;
    public MessageBoxUserBanned()
    {
        InitializeComponent();
     
    }
    private void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        if (remainingSeconds > 0)
        {
            remainingSeconds--;
            // Dispatcher.Invoke is required because BtnOK belongs to the UI thread and this
            // handler runs on a timer thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                BtnOK.Content = $"{Translations.GetTranslationString("CloseSoft")} ( {remainingSeconds}с. )";
            });
        }
        else
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                BtnOK.IsEnabled = true;
                BtnOK.Content = Translations.GetTranslationString("CloseSoft");
            });
            // AutoReset is true, so without this the timer would keep firing every second.
            timer.Stop();
        }
    }
    /// <summary>
    /// Disposing makes the same Utilities.Exit call as the cancel button.
    /// </summary>
    public void Dispose()
    {
        Utilities.Exit();
    }
    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        DragMove();
    }
    private void BtnOpenLinkClick(object sender, RoutedEventArgs e)
    {
        try
        {
            // Clearing Topmost lets the page opened through the shell appear above this window.
            Topmost = false;
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://support.example/discord") { UseShellExecute = true });
        }
        catch { }
    }

    private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
    {
        Utilities.Exit();
    }

    /// <summary>
    /// The fields are read only here, so values assigned after the window loads are never shown.
    /// </summary>
    private void WindowLoaded(object sender, RoutedEventArgs e)
    {
        timer = new Timer(1000); 
        timer.Elapsed += TimerElapsed;
        timer.AutoReset = true;
        timer.Start();
        try
        {
            SoundPlayer soundPlayer = new SoundPlayer(Core.Properties.Resources.Banned);
            soundPlayer.Play();
        }
        catch
        {
        }
        Reason_Label.Content = Translations.GetTranslationString("Reason");
        DateStart_Label.Content = Translations.GetTranslationString("DataEnd");
        label2.Content = Translations.GetTranslationString("MessageBanned2");
        BtnOpenLink.Content = Translations.GetTranslationString("TehPodderjka");
        BtnOK.Content = Translations.GetTranslationString("CloseSoft");
        Issue_Label.Content = Translations.GetTranslationString("BanGaven");
        // The button stays disabled until TimerElapsed counts remainingSeconds down to zero.
        BtnOK.IsEnabled = false;
        if (IsUserBan)
        {
            TitleText.Content = "Вам заблокирован доступ к программе :(";

        }
        else
        {
            // For a non-user ban the title names BannedName and the start date, issue and end-date
            // label and line are collapsed.
            TitleText.Content = $"{BannedName} был заблокирован";
            DateStart_Text.Visibility = Visibility.Collapsed;
            DateStart_Label.Visibility = Visibility.Collapsed;
            DateStart_Line.Visibility = Visibility.Collapsed;
            DateEnd_Label.Visibility = Visibility.Collapsed;
            Issue_Label.Visibility = Visibility.Collapsed;
            Issue_Text.Visibility = Visibility.Collapsed;
            Issue_Line.Visibility = Visibility.Collapsed;
            DateEnd_Line.Visibility = Visibility.Collapsed;
        }


        DateEnd_Text.Text = DateEnd;
        DateStart_Text.Text = DateStart;
        Issue_Text.Text = Issue;
        Reason_Text.Text = Reason;

    }
}
