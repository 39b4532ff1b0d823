// Stand-in for the maker's framework xCore: the base of the search screens. It runs SqlQuery,
// keeps the rows whose criterio holds the searched text and hands each row to the subclass.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Controls;

namespace xCore
{
    public class cBusqueda<T>
    {
        public string SqlQuery { get; set; }
        public List<T> ListaOrigen { get; set; }
        public DataGrid DataGridBusqueda { get; set; }
        public bool IncludeInactives { get; set; }
        /// <summary>Values of the @names that SqlQuery uses.</summary>
        public Dictionary<string, object> ParametrosQuery { get; } = new Dictionary<string, object>();

        public cBusqueda(ref DataGrid dataGridBusqueda_)
        {
            DataGridBusqueda = dataGridBusqueda_;
            ListaOrigen = new List<T>();
            IncludeInactives = true;
        }

        public virtual void dataGridAdjust(ref DataGrid grid, int factor)
        {
        }

        public virtual uRetorno addGridRow(SqlDataReader reader)
        {
            return new uRetorno(true);
        }

        public virtual uRetorno addItemToListaOrigen(ref SqlDataReader reader)
        {
            return new uRetorno(true);
        }

        public virtual string delegadoMetodoLeyenda()
        {
            return "Tot: " + ListaOrigen.Count;
        }

        /// <summary>
        /// Runs SqlQuery, keeping the rows whose criterio holds the text and, unless inactive rows
        /// are included, whose activo is 1. The legend goes to the grid's Tag for the search panel.
        /// </summary>
        public virtual uRetorno makeSearch(string criterio)
        {
            uRetorno retorno = new uRetorno(true);
            string sql = "select * from (" + SqlQuery + ") busqueda where busqueda.criterio like @criterio";
            if (!IncludeInactives)
                sql += " and busqueda.activo = 1";
            try
            {
                using (SqlConnection conn = new SqlConnection(uConexion.cadena_conexion))
                {
                    conn.Open();
                    SqlCommand comando = new SqlCommand(sql, conn);
                    comando.Parameters.AddWithValue("@criterio", "%" + (criterio ?? "") + "%");
                    foreach (KeyValuePair<string, object> parametro in ParametrosQuery)
                        comando.Parameters.AddWithValue(parametro.Key, parametro.Value);
                    SqlDataReader reader = comando.ExecuteReader();
                    while (reader.Read())
                    {
                        addItemToListaOrigen(ref reader);
                        addGridRow(reader);
                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                retorno.Correcto = false;
                retorno.Mensaje = ex.Message;
            }
            if (DataGridBusqueda != null)
                DataGridBusqueda.Tag = delegadoMetodoLeyenda();
            return retorno;
        }
    }
}
