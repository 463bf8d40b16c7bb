/*
 * Turns downloaded server settings into WPF brushes and puts the event picture into the
 * application resources; Init only has an effect after Download_SettingsFiles.FileRequest has
 * filled Settings.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Core
{
    public class ThemeManager
    {
        private readonly ResourceDictionary resources;

        public ThemeManager(ResourceDictionary? resources)
        {
            this.resources = resources ?? Application.Current.Resources;
        }

        /// <summary>
        /// The server settings "Background" and "Foreground" become brushes of the same name.
        /// </summary>
        public void Init()
        {
            foreach (string key in new[] { "Background", "Foreground" })
            {
                if (Download_SettingsFiles.Settings.TryGetValue(key, out var colour))
                {
                    // A string like "#FF1E1E1E" becomes an opaque brush, while an unparsable one
                    // throws here.
                    resources[key] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(colour));
                }
            }
        }
    }

    public static class Ev_STARTUPImage
    {
        public static void LoadStartupImage(string path)
        {
            // new Uri(path) needs an absolute path, such as the cache path the loader returns.
            Application.Current.Resources["EventImage"] = new BitmapImage(new Uri(path));
        }
    }
}
