/*
 * Builds a borderless dialog where the user picks which folders to scan and which of two methods
 * to run, and stores the choice in RESULT for the caller to read after the window closes. Three
 * modes share RESULT.searchDirectories: FastSearch fills it with four user folders, SystemSearch
 * with the visible top-level folders of the system drive, and the drive picker toggles drive roots
 * in and out. The green indicator ellipses and the static/animated image pairs show which mode is
 * active, and ChooseDisk_Click reads the third indicator to decide whether to keep or replace the
 * list. Start will not close while the list is empty, and ExitClick closes with the list set to
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Media;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CHEAT_CHECKER.Properties;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using static CHEAT_CHECKER.MainWindow;
using Core;


namespace CHEAT_CHECKER;

public partial class SearchOptions : Window, IDisposable
{
    /// <summary>
    /// Created in the constructor and never replaced, so every handler dereferences it without a
    /// null check; only its searchDirectories can become null, and only through ExitClick.
    /// </summary>
    public SearchClassOptions RESULT;
    public class SearchClassOptions
    {
        public List<string>? searchDirectories { get; set; }
        /// <summary>
        /// Nullable, but the constructor sets both flags to false, and the checkbox handlers only
        /// ever assign true or false.
        /// </summary>
        public bool? firstMethod { get; set; }
        public bool? secondMethod { get; set; }
    }       // класс который будет вписан в конечный RESULT по итогу всего настройки
    public DriveInfo[] driveslist;
    public SearchOptions()
    {
        InitializeComponent();
        RESULT = null;
        // Taken once per window, so ManualSearch lists drives from this snapshot and a drive
        // attached while the window is open does not appear.
        driveslist = DriveInfo.GetDrives();     // получаем все диски на ПК

        // Указываем то что все elipse (кружочки) путы
        GreenIndicatorBtn1.Visibility = Visibility.Hidden;
        // With all three indicators hidden, no mode shows as chosen until one of the buttons is
        // clicked.
        GreenIndicatorBtn2.Visibility = Visibility.Hidden;
        GreenIndicatorBtn3.Visibility = Visibility.Hidden;

        // Each button has a static image and an animated one; exactly one of the pair is visible,
        // and the animated one marks the active mode.
        Btn1_imgstatic.Visibility = Visibility.Visible;
        Btn1_imggif.Visibility = Visibility.Hidden;

        Btn2_imgstatic.Visibility = Visibility.Visible;
        Btn2_imggif.Visibility = Visibility.Hidden;

        Btn3_imgstatic.Visibility = Visibility.Visible;
        Btn3_imggif.Visibility = Visibility.Hidden;


        // делаем пустой класс объект SearchClassOptions по умолчанию 
        RESULT = new()
        {
            secondMethod = false,
            firstMethod = false,
            searchDirectories = new List<string>()

        };

        // Выполняем перевод
        FastSearchBtn.Content = Translations.GetTranslationString("Choose");
        SystemSearchBtn.Content = Translations.GetTranslationString("Choose");
        ManualSearchBtn.Content = Translations.GetTranslationString("Choose");

        label1.Content = Translations.GetTranslationString("FastSearch");
        label2.Content = Translations.GetTranslationString("SystemDisk");
        label5.Content = Translations.GetTranslationString("ManualSearch");

        label3.Content = Translations.GetTranslationString("SearchText1");
        label3_Копировать.Content = Translations.GetTranslationString("SearchText2");
        labelb.Content = Translations.GetTranslationString("SearchText3");

        labelb_Копировать.Content = Translations.GetTranslationString("SearchText4");
        labelb_Копировать1.Content = Translations.GetTranslationString("SearchText5");
        labelb_Копировать2.Content = Translations.GetTranslationString("SearchText6");

        label7.Content = Translations.GetTranslationString("Search1");
        StartBtn.Content = Translations.GetTranslationString("SearchBtn1");


        // The approximate figures 4 and 10 are placed between two translated fragments rather than
        // coming from the translation table.
        label3_Копировать1.Content = Translations.GetTranslationString("SearchText11") + " ~4 " + Translations.GetTranslationString("SearchText12");
        label3_Копировать2.Content = Translations.GetTranslationString("SearchText11") + " ~10 " + Translations.GetTranslationString("SearchText12");

        label4.Text = Translations.GetTranslationString("SearchText7") + "\n" + Translations.GetTranslationString("SearchText8");
        label4_Копировать.Text = Translations.GetTranslationString("SearchText9") + "\n" + Translations.GetTranslationString("SearchText10");

    }

    #region System
    public void Dispose()
    {
        // Dispose only closes the window, so a using block around the dialog closes it when the
        // block ends.
        this.Close();
    }
    #endregion
    #region UI 
    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // DragMove lets the borderless window be dragged; WPF only allows it while the left mouse
        // button is down, which is why it sits in this handler.
        this.DragMove();
    }
    // Metods butons Click
    private void FastSearch(object sender, RoutedEventArgs e)
    {
        GreenIndicatorBtn1.Visibility = Visibility.Visible;
        GreenIndicatorBtn2.Visibility = Visibility.Hidden;
        GreenIndicatorBtn3.Visibility = Visibility.Hidden;


        Btn1_imgstatic.Visibility = Visibility.Hidden;
        Btn1_imggif.Visibility = Visibility.Visible;

        Btn2_imgstatic.Visibility = Visibility.Visible;
        Btn2_imggif.Visibility = Visibility.Hidden;

        Btn3_imgstatic.Visibility = Visibility.Visible;
        Btn3_imggif.Visibility = Visibility.Hidden;

        // Clearing first makes this mode replace any earlier selection instead of merging with it.
        RESULT.searchDirectories.Clear();
        // Downloads is built by appending to the profile path, giving "<profile>\Downloads" rather
        // than asking the system for the folder.
        RESULT.searchDirectories.Add(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\Downloads");
        RESULT.searchDirectories.Add(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        RESULT.searchDirectories.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        RESULT.searchDirectories.Add(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

        FastSearchBtn.Content = Translations.GetTranslationString("Choosen");
        SystemSearchBtn.Content = Translations.GetTranslationString("Choose");
        ManualSearchBtn.Content = Translations.GetTranslationString("Choose");
    }

    private void ManualSearch(object sender, RoutedEventArgs e)
    {
        // Opens the drive picker overlay and rebuilds its list from scratch each time; the height
        // restarts at 0 and grows 90 per listed drive, so three ready drives give 270.
        ChooseDisk.Visibility = Visibility.Visible;
        Devices_ListView.Height = 0;
        Devices_ListView.Items.Clear();
        Devices_ListView.Items.Refresh();
        foreach (var drive in driveslist)
        {
            try
            {
                // Drives that are not ready are skipped; an IOException from reading a drive is
                // caught below so the remaining drives are still listed.
                if (drive.IsReady)
                {
                    string volumeLabel = drive.VolumeLabel;
                    ImageSource iconSource = null!;

                    // The dot is green when the drive root, such as "D:\", is already in the list,
                    // so reopening the picker shows earlier picks; folders from the other two
                    // modes never match a root.
                    ImageSource ChooseSource = new BitmapImage(new Uri(RESULT.searchDirectories.Contains(drive.Name) ? "pack://application:,,,/GreenDot.png" : "pack://application:,,,/GrayDot.png"));      // По умолчанию установлена пустая иконка 
                    // CDRom has no case here, so such a drive keeps a null icon.
                    switch (drive.DriveType)        // Измени выбор иконкти на основании типа диска
                    {
                        case DriveType.Removable:
                            iconSource = new BitmapImage(new Uri("pack://application:,,,/Removable.png"));
                            break;
                        case DriveType.Fixed:
                            iconSource = new BitmapImage(new Uri("pack://application:,,,/Fixed.png"));
                            break;
                        case DriveType.Ram:
                            iconSource = new BitmapImage(new Uri("pack://application:,,,/Ram.png"));
                            break;
                        case DriveType.Unknown:
                            iconSource = new BitmapImage(new Uri("pack://application:,,,/Unknown.png"));
                            break;
                        case DriveType.Network:
                            iconSource = new BitmapImage(new Uri("pack://application:,,,/Network.png"));
                            break;
                        case DriveType.NoRootDirectory:
                            iconSource = new BitmapImage(new Uri("pack://application:,,,/NoRootDirectory.png"));
                            break;
                    }
                    // Overrides the type-based icon for C:\ whatever its drive type.
                    if (drive.Name == @"C:\") { iconSource = new BitmapImage(new Uri("pack://application:,,,/Windows.png")); }        // Делаем эксепшн для диска С где действительно находится винда
                    Core.Classes.DevicesLogical devicesLogical = new()     // Создаём  элемент что бы будущее его загружать в список установки поиска 
                    {
                        Icon = iconSource,
                        VolumeName = volumeLabel,
                        VolumeLink = drive.Name,
                        Choose = ChooseSource
                    };
                    Devices_ListView.Items.Add(devicesLogical);
                    Devices_ListView.Height += 90;

                }

            }
            catch (IOException e2)
            {
                // The failure goes to the console only; the drive is left out of the list.
                Console.WriteLine($"Ошибка доступа к диску {drive.Name}: {e2.Message}");
            }
        }
    }
    private void SystemSearch(object sender, RoutedEventArgs e)
    {
        GreenIndicatorBtn1.Visibility = Visibility.Hidden;
        GreenIndicatorBtn2.Visibility = Visibility.Visible;
        GreenIndicatorBtn3.Visibility = Visibility.Hidden;

        FastSearchBtn.Content = Translations.GetTranslationString("Choose");
        SystemSearchBtn.Content = Translations.GetTranslationString("Choosen");
        ManualSearchBtn.Content = Translations.GetTranslationString("Choose");

        Btn1_imgstatic.Visibility = Visibility.Visible;
        Btn1_imggif.Visibility = Visibility.Hidden;

        Btn2_imgstatic.Visibility = Visibility.Hidden;
        Btn2_imggif.Visibility = Visibility.Visible;

        Btn3_imgstatic.Visibility = Visibility.Visible;
        Btn3_imggif.Visibility = Visibility.Hidden;

        // Root of the drive holding the system directory, for example "C:\" from
        // "C:\Windows\system32".
        string systemDrivePath = Path.GetPathRoot(Environment.SystemDirectory);        // Находим путь к диску, где установлена Windows 

        // Only the top level is listed here; subfolders are not walked.
        string[] directories = Directory.GetDirectories(systemDrivePath);        // Получаем все папки системного диска

        RESULT.searchDirectories.Clear();
        // Проходим циклом по всем папкам
        foreach (string directory in directories)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(directory);

            // Исключаем скрытые и системные папки и Windows
            if (!dirInfo.Name.Equals("Windows", StringComparison.OrdinalIgnoreCase) &&
                (dirInfo.Attributes & (FileAttributes.Hidden | FileAttributes.System)) == 0)
            {
                RESULT.searchDirectories.Add(directory);
            }
        }
    }
    private void exit(object sender, RoutedEventArgs e)
    {
        // Closes without touching RESULT, so whatever was selected stays in it.
        this.Close();
    }
    private void ChooseDisk_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Does nothing when no row is selected; only the first selected row is used.
            if (Devices_ListView.SelectedItems.Count > 0)
            {
                // Coming from fast or system search, the drive replaces that mode's folders.
                if (GreenIndicatorBtn3.Visibility != Visibility.Visible) RESULT.searchDirectories.Clear();
                GreenIndicatorBtn1.Visibility = Visibility.Hidden;
                GreenIndicatorBtn2.Visibility = Visibility.Hidden;
                GreenIndicatorBtn3.Visibility = Visibility.Visible;
                FastSearchBtn.Content = Translations.GetTranslationString("Choose");
                SystemSearchBtn.Content = Translations.GetTranslationString("Choose");
                ManualSearchBtn.Content = Translations.GetTranslationString("Choosen");



                Btn1_imgstatic.Visibility = Visibility.Visible;
                Btn1_imggif.Visibility = Visibility.Hidden;

                Btn2_imgstatic.Visibility = Visibility.Visible;
                Btn2_imggif.Visibility = Visibility.Hidden;

                Btn3_imgstatic.Visibility = Visibility.Hidden;
                Btn3_imggif.Visibility = Visibility.Visible;


                // The cast relies on the list holding only the DevicesLogical items that
                // ManualSearch adds.
                var selectedItem = (Core.Classes.DevicesLogical)Devices_ListView.SelectedItems[0]!;
                string greydot = "pack://application:,,,/GrayDot.png";
                string greendot = "pack://application:,,,/GreenDot.png";
                // Clicking a drive toggles it: D:\ is added on the first click and removed on the
                // second, which can leave manual mode active with an empty list that Start then
                // refuses.
                if (RESULT.searchDirectories.Contains(selectedItem.VolumeLink))        // Если диск уже был добавлен в коллекцию, то    просто убираем из коллекции его 
                {
                    RESULT.searchDirectories.Remove(selectedItem.VolumeLink);
                    selectedItem.Choose = new BitmapImage(new Uri(greydot));
                }
                else        // Если нету, то добавляем    
                {
                    RESULT.searchDirectories.Add(selectedItem.VolumeLink);
                    selectedItem.Choose = new BitmapImage(new Uri(greendot));

                }
                // Re-renders the rows so the changed dot image is shown.
                Devices_ListView.Items.Refresh();

            }
        }
        catch(Exception ex)
        {
            // Any exception is written to the log under this method's name instead of escaping the
            // click handler.
            Utilities.SaveLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex.ToString());
        }


    }
    private void exitfromp(object sender, RoutedEventArgs e)
     {
        // Like exit, closes with RESULT left as it is.
        this.Close();

    }

    private void SecondMethod_Click(object sender, RoutedEventArgs e)
    {
        if (sender is CheckBox checkBox)
        {
            // GetValueOrDefault turns an indeterminate (null) checkbox into false.
            RESULT.secondMethod = checkBox.IsChecked.GetValueOrDefault();
        }
    }

    private void FirstMethod_Click(object sender, RoutedEventArgs e)
    {
        if (sender is CheckBox checkBox)
        {
            RESULT.firstMethod = checkBox.IsChecked.GetValueOrDefault();
        }
    }

    private void Start(object sender, RoutedEventArgs e)
    {
        // Guards both the null left by ExitClick and the empty list left when no mode was chosen
        // or all drives were toggled off.
        if (RESULT.searchDirectories is null || RESULT.searchDirectories.Count == 0)       // если отсутствует поиск (то есть пользователь не выставил параметры поиска), то выводим уведомление
        {
            MaterialMessage.Show.Standart("No type of search choosen!", 2);
            return;
        }
        foreach (string path in this.RESULT.searchDirectories)
        {
            // Each chosen path is passed to SaveLog under the tag "1" before the window closes.
            Utilities.SaveLog("1", path);
        }
        this.Close();
    }

    private void CloseGrid(object sender, RoutedEventArgs e)
    {
        // Hides the picker but keeps the drives already toggled into the list.
        ChooseDisk.Visibility = Visibility.Hidden;
    }

    private void ExitClick(object sender, RoutedEventArgs e)
    {
        // The null list, unlike the empty one from the other close paths, is what this handler
        // leaves behind.
        this.RESULT.searchDirectories = null;
        this.Close();
    }
    #endregion
}
