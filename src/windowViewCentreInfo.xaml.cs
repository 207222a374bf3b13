/*
 * Shows summary figures for one centre, found by its short name: the total and active students,
 * the active and total enquiries, the users, and the SMS balance. One command with a single cName
 * parameter is reused. Its text is swapped before each ExecuteReader, and each result goes into
 * its own label.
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
    /// Interaction logic for windowViewCentreInfo.xaml
    /// </summary>
    public partial class windowViewCentreInfo : Window
    {
        string cname = "";
        public windowViewCentreInfo(string cnameShort)
        {
            InitializeComponent();
            cname = cnameShort;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                    garvozaConnection.garvozaConnecRemote.Open();
                SqlCommand cmd = new SqlCommand("", garvozaConnection.garvozaConnecRemote);
                // The parameter is added once and stays attached to the command, so every query
                // below filters by the same short name.
                SqlParameter p_cname = new SqlParameter("cName", cname);
                cmd.Parameters.Add(p_cname);

                cmd.CommandText = "select count(sid) from dcstudents where centre=@cName";
                // The reader is closed after each query, because the connection can have only one
                // open reader before the next ExecuteReader.
                SqlDataReader read = cmd.ExecuteReader();

                // A count query always returns exactly one row, so these labels are filled even
                // when the count is 0.
                if (read.Read())
                    lblStudents.Content = read.GetValue(0).ToString();

                read.Close();

                cmd.CommandText = "select count(sid) from dcstudents where status='ACTIVE' and centre=@cName";
                read = cmd.ExecuteReader();

                if (read.Read())
                    lblActiveStu.Content = read.GetValue(0).ToString();

                read.Close();

                cmd.CommandText = "select count(eid) from enqTable where estatus='ACTIVE' and eLocation=@cName";
                read = cmd.ExecuteReader();

                if (read.Read())
                    lblActiveEnq.Content = read.GetValue(0).ToString();

                read.Close();


                cmd.CommandText = "select count(eid) from enqTable where  eLocation=@cName";
                read = cmd.ExecuteReader();

                if (read.Read())
                    lblEnq.Content= read.GetValue(0).ToString();

                read.Close();

                // Users are matched on uLocation holding the centre's short name.
                cmd.CommandText = "select count(uid) from smsusers where  uLocation=@cName";
                read = cmd.ExecuteReader();

                if (read.Read())
                    lblUsrs.Content = read.GetValue(0).ToString();

                read.Close();

                // Unlike the counts, this query can return no row. In that case lblSms keeps
                // whatever it showed before.
                cmd.CommandText = "select smsbalance from centres where  cnameshort=@cName";
                read = cmd.ExecuteReader();

                if (read.Read())
                    lblSms.Content = read.GetValue(0).ToString();

                read.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
