/*
 * Reads and writes rows of the CuentaBancaria table, one bank account per object. Buscar loads a
 * single row by mandt and id, using the configured mandt by default, and maps it with
 * row2cCuentaBancaria. CrearModificarID hands the object to cSQL.CrearModificarID, which updates
 * the matching row or inserts one, and copies the resulting id back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using xCore;

namespace ERP.Clase.Maestros
{
    public class cCuentaBancaria
    {
        public short mandt { get; set; }
        public long id { get; set; }
        public long idEntidadBancaria { get; set; }
        public string sucursal { get; set; }
        public string IBAN { get; set; }
        public string swift { get; set; }
        public string observaciones { get; set; }

        public cCuentaBancaria()
        {
            mandt = uSistema.coreConfig.Mandt;
        }

        /// <summary>
        /// Each column is copied only when it is not DBNull, so missing values stay at 0 or null.
        /// All text columns, IBAN and swift included, are trimmed.
        /// </summary>
        private static cCuentaBancaria row2cCuentaBancaria(DataRow r)
        {
            cCuentaBancaria o = new cCuentaBancaria();
            if (r["mandt"] != DBNull.Value) o.mandt = Convert.ToInt16(r["mandt"]);
            if (r["id"] != DBNull.Value) o.id = Convert.ToInt64(r["id"]);
            if (r["idEntidadBancaria"] != DBNull.Value) o.idEntidadBancaria = Convert.ToInt64(r["idEntidadBancaria"]);
            if (r["sucursal"] != DBNull.Value) o.sucursal = Convert.ToString(r["sucursal"]).Trim();
            if (r["IBAN"] != DBNull.Value) o.IBAN = Convert.ToString(r["IBAN"]).Trim();
            if (r["swift"] != DBNull.Value) o.swift = Convert.ToString(r["swift"]).Trim();
            if (r["observaciones"] != DBNull.Value) o.observaciones = Convert.ToString(r["observaciones"]).Trim();
            return o;
        }

        /// <summary>
        /// Uses the mandt of the current configuration, not one stored on any object.
        /// </summary>
        public static cCuentaBancaria Buscar(long id_)
        {
            return Buscar(uSistema.coreConfig.Mandt, id_);
        }

        /// <summary>
        /// Returns null when no row matches; if several rows matched, only the first is mapped.
        /// </summary>
        public static cCuentaBancaria Buscar(short mandt_, long id_)
        {
            DataTable dt = cSQL.Consultar("SELECT * FROM CuentaBancaria WHERE (mandt = @mandt and id = @id)", new Dictionary<string, object> { { "@mandt", mandt_ }, { "@id", id_ } });
            return dt.Rows.Count > 0 ? row2cCuentaBancaria(dt.Rows[0]) : null;
        }

        public static uRetorno CrearModificarID(cCuentaBancaria cCuentaBancaria_)
        {
            // The id travels by ref: 0 skips the UPDATE and inserts. After an insert it holds the
            // new identity, which is written into the object below.
            long id = cCuentaBancaria_.id;
            uRetorno retorno = cSQL.CrearModificarID(
                "UPDATE CuentaBancaria SET idEntidadBancaria = @idEntidadBancaria, sucursal = @sucursal, IBAN = @IBAN, swift = @swift, observaciones = @observaciones WHERE (mandt = @mandt and id = @id)",
                "INSERT INTO CuentaBancaria(mandt, idEntidadBancaria, sucursal, IBAN, swift, observaciones) VALUES (@mandt, @idEntidadBancaria, @sucursal, @IBAN, @swift, @observaciones)",
                new Dictionary<string, object> { { "@mandt", cCuentaBancaria_.mandt }, { "@idEntidadBancaria", cCuentaBancaria_.idEntidadBancaria }, { "@sucursal", cCuentaBancaria_.sucursal }, { "@IBAN", cCuentaBancaria_.IBAN }, { "@swift", cCuentaBancaria_.swift }, { "@observaciones", cCuentaBancaria_.observaciones } },
                ref id);
            cCuentaBancaria_.id = id;
            return retorno;
        }
    }
}
