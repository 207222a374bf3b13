/*
 * Shows and replaces the smsbalance of the centre whose cid is passed in. Window_Loaded reads the
 * current balance into a read-only display. txtNewBal_LostFocus accepts only a non-negative whole
 * number and clears anything else. btnSAve_Click writes the new value and closes the window. The
 * caller waits on ShowDialog and refills its grid afterwards.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Data;
namespace eData_Manager
{
    /// <summary>
    /// Interaction logic for windowUpdateSMSBalnce.xaml
    /// </summary>
    public partial class windowUpdateSMSBalnce : Window
    {
        int cid = -1;
        string cname = "";
        public windowUpdateSMSBalnce(int cidx,string cnameFull)
        {
            InitializeComponent();
            cid = cidx;
            cname = cnameFull;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                    garvozaConnection.garvozaConnecRemote.Open();
                // If no centre has this id, the current balance box stays empty.
                SqlCommand cmd = new SqlCommand("select smsbalance from centres where cid=" + cid, garvozaConnection.garvozaConnecRemote);

                SqlDataReader read = cmd.ExecuteReader();
                if (read.Read())
                    txtCurrentBal.Text = read.GetValue(0).ToString();

                read.Close();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnSAve_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Save itself checks only that the box is not empty. The number check happens in
                // the LostFocus handler.
                if (txtNewBal.Text != "")
                {
                    if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                        garvozaConnection.garvozaConnecRemote.Open();
                    // The id is placed in the statement text, and the new balance is sent as a
                    // string parameter for the server to convert.
                    SqlCommand cmd = new SqlCommand("update centres set smsbalance=@smsBalance where cid=" + cid, garvozaConnection.garvozaConnecRemote);
                    SqlParameter p_balance = new SqlParameter("smsBalance", txtNewBal.Text);
                    cmd.Parameters.Add(p_balance);

                    cmd.ExecuteNonQuery();
                    MessageBox.Show("Successfully Updated SMS Balance");
                    // The window closes only after the update succeeds, so on an error the entered
                    // value stays in the box.
                    Close();
                }
                else
                {
                    MessageBox.Show("Please enter new Balance");
                    txtNewBal.Focus();
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtNewBal_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtNewBal.Text != "")
            {
                try
                {
                    // Text that is not a number, or that is outside the int range, throws here.
                    // For example, 12a fails to parse, while -5 parses to -5.
                    int ii = Convert.ToInt32(txtNewBal.Text);
                    // A negative value is sent into the same catch by converting a string that
                    // cannot be parsed, so -5 is cleared just like 12a.
                    if (ii < 0)
                        Convert.ToInt32("saf");
                }
                catch (Exception)
                {
                    MessageBox.Show("Please enter a valid number");
                    txtNewBal.Text = "";
                    txtNewBal.Focus();
                }
            }
        }
    }
}
