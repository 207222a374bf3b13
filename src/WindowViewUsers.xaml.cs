using System;
using System.Windows;
using System.Data.SqlClient;
using System.Data;
namespace eData_Manager
{
    /// <summary>
    /// Interaction logic for WindowViewUsers.xaml
    /// </summary>
    public partial class WindowViewUsers : Window
    {
        string cname = "";
        /// <summary>
        /// Users belong to a centre by its short name, held in their ulocation.
        /// </summary>
        public WindowViewUsers(string cnameShort)
        {
            InitializeComponent();
            cname = cnameShort;
        }

        /// <summary>
        /// Loads as pageViewAllUsers.getUsers does: superadmin rows left out, and every column
        /// only for a superadmin.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                    garvozaConnection.garvozaConnecRemote.Open();
                string columns = MainWindow.userRights == "superadmin" ? "*" : "uid,uname,ulocation,urights";
                SqlDataAdapter da = new SqlDataAdapter("select " + columns + " from smsusers where urights<>'superadmin' and ulocation=@ulocation", garvozaConnection.garvozaConnecRemote);
                da.SelectCommand.Parameters.AddWithValue("@ulocation", cname);

                DataSet ds = new DataSet();
                da.Fill(ds, "smsUsers");
                dataGridView.ItemsSource = ds.Tables[0].AsDataView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
