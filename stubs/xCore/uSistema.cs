// Stand-in for the maker's framework xCore (not in the repository, served by no registry):
// the system base class with the members the project calls. Sign-in is not rebuilt.
using System;
using System.Data;

namespace xCore
{
    public class uSistema
    {
        public class CoreConfig
        {
            public short Mandt;
            public string RutaSistema = AppDomain.CurrentDomain.BaseDirectory;
        }

        public class Usuario
        {
            public long idUsuario;
        }

        public class UserDataAndPrivileges
        {
            public Usuario Usuario = new Usuario();
        }

        public static CoreConfig coreConfig = new CoreConfig();
        public static UserDataAndPrivileges userDataAndPrivileges = new UserDataAndPrivileges();
        public static DataSet ds_Sistema = new DataSet();
        public static DateTime FechaCERO = new DateTime(1900, 1, 1);

        public static DateTime FechaActual()
        {
            return DateTime.Now;
        }
    }
}
