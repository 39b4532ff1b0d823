/*
 * Maps rows of the Contacto table to objects and saves one back through cSQL.CrearModificarID.
 * That call updates the row with this mandt and id, or inserts a new one. A new object takes its
 * mandt from the core configuration. The id given on insert is written back into the object, so
 * later saves update that row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using xCore;

namespace ERP.Clase.Maestros
{
    public class cContacto
    {
        public short mandt { get; set; }
        public long id { get; set; }
        public int idTipoContacto { get; set; }
        public string contacto { get; set; }
        public string observaciones { get; set; }

        public cContacto()
        {
            mandt = uSistema.coreConfig.Mandt;
        }

        /// <summary>
        /// DBNull columns keep their default (0 or null), and text is trimmed. It is internal so
        /// that cPersonaContactos can map its joined rows with it.
        /// </summary>
        internal static cContacto row2cContacto(DataRow r)
        {
            cContacto o = new cContacto();
            if (r["mandt"] != DBNull.Value) o.mandt = Convert.ToInt16(r["mandt"]);
            if (r["id"] != DBNull.Value) o.id = Convert.ToInt64(r["id"]);
            if (r["idTipoContacto"] != DBNull.Value) o.idTipoContacto = Convert.ToInt32(r["idTipoContacto"]);
            if (r["contacto"] != DBNull.Value) o.contacto = Convert.ToString(r["contacto"]).Trim();
            if (r["observaciones"] != DBNull.Value) o.observaciones = Convert.ToString(r["observaciones"]).Trim();
            return o;
        }

        public static uRetorno CrearModificarID(cContacto cContacto_)
        {
            // @id is not in the dictionary below: cSQL adds it from this copy, and an id of 0
            // means insert.
            long id = cContacto_.id;
            uRetorno retorno = cSQL.CrearModificarID(
                "UPDATE Contacto SET idTipoContacto = @idTipoContacto, contacto = @contacto, observaciones = @observaciones WHERE (mandt = @mandt and id = @id)",
                "INSERT INTO Contacto(mandt, idTipoContacto, contacto, observaciones) VALUES (@mandt, @idTipoContacto, @contacto, @observaciones)",
                new Dictionary<string, object> { { "@mandt", cContacto_.mandt }, { "@idTipoContacto", cContacto_.idTipoContacto }, { "@contacto", cContacto_.contacto }, { "@observaciones", cContacto_.observaciones } },
                ref id);
            cContacto_.id = id;
            return retorno;
        }
    }
}
