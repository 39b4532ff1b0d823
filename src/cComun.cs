using System.Windows.Controls;

namespace ERP
{
    public class cComun
    {
        /// <summary>
        /// La clase que informa de un error en uComun.mensaje_error.
        /// </summary>
        public enum enumClase
        {
            Sistema,
            Variante,
            clase,
            cAlumnoAccesos,
            cAlumnoMensualidades
        }

        /// <summary>
        /// Ajusta cada columna ya creada del grid al ancho de su contenido.
        /// </summary>
        public static void SetAutoWithDataGridColumn(ref DataGrid grid)
        {
            foreach (DataGridColumn columna in grid.Columns)
                columna.Width = DataGridLength.Auto;
        }
    }

    public class cConexion
    {
        public static string cadena_conexion_ScIntegracion;
    }
}
