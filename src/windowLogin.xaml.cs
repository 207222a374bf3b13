using System;
using System.Windows;
using System.Data.SqlClient;
using System.Data;
namespace eData_Manager
{
    /// <summary>
    /// Interaction logic for windowLogin.xaml
    /// </summary>
    public partial class windowLogin : Window
    {
        public windowLogin()
        {
            InitializeComponent();
            txtUserName.Focus();
        }

        /// <summary>
        /// The account is read by name and its password compared here, so the comparison is
        /// case-sensitive. On a match MainWindow keeps the account for the rest of the session.
        /// </summary>
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            if (txtUserName.Text == "" || passPassword.Password == "")
            {
                MessageBox.Show("Some information is missing");
                return;
            }
            try
            {
                if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                    garvozaConnection.garvozaConnecRemote.Open();
                SqlCommand cmd = new SqlCommand("select uid,uname,upass,urights from edataManagerUsers where uname=@uName", garvozaConnection.garvozaConnecRemote);
                cmd.Parameters.Add(new SqlParameter("uName", txtUserName.Text));
                SqlDataReader read = cmd.ExecuteReader();

                bool valid = false;
                if (read.Read() && read.GetValue(2).ToString() == passPassword.Password)
                {
                    MainWindow.userID = Convert.ToInt32(read.GetValue(0));
                    MainWindow.userName = read.GetValue(1).ToString();
                    MainWindow.userPass = read.GetValue(2).ToString();
                    MainWindow.userRights = read.GetValue(3).ToString();
                    valid = true;
                }
                read.Close();

                if (valid)
                {
                    new MainWindow().Show();
                    Close();
                }
                else
                    MessageBox.Show("Invalid user name or password");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
