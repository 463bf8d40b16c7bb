/*
 * Drives the launch sequence. On load it prepares settings and cache and asks the server whether
 * this hardware ID may run. It then either shows a window with the status details or starts
 * resource loading. Loading reports percentages through a callback that updates an animated
 * progress bar and runs one startup step at each of several exact percentages. At 95 it opens
 * MainWindow and closes itself; an exception during loading is written to a local file and shown
 * to the user, followed by Utilities.Exit.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Core;

namespace CHEAT_CHECKER
{
    public partial class Startup : Window
    {
        private static readonly string app_version = "1.2.0.0";
        private static readonly bool appIsDevVersion = false;
        static System.Windows.Media.ImageSource imageSource; // Фон
        public Startup()
        {
            // Topmost is set before InitializeComponent so the window stays above other windows
            // while it loads.
            Topmost = true;
            InitializeComponent();
        }

        private async void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            
            
            RECTEXT.Visibility = Visibility.Visible;

            /* =====================================[ЗАГРУЗКА НАСТРОЕК] */
            SettingsShell.StartUpCick();
            Cheat_checker_Cache_reducer.Cache.init();
            bool isCanStart = await Requests.HWIDRequest();
            
            // status_connection is read only after HWIDRequest has completed; its first four
            // entries are used below when the launch is refused.
            object[] prms = Requests.status_connection;
            if (!isCanStart)
            {
                try
                {
                    // The four status values go to AppWindow in order; if indexing, ToString or
                    // the window throws, the catch falls back to the simpler ban dialog with entry
                    // 3 as reason and entry 0 as name.
                    new AppWindow(prms[0].ToString(), prms[1].ToString(), prms[2].ToString(), prms[3].ToString()).ShowDialog();
                }
                catch 
                {
                    MaterialMessage.Show.SoftBanned(prms[3].ToString(), prms[0].ToString());
                }
            }
            else LaunchSoft();
        }
        public async void ChangeProgress(int newValue)
        {

            // Анимация значения
            DoubleAnimation animation = new DoubleAnimation();
            // Animating from the bar's current Value lets each update continue from the last one,
            // for example from 30 to 55 over 0.4 seconds.
            animation.From = pbStatus.Value;
            animation.To = newValue;
            animation.Duration = TimeSpan.FromSeconds(0.4);

            pbStatus.BeginAnimation(ProgressBar.ValueProperty, animation);

            load.Content = Translations.GetTranslationString("Loading") + "... ( " + newValue.ToString() + "% )"; // обновление ярлыка загрузчика

            // This method is async void and its caller does not await it, so this 200 ms delay
            // does not hold back the caller.
            await Task.Delay(200); // асинхронная задержка на 0.2 сек.
        }
        
        private async void LaunchSoft() // Запуск загрузчика ресурсов
        {
            try
            {
                // Загружаем ресурсы
                await NetworkResourceLoader.LoadResourcesAsync(
                    async (newValue) =>
                    {
                        // The bar and label update before the step for this percentage runs;
                        // ChangeProgress returns at its first await, so the switch starts without
                        // waiting out the delay.
                        ChangeProgress(newValue);

                        // Выполняем действия в соответствии с процентом загрузки
                        switch (newValue)
                        {
                            // Only exact percentage values trigger a step; any value not listed
                            // here just moves the bar.
                            case 0:
                                break;

                            case 30:
                                // The settings file download is awaited inside this callback,
                                // unlike the translation request at 55, which is not awaited here.
                                await Download_SettingsFiles.FileRequest();
                                // Стрическая загрузка настроек
                                break;
                            case 55:
                                Download_Translations.TranslatFileRequest(); // Загрузка переводов

                                break;
                            case 60:
                                Eac_Ghost enac = new Eac_Ghost(); // Активация EAC
                                enac.Ghost_Run(); // Запуск Ghost EAC
                                break;
                            case 76:
                                // In percentage order this follows the settings download at 30 and
                                // the translation request at 55.
                                SettingsShell.TriggerSettingsActive(); // Прогрузка настроек
                                break;
                            case 84:
                                ThemeManager themeManager = new ThemeManager(null); // Активация тем
                                themeManager.Init();

                                break;
                            case 95:
                                string path_to_file = NetworkResourceLoader.Load_Events();
                                // A null path means there is no event image, so that step is
                                // skipped and the main window still opens.
                                if (path_to_file != null)
                                {
                                    Ev_STARTUPImage.LoadStartupImage(path_to_file); // Активация события

                                }
                                
                                MainWindow mainWindow = new MainWindow(); // Запуск главного окна
                                mainWindow.Show();

                                // Startup closes itself once the main window is shown; the 100
                                // case does nothing further.
                                Close();
                                break;
                            case 100:


                                break;
                        }
                    }
                );

            }
            catch (Exception ex)
            {
                // The full exception text goes to a local file, while the user sees only
                // ex.Message in a mode 2 dialog, which shows just BtnOk_2.
                Utilities.SaveFileToLocaly("wfwfwfwf.txt", "ERROR: " + ex.ToString());
                // Обработка ошибок загрузки
                MaterialMessage.Show.Standart($"{Translations.GetTranslationString("UI_Meessage_24")}:\n{ex.Message}", 2);
                Utilities.Exit();
            }
            
            // Reached after loading returns without an exception; mode 3 matches neither branch in
            // Standart, so BtnOk and BtnCancel stay hidden.
            MaterialMessage.Show.Standart("23", 3);
        }
        private void Rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be down, which this MouseLeftButtonDown
            // handler ensures, so the window can be moved by dragging this rectangle.
            DragMove();
        }

        private void button_exit(object sender, RoutedEventArgs e)
        {
            // Hiding first takes the window off screen before Utilities.Exit runs.
            Hide();
            Utilities.Exit();
        }
    }
}
