using System.Configuration;
using System.Data.SqlClient;

namespace eData_Manager
{
    /// <summary>
    /// The one connection that every window and page shares. Callers open it when it is closed
    /// and leave it open.
    /// </summary>
    public class garvozaConnection
    {
        public static SqlConnection garvozaConnecRemote = new SqlConnection(ConfigurationManager.ConnectionStrings["garvozaConnecRemote"].ConnectionString);
    }
}
