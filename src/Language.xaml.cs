/*
 * A language-picker window: each of four language buttons plays a click sound, writes a numeric
 * language code to the persisted app settings, saves it, and checks only the matching checkbox.
 * Any button press marks the window as changed, so closing through the cancel button then hides
 * the window and shows a translated message before setting Result to Cancel and closing.
 */
using CHEAT_CHECKER.Properties;
using Core;
using System;
using System.Media;
using System.Windows;
using System.Windows.Input;

namespace CHEAT_CHECKER
{
    public partial class Language : IDisposable
    {
        /// <summary>
        /// One player is created per window from the Click2 resource and reused by every language
        /// button.
        /// </summary>
        private SoundPlayer soundplayer = new(Core.Properties.Resources.Click2);

        public Language()
        {
            InitializeComponent();
            // Texts are read from the translation table once, at construction, in whatever
            // language is current at that moment.
            label1.Content = Translations.GetTranslationString("ChangeLaung");
            BtnCancel.Content = Translations.GetTranslationString("EditAndClose");
        }

        /// <summary>
        ///     Событие закрытия формы по кнопке BtnCancel
        /// </summary>
        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            // Only ClickSound sets this flag, so the message appears only after a language button
            // was pressed; hiding first keeps this window off screen while the message shows.
            if (isSomethingChanged)
            {
                Hide();
                MaterialMessage.Show.Standart(Translations.GetTranslationString("ForRestrat"), 2);
            }

            // Result is Cancel on every close through this button, even after a language was
            // saved.
            Result = MessageBoxResult.Cancel;
            Close();
        }

        /// <summary>
        /// Dispose only closes the window.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Shared by all four language handlers, so re-picking the already active language still
        /// counts as a change.
        /// </summary>
        private void ClickSound()
        {
            soundplayer.Play();
            isSomethingChanged = true;
        }

        private bool isSomethingChanged { get; set; }

        public MessageBoxResult Result { get; set; }

        private void English_Click(object sender, RoutedEventArgs e)
        {
            ClickSound();
            // Codes used: 1 English, 2 Russian, 3 Ukrainian, 4 in China_Click; Save persists at
            // once, so the choice holds however the window is closed.
            Settings.Default.AppLanguage = 1;
            Settings.Default.Save();
            // The checkboxes are set by hand so exactly one is checked; adding a language means a
            // line in every handler.
            Russian_CheckBox.IsChecked = false;
            English_CheckBox.IsChecked = true;
            Ukrainian_CheckBox.IsChecked = false;
            China_CheckBox.IsChecked = false;
        }

        private void Russian_Click(object sender, RoutedEventArgs e)
        {
            ClickSound();
            Settings.Default.AppLanguage = 2;
            Settings.Default.Save();
            Russian_CheckBox.IsChecked = true;
            English_CheckBox.IsChecked = false;
            Ukrainian_CheckBox.IsChecked = false;
            China_CheckBox.IsChecked = false;
        }

        private void Ukrainian_Click(object sender, RoutedEventArgs e)
        {
            ClickSound();
            Settings.Default.AppLanguage = 3;
            Settings.Default.Save();
            Russian_CheckBox.IsChecked = false;
            English_CheckBox.IsChecked = false;
            Ukrainian_CheckBox.IsChecked = true;
            China_CheckBox.IsChecked = false;
        }

        private void China_Click(object sender, RoutedEventArgs e)
        {
            ClickSound();
            Settings.Default.AppLanguage = 4;
            Settings.Default.Save();
            Russian_CheckBox.IsChecked = false;
            English_CheckBox.IsChecked = false;
            Ukrainian_CheckBox.IsChecked = false;
            China_CheckBox.IsChecked = true;
        }
    }
}
