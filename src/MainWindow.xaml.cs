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
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await CheatDatabase.LoadDatabases();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void ExitClick(object sender, RoutedEventArgs e)
        {
            Utilities.Exit();
        }
    }
}
