/*
 * Changes the password of the signed-in user. btnChange_Click first has validate check that all
 * three boxes are filled. It then checks that the old password equals the copy kept in
 * MainWindow.userPass and that the new and confirm boxes agree. Only then does it write a hash of
 * the new password to the edataManagerUsers row whose uid is MainWindow.userID. After a successful
 * write, the copy in memory is replaced, so a later change in the same session compares against
 * the new password.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Data;
namespace eData_Manager
{
    /// <summary>
    /// Interaction logic for windowChangePassword.xaml
    /// </summary>
    public partial class windowChangePassword : Window
    {
        public windowChangePassword()
        {
            InitializeComponent();
            passOld.Focus();


        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnChange_Click(object sender, RoutedEventArgs e)
        {
            if (validate())
            {
                // The old password is compared with the value held in memory, not read back from
                // the database.
                if (passOld.Password == MainWindow.userPass)
                {
                    if (passNew.Password == passConfirm.Password)
                    {
                        try
                        {
                            if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                                garvozaConnection.garvozaConnecRemote.Open();

                            // upass holds the new password's salted hash, never the password itself.
                            SqlParameter p_pass = new SqlParameter("uPass", windowLogin.hashPassword(passNew.Password));
                            // The user id is placed in the statement text, while the hash is sent
                            // as the uPass parameter.
                            SqlCommand cmd = new SqlCommand("update edataManagerUsers set upass=@uPass where uid=" + MainWindow.userID, garvozaConnection.garvozaConnecRemote);
                            cmd.Parameters.Add(p_pass);

                            cmd.ExecuteNonQuery();
                            MessageBox.Show("Password Updated Successfully");
                            // The copy in memory is updated only after ExecuteNonQuery has
                            // returned. If the update throws, userPass keeps the old value and the
                            // window stays open.
                            MainWindow.userPass = passNew.Password;
                            Close();

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                    else
                        MessageBox.Show("New paswrod and confirm password should be same");


                }
                else
                    MessageBox.Show("Old password mismatch");

            }
            else
                MessageBox.Show("Some information is missing");
        }


        /// <summary>
        /// Only exact empty strings are rejected. A box holding only spaces passes this check.
        /// </summary>
        private bool validate()
        {
            if (passOld.Password == "")
                return false;
            else if (passNew.Password == "")
                return false;
            else if (passConfirm.Password == "")
                return false;
            else
                return true;
        }
    }
}
