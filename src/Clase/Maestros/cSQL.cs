/*
 * Shared database helpers for the master classes. Each opens its own connection from
 * uConexion.cadena_conexion and passes values as named parameters. Consultar fills a DataTable and
 * lets exceptions reach the caller. Ejecutar and CrearModificarID catch them instead, and report
 * failure through uRetorno with Correcto false and a message starting with "ERROR: ".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using xCore;

namespace ERP.Clase.Maestros
{
    /// <summary>
    /// Consultas con parametros que comparten las clases de maestros.
    /// </summary>
    internal static class cSQL
    {
        private static void agregarParametros(SqlCommand comando, Dictionary<string, object> valores)
        {
            foreach (KeyValuePair<string, object> valor in valores)
                comando.Parameters.AddWithValue(valor.Key, valor.Value ?? DBNull.Value);
        }

        public static DataTable Consultar(string select, Dictionary<string, object> valores)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter da = new SqlDataAdapter(select, uConexion.cadena_conexion);
            agregarParametros(da.SelectCommand, valores);
            // Fill opens and closes the connection itself; there is no try here, so errors throw
            // to the caller.
            da.Fill(dt);
            return dt;
        }

        public static uRetorno Ejecutar(string sql, Dictionary<string, object> valores)
        {
            uRetorno retorno = new uRetorno(true);
            try
            {
                using (SqlConnection cnn = new SqlConnection(uConexion.cadena_conexion))
                {
                    cnn.Open();
                    SqlCommand com = new SqlCommand(sql, cnn);
                    agregarParametros(com, valores);
                    com.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                retorno.Correcto = false;
                retorno.Mensaje = "ERROR: " + ex.Message;
            }
            return retorno;
        }

        /// <summary>
        /// Actualiza el registro cuando el id existe; si no, lo inserta y devuelve en id el nuevo
        /// valor que da SCOPE_IDENTITY.
        /// </summary>
        public static uRetorno CrearModificarID(string update, string insert, Dictionary<string, object> valores, ref long id)
        {
            uRetorno retorno = new uRetorno(true);
            SqlConnection cnn = new SqlConnection(uConexion.cadena_conexion);
            // Open and BeginTransaction sit before the try, so a connection failure throws instead
            // of returning Correcto false.
            cnn.Open();
            // Serializable isolation keeps the UPDATE check and any following INSERT in one
            // transaction, so both commit or neither does.
            SqlTransaction tr = cnn.BeginTransaction(IsolationLevel.Serializable);
            try
            {
                // @id is written into the caller's dictionary, which the INSERT command receives
                // as well.
                valores["@id"] = id;
                SqlCommand com = new SqlCommand(update, cnn, tr);
                agregarParametros(com, valores);
                // An id of 0 never runs the UPDATE; otherwise an UPDATE that touches no row falls
                // through to the INSERT. Example: id 12 with no row 12 inserts, and id becomes the
                // new identity.
                if (id == 0 || com.ExecuteNonQuery() == 0)
                {
                    com = new SqlCommand(insert + "; SELECT SCOPE_IDENTITY();", cnn, tr);
                    agregarParametros(com, valores);
                    id = Convert.ToInt64(com.ExecuteScalar());
                }
                tr.Commit();
            }
            catch (Exception ex)
            {
                tr.Rollback();
                retorno.Correcto = false;
                retorno.Mensaje = "ERROR: " + ex.Message;
            }
            finally
            {
                cnn.Close();
            }
            return retorno;
        }
    }
}
