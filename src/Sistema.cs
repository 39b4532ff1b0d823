/*
 * Holds application-wide static settings and loads shared lookup tables into the ds_Sistema
 * dataset. inicializarSistema only delegates to cargar_ds. cargar_ds opens one SqlConnection and
 * fills Pais, TipoContacto and EntidadBancaria in that order; a failing query skips the remaining
 * ones, marks the result as not correct and shows error messages. The connection is closed in
 * every case. definirConexionIntegracion builds a separate integration connection string from the
 * given server, database, login and password and stores it in cConexion.
 */
namespace ERP
{
    using System;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Windows;

    using xCore;
    using ERP.LANNOBEX.Clase;


    public class Sistema : uSistema
    {
        // Información del sistema
        public static bool Avisos = true;
        public static string NombreAplication = "Mini ERP";
        public static string ProgramVersion = "1.0b";
        public static string ProgramReleased = "2014.07.07";
        public static string ProgramBuild = "101";
        public static string Modulo = "Calrevo Gym Control";

        // Nombre de los ficheros de configuración
        public static string nombreFicheroModuleConfig = "CEEDconfig";

        // configuración particular
        public static cConfigLANNOBEX moduleConfig = new cConfigLANNOBEX();

        public static uRetorno inicializarSistema()
        {
            // cargar el dataset del sistema
            return cargar_ds();
        }


        public static uRetorno definirConexionIntegracion(uDatosConexion datosconexionIntegracion)
        {
            // Nothing in this method sets the result to failure, so callers always get the result
            // created here.
            uRetorno retorno = new uRetorno(true);

            cConexion.cadena_conexion_ScIntegracion = uConexion.definir_cadena_conexion_SQL(datosconexionIntegracion.Servidor,
                datosconexionIntegracion.BaseDATOS,
                datosconexionIntegracion.Login,
                datosconexionIntegracion.Pass);

            return retorno;
        }





        // Inicializar el dataset propio del sistema
        public static uRetorno cargar_ds()
        {
            SqlConnection cn_Conexion = new SqlConnection(uConexion.cadena_conexion);
            uRetorno retorno = new uRetorno(true);

            // A new dataset replaces the old one on every call, so tables from an earlier load are
            // dropped. If a later query fails, the dataset keeps only the tables that were filled
            // before it.
            ds_Sistema = new System.Data.DataSet();

            try
            {
                cn_Conexion.Open();

                SqlDataAdapter da_Buscar;
                string sSQL;

                // Cargar los paises
                sSQL = "select * from Pais";
                da_Buscar = new SqlDataAdapter(sSQL, cn_Conexion);
                // Fill with a table name creates that table in the dataset. The connection is
                // already open, so the adapter uses it as it is.
                da_Buscar.Fill(ds_Sistema, "Pais");

                // los tipo contactos
                sSQL = "select * from TipoContacto";
                da_Buscar = new SqlDataAdapter(sSQL, cn_Conexion);
                da_Buscar.Fill(ds_Sistema, "TipoContacto");

                // Cargar entidades bancarias
                sSQL = "select * from EntidadBancaria";
                da_Buscar = new SqlDataAdapter(sSQL, cn_Conexion);
                da_Buscar.Fill(ds_Sistema, "EntidadBancaria");

            }
            catch (Exception error)
            {
                Console.WriteLine("Error: " + error);
                retorno.Correcto = false;
                uComun.mensaje_error("Error Inicializando DS", cComun.enumClase.Sistema, xComun.enum_errores.erroraplicacion, retorno.Mensaje);
                uComun.mensaje_error("Error Inicializando DS", cComun.enumClase.Sistema, xComun.enum_errores.erroraplicacion, error.Message);

            }
            finally
            {
                // Runs on both success and failure, so the connection is not left open after an
                // exception.
                cn_Conexion.Close();
            }



            return retorno;
        }


        // version del programa
       public static string versionProgramaTexto()
        {
            // Joins the name, version and build fields into one display string; ProgramReleased is
            // not part of it.
            return NombreAplication +
                        " version " + ProgramVersion +
                        " construccion " + ProgramBuild +
                        " desarrollado por Calrevo Informatica - info@obveno.example";
        }
    }
}
