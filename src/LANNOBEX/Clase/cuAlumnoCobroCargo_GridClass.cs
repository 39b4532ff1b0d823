/*
 * Builds grid rows for charges and payments, either straight from a SqlDataReader row or by
 * copying an existing cAlumnoCobroCargo, and adds payer and dependent text for display. The
 * amounts and notes are exposed as read-only properties that shadow the base members, so both
 * constructors have to write them through base.
 */
using System;
using System.Data.SqlClient;
using ERP.LANNOBEX.Clase.Maestros;

namespace ERP.LANNOBEX.Clase {
    public class cuAlumnoCobroCargo_GridClass : cAlumnoCobroCargo {

        /// <summary>
        /// Fills from the reader's current row, taking idPersona from the column named id. mandt,
        /// idPagador and IBAN are left unset here, and a NULL id, date or amount column makes
        /// Convert throw.
        /// </summary>
        public cuAlumnoCobroCargo_GridClass(ref SqlDataReader reader) {
            idPersona = Convert.ToInt64(reader["id"]);
            idCobroCargo = Convert.ToInt64(reader["idCobroCargo"]);
            fechaCobroCargo = Convert.ToDateTime(reader["fechaCobroCargo"]);
            tipoCobroCargo = reader["tipoCobroCargo"].ToString();
            concepto = reader["concepto"].ToString();
            base.importeDebe = Convert.ToDecimal(reader["importeDebe"]);
            base.importeHaber = Convert.ToDecimal(reader["importeHaber"]);
            base.observaciones = reader["observaciones"].ToString();
            _dniDependiente = reader["dniDependiente"].ToString();
            _datosDependiente = reader["datosDependiente"].ToString();
            _dniPagador = reader["dniPagador"].ToString();
            _datosPagador = reader["datosPagador"].ToString();
        }

        /// <summary>
        /// Copies the stored record field by field but leaves the four payer and dependent strings
        /// null, because nothing in this path sets them.
        /// </summary>
        public cuAlumnoCobroCargo_GridClass(cAlumnoCobroCargo alumnoCobroCargo_) {
            this.mandt = alumnoCobroCargo_.mandt;
            this.idCobroCargo = alumnoCobroCargo_.idCobroCargo;
            this.fechaCobroCargo = alumnoCobroCargo_.fechaCobroCargo;
            this.idPersona = alumnoCobroCargo_.idPersona;
            this.idPagador = alumnoCobroCargo_.idPagador;
            this.tipoCobroCargo = alumnoCobroCargo_.tipoCobroCargo;
            base.importeHaber = alumnoCobroCargo_.importeHaber;
            base.importeDebe = alumnoCobroCargo_.importeDebe;
            this.concepto = alumnoCobroCargo_.concepto;
            base.observaciones = alumnoCobroCargo_.observaciones;
            this.IBAN = alumnoCobroCargo_.IBAN;
        }

        string _dniPagador;
        string _datosPagador;
        string _dniDependiente;
        string _datosDependiente;


        public string dniPagador {
            get {
                return _dniPagador;
            }

            set {
                _dniPagador = value;
            }
        }

        public string datosPagador {
            get {
                return _datosPagador;
            }

            set {
                _datosPagador = value;
            }
        }

        public string dniDependiente {
            get {
                return _dniDependiente;
            }

            set {
                _dniDependiente = value;
            }
        }

        public string datosDependiente {
            get {
                return _datosDependiente;
            }

            set {
                _datosDependiente = value;
            }
        }

        /// <summary>
        /// Has no setter on this class, so the notes and both amounts can't be edited through this
        /// type; the value still lives in the base member.
        /// </summary>
        public string observaciones {
            get {
                return base.observaciones;
            }
        }

        public decimal importeDebe {
            get {
                return base.importeDebe;
            }
        }

        public decimal importeHaber {
            get {
                return base.importeHaber;
            }
        }
    }
}
