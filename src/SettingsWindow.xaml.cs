/*
 * Shows a settings dialog where each checkbox click plays a sound and marks the window as changed.
 * Closing through the cancel button writes the avatar cache and Discord RTC checkbox states to the
 * application settings, but only after such a change. ResetSettings ticks both checkboxes and
 * resets the stored settings.
 */
using System;
using CHEAT_CHECKER.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using  Core;
namespace CHEAT_CHECKER;

public partial class SettingsWindow : Window, IDisposable
{
    public MessageBoxResult Result { get; set; }
    /// <summary>
    /// Set by ClickSound and read only in BtnCancel_OnClick to decide whether to save.
    /// </summary>
    private bool isSomethingChanged = false;

    private System.Media.SoundPlayer soundplayer = new(Core.Properties.Resources.Click2);
    public SettingsWindow()
    {
        InitializeComponent();
        this.label1.Content = Translations.GetTranslationString("Settings");
        this.label2.Text = Translations.GetTranslationString("Settings1");
        this.label4.Text = Translations.GetTranslationString("Settings3");
        this.BtnOk.Content = Translations.GetTranslationString("Reset");
        this.BtnCancel.Content = Translations.GetTranslationString("Close");
    }

    private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
    {

        if (isSomethingChanged == true)
        {
            // Only these two settings are stored; clicks on the Windows messages and log errors
            // boxes set the flag but their state is not written here.
            Properties.Settings.Default.EnabledAvatarCache = this.AvatarCache_CheckBox.IsChecked.Value;
            Properties.Settings.Default.EnabledDiscordRTC = this.DiscordRTC_CheckBox.IsChecked.Value;
            CHEAT_CHECKER.Properties.Settings.Default.Save();
            // The window is hidden before the notice, so the notice appears after the dialog is
            // gone.
            this.Hide();
            MaterialMessage.Show.Standart(Translations.GetTranslationString("SettingsSaved"), 2);
        }
        Result = MessageBoxResult.Cancel;
        this.Close();
    }

    #region System
    public void Dispose()
    {
        this.Close();
    }
    #endregion

    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        this.DragMove();
    }
    private void ClickSound()
    {
        this.soundplayer.Play();
        this.isSomethingChanged = true;
    }
    private void DiscordRTC_Click(object sender, RoutedEventArgs e)
    {
        ClickSound();
    }

    private void WindowsMessages_Click(object sender, RoutedEventArgs e)
    {
        ClickSound();
    }
    private void AvatarCache_Click(object sender, RoutedEventArgs e)
    {
        ClickSound();
    }

    private void LogErrors_Click(object sender, RoutedEventArgs e)
    {
        ClickSound();
    }

    private void ResetSettings(object sender, RoutedEventArgs e)
    {
        this.DiscordRTC_CheckBox.IsChecked = true;
        this.AvatarCache_CheckBox.IsChecked = true;
        // The flag is not set here, so closing right afterwards does not write the checkbox states
        // back.
        Properties.Settings.Default.Reset();
        MaterialMessage.Show.Standart(Translations.GetTranslationString("SettingsReset"), 2);
        return;
    }
}
