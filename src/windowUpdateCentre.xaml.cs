/*
 * Edits one row of centres, chosen by the cid passed to the constructor. On load, getInfo reads
 * the row by column position into the form. Save calls validate, turns the three date boxes into
 * month-day-year strings and runs an UPDATE in which the text fields are parameters. Two LostFocus
 * checks run as the user types: the sender ID must be six letters, and the short name must not
 * belong to another centre. The window closes only after a successful update.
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
    /// Interaction logic for windowUpdateCentre.xaml
    /// </summary>
    public partial class windowUpdateCentre : Window
    {
        /// <summary>
        /// centreID is set once in the constructor and used in every query as the key of the row
        /// being edited.
        /// </summary>
        int centreID = -1;
        public windowUpdateCentre(int cid)
        {
            InitializeComponent();
            centreID = cid;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The short name box gets focus before the fields are filled, so leaving it later runs
            // the duplicate-name check against the loaded value.
            txtCentreShortName.Focus();
            getInfo();
        }

        private void getInfo()
        {
            try
            {
                if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                    garvozaConnection.garvozaConnecRemote.Open();
                SqlCommand cmdCentre = new SqlCommand("select * from centres where cid="+centreID, garvozaConnection.garvozaConnecRemote);

                SqlDataReader readCentre = cmdCentre.ExecuteReader();

                // If no row has this id, the form stays empty, and validate then blocks saving
                // until the required fields are typed in.
                if (readCentre.Read())
                {
                    // Values are read by position. Columns 1 to 5 are the short name, full name,
                    // owner name, owner contact and email. Column 6 is skipped.
                    txtCentreShortName.Text = readCentre.GetValue(1).ToString();
                    txtFullName.Text = readCentre.GetValue(2).ToString();
                    
                    txtOwnerName.Text = readCentre.GetValue(3).ToString();
                    txtOwnerCont.Text=readCentre.GetValue(4).ToString();
                    txtEmail.Text=readCentre.GetValue(5).ToString();
                    // Columns 7, 8 and 9 are the owner's date of birth, the address and the join
                    // date. All three are shown as the text from ToString.
                    dateTimeOwnerDOB.Text=readCentre.GetValue(7).ToString();
                    txtAddress.Text=readCentre.GetValue(8).ToString();
                    dateTimeJoinDate.Text=readCentre.GetValue(9).ToString();
                    string cc=readCentre.GetValue(10).ToString();
                    // Only the exact text Yes checks the Yes button. Any other value, including a
                    // null column that gives an empty string, checks No.
                    if (cc == "Yes")
                        radioYesSms.IsChecked = true;
                    else
                        radioNoSms.IsChecked = true;
                    // Column 12 is the validity date, columns 16 and 17 are the two centre
                    // contacts, 18 is the sender ID, and 19 is the centre name used in SMS.
                    dateTimeValidityUpto.Text=readCentre.GetValue(12).ToString();
                    txtCont1.Text=readCentre.GetValue(16).ToString();
                    txtCont2.Text=readCentre.GetValue(17).ToString();
                    txtSenderID.Text=readCentre.GetValue(18).ToString();
                    txtCentreNameForSMS.Text=readCentre.GetValue(19).ToString();
                }
               
                // The reader must be closed before another command can run on the same connection,
                // because a SqlConnection without MARS allows only one open reader.
                readCentre.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            
        }


        /// <summary>
        /// The owner name, owner contact, email, owner date of birth and second contact are
        /// optional. A missing date of birth is handled in btnSave_Click by a separate statement.
        /// </summary>
        private bool validate()
        {
            if (txtFullName.Text == "")
                return false;
            else if (txtAddress.Text == "")
                return false;
            else if (dateTimeJoinDate.Text == "")
                return false;
            else if (dateTimeValidityUpto.Text == "")
                return false;
            else if (radioNoSms.IsChecked == false && radioYesSms.IsChecked == false)
                return false;
            else if (txtSenderID.Text == "")
                return false;
            else if (txtCentreNameForSMS.Text == "")
                return false;
            
            else if (txtCont1.Text == "")
                return false;
            else
                return true;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {

            if (validate())
            {
                try
                {
                    if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                        garvozaConnection.garvozaConnecRemote.Open();
                    // The placeholder text is replaced in both branches below before the command
                    // runs.
                    SqlCommand cmdcentres = new SqlCommand("=", garvozaConnection.garvozaConnecRemote);

                    SqlParameter p_cnameShort = new SqlParameter("cNameShort", txtCentreShortName.Text);
                    SqlParameter p_cnamefull = new SqlParameter("cNameFull", txtFullName.Text);

                    SqlParameter p_cEmail = new SqlParameter("owneremail", txtEmail.Text);

                    SqlParameter p_cadd = new SqlParameter("caddress", txtAddress.Text);
                    
                    // The date text is parsed with the current culture. A value it cannot parse
                    // throws, the catch shows the message and nothing is written.
                    DateTime estDate=Convert.ToDateTime(dateTimeJoinDate.Text);
                    // The date is rebuilt as month-day-year without zero padding. For example,
                    // month 3 and day 15 give "3-15-" followed by the year.
                    string strEstDate=estDate.Month+"-"+estDate.Day+"-"+estDate.Year;

                    DateTime dtu = Convert.ToDateTime(dateTimeValidityUpto.Text);
                    string dtUpto = dtu.Month + "-" + dtu.Day + "-" + dtu.Year;

                    string strDOB="";
                    if (dateTimeOwnerDOB.Text != "")
                    {
                        DateTime dtb = Convert.ToDateTime(dateTimeOwnerDOB.Text);
                        strDOB = dtb.Month + "-" + dtb.Day + "-" + dtb.Year;
                    }

                    // validate guarantees that one radio button is checked. If both were checked,
                    // Yes would win because it is tested last.
                    string issms="";
                    if (radioNoSms.IsChecked == true)
                        issms="No";

                    if (radioYesSms.IsChecked == true)
                        issms = "Yes";


                    


                        SqlParameter p_ownername = new SqlParameter("cOwnerName", txtOwnerName.Text);
                        SqlParameter p_ownercont = new SqlParameter("ownercont", txtOwnerCont.Text);
                       

                        SqlParameter p_cNameSMS = new SqlParameter("centreNameForSMS", txtCentreNameForSMS.Text);
                        SqlParameter p_senderid = new SqlParameter("senderID", txtSenderID.Text);
                        SqlParameter p_centreCont1 = new SqlParameter("cont1", txtCont1.Text);
                        SqlParameter p_centreCont2 = new SqlParameter("cont2", txtCont2.Text);

                        // Both statements set the same columns, except that ownerDob is written
                        // only when a date of birth was entered; otherwise the stored value is
                        // left as it is. The dates and the SMS flag go in as quoted literals,
                        // while the text fields go in as parameters.
                        if (dateTimeOwnerDOB.Text != "")
                        {
                            cmdcentres.CommandText = "update centres set cNameShort=@cNameShort,cNameFull=@cNameFull,cOwnerName=@cOwnerName," +
                          "ownercont=@ownercont,owneremail=@owneremail,caddress=@caddress,establishdate='" + strEstDate + "',cValidityUpto='" + dtUpto +
                          "',ownerDob='" + strDOB + "',issmsallowed='" + issms + "',centrenameforsms=@centreNameForSMS,senderid=@senderID," +
                          "centrecont1=@cont1,centrecont2=@cont2 where cid=" + centreID;
                        }
                        else
                        {
                            cmdcentres.CommandText = "update centres set cNameShort=@cNameShort,cNameFull=@cNameFull,cOwnerName=@cOwnerName," +
                          "ownercont=@ownercont,owneremail=@owneremail,caddress=@caddress,establishdate='" + strEstDate + "',cValidityUpto='" + dtUpto +
                          "',issmsallowed='" + issms + "',centrenameforsms=@centreNameForSMS,senderid=@senderID," +
                          "centrecont1=@cont1,centrecont2=@cont2 where cid=" + centreID;
                        }
                        // Both statement texts refer to all ten of these parameters, so the same
                        // set serves either branch.
                        cmdcentres.Parameters.Add(p_cnameShort);
                        cmdcentres.Parameters.Add(p_cnamefull);
                        cmdcentres.Parameters.Add(p_ownername);
                        cmdcentres.Parameters.Add(p_ownercont);
                        cmdcentres.Parameters.Add(p_cEmail);
                        cmdcentres.Parameters.Add(p_cadd);
                        cmdcentres.Parameters.Add(p_cNameSMS);
                        cmdcentres.Parameters.Add(p_senderid);
                        cmdcentres.Parameters.Add(p_centreCont1);
                        cmdcentres.Parameters.Add(p_centreCont2);

                        // Close runs only if the update returned normally. On an error the window
                        // stays open with the user's edits still in place.
                        cmdcentres.ExecuteNonQuery();
                        MessageBox.Show("Successfully Updated");
                        Close();


                }

                
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            }
            else
            {
                MessageBox.Show("Some important fields are pending");
            }
        }

        private void txtSenderID_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty box is allowed here, and validate rejects it at save time.
            if (txtSenderID.Text != "")
            {
                if (txtSenderID.Text.Length == 6)
                {
                    // Each character must be an ASCII letter from A to Z or a to z. For example,
                    // AB12CD fails at the 1, and the box is cleared and refocused.
                    char[] parr = txtSenderID.Text.ToCharArray();
                    bool ch = true;
                    for (int i = 0; i < parr.Length; i++)
                    {
                        if ((parr[i] >= 'A' && parr[i] <= 'Z') || (parr[i] >= 'a' && parr[i] <= 'z'))
                        {
                        }
                        else
                            ch = false;
                        
                    }


                    if (ch==false)
                    {
                        MessageBox.Show("Please enter only 6 alphabats. example: DSGVSN");
                        txtSenderID.Text = "";
                        txtSenderID.Focus();
                        
                    }
                }
                else
                {
                   // Any length other than six gets this separate message, and the box is cleared.
                   MessageBox.Show("SMS Sender ID should be of exactly 6 alphabats"); 
                txtSenderID.Text = "";
                  txtSenderID.Focus();
                }
            }
           
        }

        /// <summary>
        /// A short name is rejected if another row in centres already has it; the row of this
        /// centre (cid is centreID) does not count. The box is then cleared and refocused.
        /// </summary>
        private void txtCentreShortName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtCentreShortName.Text != "")
            {
                try
                {
                    if (garvozaConnection.garvozaConnecRemote.State == ConnectionState.Closed)
                        garvozaConnection.garvozaConnecRemote.Open();
                    SqlCommand cmd = new SqlCommand("", garvozaConnection.garvozaConnecRemote);
                    SqlParameter p_cnameShort = new SqlParameter("cNameShort", txtCentreShortName.Text);


                    cmd.CommandText = "select * from centres where cNameShort=@cNameShort";
                    cmd.Parameters.Add(p_cnameShort);
                    // The parameterised query returns every centre with this short name, including
                    // this centre's own row.
                    SqlDataReader read = cmd.ExecuteReader();

                    // select * returns cid first. cid is unique, so when the first row is this
                    // centre's own, any second row is another centre's.
                    if (read.Read() && (Convert.ToInt32(read.GetValue(0)) != centreID || read.Read()))
                    {
                        MessageBox.Show("This Centre Short name is already reserved. Try Another One");
                        txtCentreShortName.Text = "";
                        txtCentreShortName.Focus();

                    }
                    // Closing the reader frees the connection for the next command.
                    read.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            
        }
    }
}
