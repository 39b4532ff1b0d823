// Stand-in for the maker's framework xCore: the connection string of the program.
using System.Data.SqlClient;

namespace xCore
{
    public class uConexion
    {
        public static string cadena_conexion;

        public static string definir_cadena_conexion_SQL(string servidor, string baseDatos, string login, string pass)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = servidor;
            builder.InitialCatalog = baseDatos;
            builder.UserID = login;
            builder.Password = pass;
            return builder.ConnectionString;
        }
    }

    public class uDatosConexion
    {
        public string Servidor { get; set; }
        public string BaseDATOS { get; set; }
        public string Login { get; set; }
        public string Pass { get; set; }
    }
}
