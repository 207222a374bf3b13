using System;
using System.Windows;
using System.Data.SqlClient;
using System.Data;
using System.Security.Cryptography;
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
        /// The account is read by name and the typed password checked here against its stored
        /// hash, so the check is case-sensitive. On a match MainWindow keeps the account, with the
        /// typed password, for the rest of the session.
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
                if (read.Read() && checkPassword(passPassword.Password, read.GetValue(2).ToString()))
                {
                    MainWindow.userID = Convert.ToInt32(read.GetValue(0));
                    MainWindow.userName = read.GetValue(1).ToString();
                    MainWindow.userPass = passPassword.Password;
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

        /// <summary>
        /// upass holds "salt:hash" in Base64, never the password itself: PBKDF2 (HMAC-SHA256,
        /// 10000 rounds) of the password with a random 16-byte salt.
        /// </summary>
        public static string hashPassword(string pass)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            return Convert.ToBase64String(salt) + ":" + derive(pass, salt);
        }

        private static bool checkPassword(string pass, string stored)
        {
            string[] parts = stored.Split(':');
            if (parts.Length != 2)
                return false;
            return derive(pass, Convert.FromBase64String(parts[0])) == parts[1];
        }

        /// <summary>
        /// The one place that holds the hash's settings, so hashPassword and checkPassword agree.
        /// </summary>
        private static string derive(string pass, byte[] salt)
        {
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(pass, salt, 10000, HashAlgorithmName.SHA256))
                return Convert.ToBase64String(kdf.GetBytes(32));
        }
    }
}
