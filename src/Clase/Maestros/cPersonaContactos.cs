/*
 * Manages the ordered links between a person and contact records in PersonaContactos. Links are
 * read either as the contacts themselves, joined and sorted by orden, or as raw link rows.
 * BorrarIdentityNotINxIdPersona drops a person's links to contacts missing from a given list.
 * CrearModificarID saves one link, updating or inserting through cSQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using xCore;

namespace ERP.Clase.Maestros
{
    public class cPersonaContactos
    {
        public short mandt { get; set; }
        public long id { get; set; }
        public int orden { get; set; }
        public long idPersona { get; set; }
        public long idContacto { get; set; }

        public cPersonaContactos(short mandt_, long id_, int orden_, long idPersona_, long idContacto_)
        {
            mandt = mandt_;
            id = id_;
            orden = orden_;
            idPersona = idPersona_;
            idContacto = idContacto_;
        }

        /// <summary>
        /// Los contactos de la persona, en el orden de sus enlaces.
        /// </summary>
        public static List<cContacto> getPersonaContactos(long idPersona_, short mandt_)
        {
            // The join matches on both id and mandt, so a link only finds a contact of the same
            // mandt. Links whose contact row is gone are left out.
            DataTable dt = cSQL.Consultar("SELECT cont.* FROM PersonaContactos perCont, Contacto cont WHERE (perCont.idContacto = cont.id and perCont.mandt = cont.mandt and perCont.idPersona = @idPersona and perCont.mandt = @mandt) ORDER BY perCont.orden",
                new Dictionary<string, object> { { "@idPersona", idPersona_ }, { "@mandt", mandt_ } });
            return dt.Rows.Cast<DataRow>().Select(cContacto.row2cContacto).ToList();
        }

        /// <summary>
        /// Devuelve null, no un array vacio, cuando la persona no tiene enlaces.
        /// </summary>
        public static cPersonaContactos[] BuscarMuchosIdPersona(long idPersona_, short mandt_)
        {
            DataTable dt = cSQL.Consultar("SELECT * FROM PersonaContactos WHERE (idPersona = @idPersona and mandt = @mandt)",
                new Dictionary<string, object> { { "@idPersona", idPersona_ }, { "@mandt", mandt_ } });
            if (dt.Rows.Count == 0)
                return null;
            // Unlike the DBNull-checked mappers, a NULL in any of these columns makes Convert
            // throw.
            return dt.Rows.Cast<DataRow>().Select(r => new cPersonaContactos(Convert.ToInt16(r["mandt"]), Convert.ToInt64(r["id"]), Convert.ToInt32(r["orden"]), Convert.ToInt64(r["idPersona"]), Convert.ToInt64(r["idContacto"]))).ToArray();
        }

        /// <summary>
        /// Borra los enlaces de la persona con los contactos que no estan en la lista.
        /// </summary>
        public static uRetorno BorrarIdentityNotINxIdPersona(ref List<cContacto> contactos_, long idPersona_, short mandt_)
        {
            Dictionary<string, object> valores = new Dictionary<string, object> { { "@idPersona", idPersona_ }, { "@mandt", mandt_ } };
            string sql = "DELETE FROM PersonaContactos WHERE (idPersona = @idPersona and mandt = @mandt";
            // Contacts with id 0 have no row yet and are left out of the keep list. Example: ids
            // 5, 0 and 9 give [5, 9], with parameters @idContacto0 = 5 and @idContacto1 = 9. The
            // statement becomes DELETE ... WHERE (idPersona = @idPersona and mandt = @mandt and
            // idContacto NOT IN (@idContacto0, @idContacto1)).
            List<long> ids = contactos_ == null ? new List<long>() : contactos_.Where(x => x.id != 0).Select(x => x.id).ToList();
            // With a null list, or one holding only unsaved contacts, no NOT IN is added, so every
            // link of the person is deleted.
            if (ids.Count > 0)
            {
                for (int i = 0; i < ids.Count; i++)
                    valores["@idContacto" + i] = ids[i];
                // Skip(2) passes over @idPersona and @mandt, which were added first, leaving only
                // the @idContacto keys.
                sql += " and idContacto NOT IN (" + string.Join(", ", valores.Keys.Skip(2)) + ")";
            }
            return cSQL.Ejecutar(sql + ")", valores);
        }

        public static uRetorno CrearModificarID(ref cPersonaContactos cPersonaContactos_)
        {
            // An id of 0 inserts a new link; the identity it gets is written back below.
            long id = cPersonaContactos_.id;
            uRetorno retorno = cSQL.CrearModificarID(
                "UPDATE PersonaContactos SET orden = @orden, idPersona = @idPersona, idContacto = @idContacto WHERE (mandt = @mandt and id = @id)",
                "INSERT INTO PersonaContactos(mandt, orden, idPersona, idContacto) VALUES (@mandt, @orden, @idPersona, @idContacto)",
                new Dictionary<string, object> { { "@mandt", cPersonaContactos_.mandt }, { "@orden", cPersonaContactos_.orden }, { "@idPersona", cPersonaContactos_.idPersona }, { "@idContacto", cPersonaContactos_.idContacto } },
                ref id);
            cPersonaContactos_.id = id;
            return retorno;
        }
    }
}
