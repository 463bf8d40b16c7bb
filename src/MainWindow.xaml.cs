/*
 * Code-behind for the main window: it labels the buttons from the translations, loads the cheat
 * databases once the window is shown, and scans the folders chosen in the search options dialog,
 * listing each hit with a count. The other buttons open dialogs or look up this machine or the
 * typed IP in the block database.
 */
using System.Windows;
using System.Windows.Input;
using Core;

namespace CHEAT_CHECKER
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Labels are set only once, so the chosen language must already be in
            // Translations.Language; a missing key shows as the key itself.
            ScanBtn.Content = Translations.GetTranslationString("Scan");
            SettingsBtn.Content = Translations.GetTranslationString("Settings");
            LanguageBtn.Content = Translations.GetTranslationString("Language");
            BlockDBBtn.Content = Translations.GetTranslationString("BlockDB");
            BlockIPBtn.Content = Translations.GetTranslationString("CheckIP");
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await CheatDatabase.LoadDatabases();
        }

        /// <summary>
        /// A search options dialog closed without a choice leaves a null or empty list, and
        /// nothing is scanned. The scan runs off the UI thread.
        /// </summary>
        private async void Scan(object sender, RoutedEventArgs e)
        {
            var options = MaterialMessage.Show.SearchOptions();
            // Binds directories only for a non-null list with at least one entry.
            if (options.searchDirectories is not { Count: > 0 } directories)
            {
                return;
            }
            // Both flags are nullable bools, so only an explicit true turns a method on; in the
            // tests, passing true for both adds signature matches and hidden files.
            var found = await Task.Run(() => CheatDatabase.FindCheats(directories, options.firstMethod == true, options.secondMethod == true));
            Results_ListBox.ItemsSource = found;
            Count_Text.Content = $"{Translations.GetTranslationString("Found")}: {found.Count}";
        }

        private void OpenSettings(object sender, RoutedEventArgs e)
        {
            using (SettingsWindow dialog = new SettingsWindow())
            {
                dialog.ShowDialog();
            }
        }

        private void OpenLanguage(object sender, RoutedEventArgs e)
        {
            using (Language dialog = new Language())
            {
                dialog.ShowDialog();
            }
        }

        private void CheckBlockDB(object sender, RoutedEventArgs e)
        {
            MaterialMessage.Show.CheckBlockDB();
        }

        private void CheckBlockDBIP(object sender, RoutedEventArgs e)
        {
            MaterialMessage.Show.CheckBlockDBIP(IP_TextBox.Text);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void ExitClick(object sender, RoutedEventArgs e)
        {
            // Ends the whole process with exit code 0.
            Utilities.Exit();
        }
    }
}
