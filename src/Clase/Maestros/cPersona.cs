/*
 * Loads, names and saves people from the Persona table. Objects come either from a DataRow through
 * row2cPersona, which Buscar uses, or straight from an open SqlDataReader. CrearModificarID saves
 * through cSQL.CrearModificarID and stores the resulting id on the object. nombreCompleto and
 * devolverNombrecompletoXid give the display name built from apellido and nombre.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using xCore;

namespace ERP.Clase.Maestros
{
    public class cPersona
    {
        public short mandt { get; set; }
        public long id { get; set; }
        public string dni { get; set; }
        public string nombre { get; set; }
        public string apellido { get; set; }
        public string direccion { get; set; }

        /// <summary>
        /// Apellido y nombre, como se escribe el pagador en la ficha.
        /// </summary>
        public string nombreCompleto
        {
            // Each part is trimmed and null counts as empty. The outer Trim drops the separating
            // space when one part is missing: apellido " X " with nombre null gives "X".
            get { return ((apellido ?? "").Trim() + " " + (nombre ?? "").Trim()).Trim(); }
        }

        public cPersona()
        {
            mandt = uSistema.coreConfig.Mandt;
        }

        /// <summary>
        /// Toma de la fila de una busqueda el id, dni, nombre, apellido y direccion.
        /// </summary>
        public cPersona(ref SqlDataReader reader) : this()
        {
            // Values are not trimmed here, unlike in row2cPersona. mandt stays the configured one
            // set by this(), since the reader's mandt column is not read.
            id = Convert.ToInt64(reader["id"]);
            dni = Convert.ToString(reader["dni"]);
            nombre = Convert.ToString(reader["nombre"]);
            apellido = Convert.ToString(reader["apellido"]);
            direccion = Convert.ToString(reader["direccion"]);
        }

        private static cPersona row2cPersona(DataRow r)
        {
            cPersona o = new cPersona();
            if (r["mandt"] != DBNull.Value) o.mandt = Convert.ToInt16(r["mandt"]);
            if (r["id"] != DBNull.Value) o.id = Convert.ToInt64(r["id"]);
            if (r["dni"] != DBNull.Value) o.dni = Convert.ToString(r["dni"]).Trim();
            if (r["nombre"] != DBNull.Value) o.nombre = Convert.ToString(r["nombre"]).Trim();
            if (r["apellido"] != DBNull.Value) o.apellido = Convert.ToString(r["apellido"]).Trim();
            if (r["direccion"] != DBNull.Value) o.direccion = Convert.ToString(r["direccion"]).Trim();
            return o;
        }

        public static cPersona Buscar(long id_)
        {
            // Filtered by id alone; the returned mandt is whatever the row holds, and null means
            // no row was found.
            DataTable dt = cSQL.Consultar("SELECT * FROM Persona WHERE (id = @id)", new Dictionary<string, object> { { "@id", id_ } });
            return dt.Rows.Count > 0 ? row2cPersona(dt.Rows[0]) : null;
        }

        public static string devolverNombrecompletoXid(long id_)
        {
            cPersona persona = Buscar(id_);
            // An unknown id gives an empty name rather than null.
            return persona == null ? "" : persona.nombreCompleto;
        }

        public static uRetorno CrearModificarID(ref cPersona cPersona_)
        {
            // Passing id 0 makes cSQL insert; the new identity then replaces the id on the object.
            long id = cPersona_.id;
            uRetorno retorno = cSQL.CrearModificarID(
                "UPDATE Persona SET dni = @dni, nombre = @nombre, apellido = @apellido, direccion = @direccion WHERE (mandt = @mandt and id = @id)",
                "INSERT INTO Persona(mandt, dni, nombre, apellido, direccion) VALUES (@mandt, @dni, @nombre, @apellido, @direccion)",
                new Dictionary<string, object> { { "@mandt", cPersona_.mandt }, { "@dni", cPersona_.dni }, { "@nombre", cPersona_.nombre }, { "@apellido", cPersona_.apellido }, { "@direccion", cPersona_.direccion } },
                ref id);
            cPersona_.id = id;
            return retorno;
        }
    }
}
