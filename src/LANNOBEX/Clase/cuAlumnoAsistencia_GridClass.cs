/*
 * Turns one attendance row from a SqlDataReader into an object the search grid can bind, adding
 * the dependent's two text columns to the inherited time and person id.
 */
using System;
using System.Data.SqlClient;
using ERP.LANNOBEX.Clase.Maestros;

namespace ERP.LANNOBEX.Clase {
    public class cuAlumnoAsistencia_GridClass : cAlumnoAccesos {

        /// <summary>
        /// Reads the reader's current row, so Read must already have returned true; a NULL
        /// fechaHora or idPersona makes Convert throw, while NULL text becomes an empty string.
        /// </summary>
        public cuAlumnoAsistencia_GridClass(ref SqlDataReader reader) {
            base.fechaHora = Convert.ToDateTime(reader["fechaHora"]);
            idPersona = Convert.ToInt64(reader["idPersona"]);
            _dniDependiente = reader["dniDependiente"].ToString();
            _datosDependiente = reader["datosDependiente"].ToString();

        }

        string _dniDependiente;
        string _datosDependiente;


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
        public DateTime fechaHora {
            get {
                return base.fechaHora;
            }
        }

    }
}
