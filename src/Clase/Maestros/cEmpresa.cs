/*
 * Two small lookups scoped to the configured mandt: a company by id, and the company linked to a
 * person through EmpresaPersona. Both return null when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using xCore;

namespace ERP.Clase.Maestros
{
    public class cEmpresa
    {
        public long id { get; set; }
        public string nombre { get; set; }

        public static cEmpresa Buscar(long id_)
        {
            DataTable dt = cSQL.Consultar("SELECT * FROM Empresa WHERE (mandt = @mandt and id = @id)", new Dictionary<string, object> { { "@mandt", uSistema.coreConfig.Mandt }, { "@id", id_ } });
            if (dt.Rows.Count == 0)
                return null;
            // Only id and nombre are read, without the DBNull checks and trimming that the other
            // mappers apply.
            return new cEmpresa { id = Convert.ToInt64(dt.Rows[0]["id"]), nombre = Convert.ToString(dt.Rows[0]["nombre"]) };
        }
    }

    public class cEmpresaPersona
    {
        public long idEmpresa { get; set; }
        public long idPersona { get; set; }

        /// <summary>
        /// Devuelve null cuando la persona no esta enlazada a ninguna empresa.
        /// </summary>
        public static cEmpresaPersona BuscarXidPersona(long idPersona_)
        {
            DataTable dt = cSQL.Consultar("SELECT * FROM EmpresaPersona WHERE (mandt = @mandt and idPersona = @idPersona)", new Dictionary<string, object> { { "@mandt", uSistema.coreConfig.Mandt }, { "@idPersona", idPersona_ } });
            if (dt.Rows.Count == 0)
                return null;
            // If the person is linked to several companies, only the first row the query returns
            // is used.
            return new cEmpresaPersona { idEmpresa = Convert.ToInt64(dt.Rows[0]["idEmpresa"]), idPersona = idPersona_ };
        }
    }
}
