// Stand-in for the maker's framework xCore: error reporting, return values and form parameters.
using System;
using System.Data;

namespace xCore
{
    public class uComun
    {
        /// <summary>
        /// Reports the error with its class, kind and field on standard error; it shows no window.
        /// </summary>
        public static void mensaje_error(string mensaje, Enum clase, xComun.enum_errores error, string campo)
        {
            Console.Error.WriteLine("[" + clase + "] " + error + " (" + campo + "): " + mensaje);
        }

        public static void mensaje_error(Exception excepcion, Enum clase, xComun.enum_errores error, string campo)
        {
            mensaje_error(excepcion.ToString(), clase, error, campo);
        }
    }

    public class xComun
    {
        public enum enum_errores
        {
            erroraplicacion,
            ErrorEliminarAtributoRow,
            ERROR_PROPERTIES,
            noexisteregistro,
            PROPIEDAD
        }

        /// <summary>
        /// The value a DataRow column takes: DBNull for null, else the text cut to the length.
        /// </summary>
        public static object ajuste_String2Row(string texto, int longitud)
        {
            if (texto == null)
                return DBNull.Value;
            return texto.Length > longitud ? texto.Substring(0, longitud) : texto;
        }
    }

    public class uRetorno
    {
        public bool Correcto { get; set; }
        public string Mensaje { get; set; }

        public uRetorno()
        {
        }

        public uRetorno(bool correcto_)
        {
            Correcto = correcto_;
        }
    }

    public class uParametroForm
    {
        public int modo;
        public object Objeto;
    }
}
