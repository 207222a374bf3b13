/*
 * Lists the rows of smsusers whose urights is not superadmin in a grid and deletes the one the
 * user picks. Page_Loaded fills the grid through getUsers. Each selection change stores the chosen
 * row's first two columns in uid and uname. btnDelete_Click reads those fields, asks for
 * confirmation, deletes by uid and then reloads the grid. A superadmin gets every column, while
 * other users get only uid, uname, ulocation and urights.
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
    /// Interaction logic for pageViewAllUsers.xaml
    /// </summary>
    public partial class pageViewAllUsers : Page
    {
        /// <summary>
        /// uid holds -1 whenever no usable row is selected, and btnDelete_Click refuses to act on
        /// -1.
        /// </summary>
        int uid = -1;
        string uname = "";
        public pageViewAllUsers()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            getUsers();
           
        }

        private void getUsers()
        {
            try
            {
                // The shared connection is opened only when it is Closed and is never closed here,
                // so later handlers find it already open.
                if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                    garvozaConnection.garvozaConnecRemote.Open();
                SqlDataAdapter da;

                // Both queries leave superadmin rows out. The narrow column list starts with uid
                // and uname, which are the positions the selection handler reads.
                if (MainWindow.userRights == "superadmin")
                {
                      da = new SqlDataAdapter("select *  from smsusers where urights<>'superadmin'", garvozaConnection.garvozaConnecRemote);
                }
                else
                 da = new SqlDataAdapter("select uid,uname,ulocation,urights  from smsusers where urights<>'superadmin'", garvozaConnection.garvozaConnecRemote);


                DataSet ds = new DataSet();
                da.Fill(ds, "smsUsers");
                // Each grid row is bound as a DataRowView of this table, which is the type the
                // selection handler casts SelectedItem to.
                dataGridView.ItemsSource = ds.Tables[0].AsDataView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        private void dataGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // If nothing is selected, for example after the grid is reloaded, this throws, and
                // the catch sets uid back to -1.
                DataRowView dr = (DataRowView)dataGridView.SelectedItem;
                int index = dataGridView.CurrentCell.Column.DisplayIndex;
                // Column 0 is converted to an int for the delete statement. Column 1 is kept only
                // as the name shown in the confirmation.
                uid = Convert.ToInt32(dr.Row.ItemArray[0].ToString());
                uname = dr.Row.ItemArray[1].ToString();
            }
            catch (Exception)
            {
                uid = -1;
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (uid != -1)
            {
                MessageBoxResult mbr = MessageBox.Show("Are your sure want to delete '" + uname+"'?", "Delete User", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                if (mbr == MessageBoxResult.Yes)
                {
                    try
                    {
                        if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                            garvozaConnection.garvozaConnecRemote.Open();
                        SqlCommand cmd = new SqlCommand("delete from smsusers where uid=" + uid,garvozaConnection.garvozaConnecRemote);
                        cmd.ExecuteNonQuery();
                        MessageBox.Show("Successfully Deleted");
                        // After a successful delete the grid is refilled, so the deleted row
                        // disappears from the list.
                        getUsers();


                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        // After a failed delete the selection is forgotten, so the user must pick
                        // a row again before retrying.
                        uid = -1;
                    }
                }
                
            }
            else
                MessageBox.Show("No user is selected");

            
        }
        
    }
}
