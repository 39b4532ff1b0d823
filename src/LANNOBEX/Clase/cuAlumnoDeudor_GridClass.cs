/*
 * Represents one debtor row for the debtor grid, combining amounts and IBAN taken from a
 * cAlumnoCobroCargo with display names read from a SqlDataReader row. idDeudor gives the person id
 * under a second name, and the amounts and notes are read-only views of the base members.
 */
using System.Data.SqlClient;
using ERP.LANNOBEX.Clase.Maestros;

namespace ERP.LANNOBEX.Clase {
    public class cuAlumnoDeudor_GridClass : cAlumnoCobroCargo {

        /// <summary>
        /// Only datosDependiente and datosPagador come from the reader's current row, and both dni
        /// fields stay null. Neither ref argument is reassigned, so the caller's variables are left
        /// as they were.
        /// </summary>
        public cuAlumnoDeudor_GridClass(ref SqlDataReader reader, ref cAlumnoCobroCargo aluCob) {
            idPersona = aluCob.idPersona;
            base.importeDebe = aluCob.importeDebe;
            base.importeHaber = aluCob.importeHaber;
            IBAN = aluCob.IBAN;

            _datosDependiente = reader["datosDependiente"].ToString();
            _datosPagador = reader["datosPagador"].ToString();
        }

        string _dniPagador;
        string _datosPagador;
        string _dniDependiente;
        string _datosDependiente;


        /// <summary>
        /// Same value as the inherited idPersona, which wGridDeudores reads when a row is chosen.
        /// </summary>
        public long idDeudor {
            get {
                return idPersona;
            }
        }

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
