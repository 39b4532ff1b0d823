using System.Data;
using System.Data.SqlClient;
using xCore;

namespace ERP.LANNOBEX
{
    /// <summary>
    /// El conjunto de datos del informe de prueba: la tabla personaContacto.
    /// </summary>
    public class miniERPDataSet : DataSet
    {
        public miniERPDataSet()
        {
            personaContacto = Tables.Add("personaContacto");
        }

        public DataTable personaContacto { get; private set; }
    }
}

namespace ERP.LANNOBEX.miniERPDataSetTableAdapters
{
    public class personaContactoTableAdapter
    {
        public bool ClearBeforeFill { get; set; }

        /// <summary>
        /// Carga los contactos de las personas del mandante actual, con las columnas del
        /// subinforme de contactos.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            if (ClearBeforeFill)
                dataTable.Clear();
            SqlDataAdapter da = new SqlDataAdapter("select perCont.idPersona, cont.id, tipCont.tipoContacto, cont.contacto, isnull(cont.observaciones,' ') as observaciones " +
                "from PersonaContactos perCont, Contacto cont, TipoContacto tipCont " +
                "where perCont.idContacto = cont.id and cont.idTipoContacto = tipCont.idTipoContacto and perCont.mandt = cont.mandt and perCont.mandt = @mandt " +
                "order by perCont.idPersona, perCont.orden", uConexion.cadena_conexion);
            da.SelectCommand.Parameters.AddWithValue("@mandt", uSistema.coreConfig.Mandt);
            return da.Fill(dataTable);
        }
    }
}
