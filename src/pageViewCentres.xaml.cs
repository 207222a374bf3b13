/*
 * Shows centres in a grid and runs every per-centre action from the selected row. getCentres fills
 * the grid: a superadmin sees every centre, and other users see only the centres whose createdby
 * equals MainWindow.userName. A selection change stores the row's id, short name and full name in
 * fields. Each button checks that the id is not -1 before using those fields. Delete, edit and the
 * SMS balance change refill the grid afterwards; the two view windows leave it as it is.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;


namespace eData_Manager
{
    /// <summary>
    /// Interaction logic for pageViewCentres.xaml
    /// </summary>
    public partial class pageViewCentres : Page
    {
        /// <summary>
        /// cid is -1 until a row is selected and again after a failed selection. cNameShort is the
        /// value other tables are matched on, and cNameFull is used only in messages.
        /// </summary>
        int cid = -1;
        string cNameFull = "", cNameShort = "";
        public pageViewCentres()
        {
            InitializeComponent();
        }
        private void getCentres()
        {
            try
            {
                if (garvozaConnection.garvozaConnecRemote.State == System.Data.ConnectionState.Closed)
                    garvozaConnection.garvozaConnecRemote.Open();

                SqlDataAdapter sda=null;

                // A null userName is sent as an empty string, so in that case only centres with an
                // empty createdby would be listed.
                if(MainWindow.userRights=="superadmin")
                     sda = new SqlDataAdapter("select * from centres ", garvozaConnection.garvozaConnecRemote);
                else
                {
                    sda= new SqlDataAdapter("select * from centres where createdby=@createdby",garvozaConnection.garvozaConnecRemote);
                    sda.SelectCommand.Parameters.AddWithValue("@createdby", MainWindow.userName ?? "");
                }

                System.Data.DataSet ds = new System.Data.DataSet();
                sda.Fill(ds, "centres");
                dataGridView.ItemsSource = ds.Tables[0].AsDataView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The SMS balance button is switched on here only for a superadmin; for anyone else
            // this handler leaves it unchanged.
            if (MainWindow.userRights == "superadmin")
                btnUpdateSMSBalance.IsEnabled = true;
            getCentres();
        }

        private void dataGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                System.Data.DataRowView dRow = (System.Data.DataRowView)dataGridView.SelectedItem;
                int column = dataGridView.CurrentCell.Column.DisplayIndex;
                // Columns 0, 1 and 2 of the centres row are taken as the id, the short name and
                // the full name, in that order.
                cid = Convert.ToInt32(dRow.Row.ItemArray[0].ToString());
                cNameShort = dRow.Row.ItemArray[1].ToString();
                cNameFull = dRow.Row.ItemArray[2].ToString();
            }
            catch(Exception)
            {
                // Only cid is reset, and the name fields keep their old values. Every button tests
                // cid first, so the stale names are never used.
                cid = -1;
            }
        }
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (cid != -1)
            {
                MessageBoxResult res = MessageBox.Show("Are you sure want to Delete '" + cNameFull + "' Centre??", "Delete", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                if (res == MessageBoxResult.Yes)
                {
                    try
                    {
                        if (garvozaConnection.garvozaConnecRemote.State == System.Data.ConnectionState.Closed)
                            garvozaConnection.garvozaConnecRemote.Open();
                        // One command runs both deletes. The centre row is deleted first. The
                        // parameter is added only after that first run, so the first statement
                        // carries no parameters.
                        SqlCommand scom = new SqlCommand("delete  from centres where cid=" + cid, garvozaConnection.garvozaConnecRemote);
                        scom.ExecuteNonQuery();
                        // Users are linked to a centre by ulocation holding its short name. If
                        // this second delete fails, the centre row is already gone, and the catch
                        // shows the error without refreshing the grid.
                        scom.CommandText = "delete from smsusers where ulocation=@ulocation";
                        scom.Parameters.AddWithValue("@ulocation", cNameShort ?? "");
                        scom.ExecuteNonQuery();
                        MessageBox.Show("Successfully Deleted");
                        getCentres();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            else
                MessageBox.Show("No centre is selected");
        }
        private void btnViewUsers_Click(object sender, RoutedEventArgs e)
        {
            if (cid != -1)
            {
                // The users window is given the short name, which is the same key used for
                // ulocation above.
                WindowViewUsers winViewUser = new WindowViewUsers(cNameShort);
                winViewUser.ShowDialog();
            }
            else
                MessageBox.Show("No centre is selected");
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (cid != -1)
            {
                windowUpdateCentre winUpdateCenter = new windowUpdateCentre(cid);
                // ShowDialog blocks until the edit window closes, so the reload that follows shows
                // any saved changes.
                winUpdateCenter.ShowDialog();
                getCentres();
            }
            else
                MessageBox.Show("No centre is selected");

        }

        private void btnViewInfo_Click(object sender, RoutedEventArgs e)
        {
            if (cid != -1)
            {
                windowViewCentreInfo wind = new windowViewCentreInfo(cNameShort);
                wind.ShowDialog();
            }
            else
                System.Windows.MessageBox.Show("No centre is selected");
        }

        private void btnUpdateSMSBalance_Click(object sender, RoutedEventArgs e)
        {
            if (cid != -1)
            {
                // The balance window gets the id for its query and the full name.
                windowUpdateSMSBalnce wind = new windowUpdateSMSBalnce(cid,cNameFull);
                wind.ShowDialog();
                getCentres();
            }
            else
                System.Windows.MessageBox.Show("No centre is selected");
        }
    }
}
