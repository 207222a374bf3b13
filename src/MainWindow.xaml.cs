using System.Windows;
namespace eData_Manager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The signed-in account, set by windowLogin and read by the pages and windows.
        /// </summary>
        public static int userID;
        public static string userName, userPass, userRights;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void btnCentres_Click(object sender, RoutedEventArgs e)
        {
            frameMain.Navigate(new pageViewCentres());
        }

        private void btnAllUsers_Click(object sender, RoutedEventArgs e)
        {
            frameMain.Navigate(new pageViewAllUsers());
        }

        private void btnChangePassword_Click(object sender, RoutedEventArgs e)
        {
            new windowChangePassword().ShowDialog();
        }
    }
}
