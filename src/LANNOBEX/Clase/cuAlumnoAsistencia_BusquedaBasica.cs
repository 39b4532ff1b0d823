/*
 * Searches the access entries of the current mandt, each joined to its person, and shows them in a
 * three-column grid. The constructor lays out the columns and sets the query text with its @mandt
 * parameter. makeSearch clears the list, runs the base search, asks before keeping more than 1000
 * rows and then binds the list to the grid. Rows enter the list through addItemToListaOrigen, one
 * cuAlumnoAsistencia_GridClass per reader it is handed, while addGridRow adds nothing.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Data;
using ERP.LANNOBEX.Clase.Maestros;
using xCore;
using ERP.Clase.Maestros;

namespace ERP.LANNOBEX.Clase
{
    public class cuAlumnoAsistencia_BusquedaBasica : xCore.cBusqueda<cuAlumnoAsistencia_GridClass>
    {
        public cuAlumnoAsistencia_BusquedaBasica(ref System.Windows.Controls.DataGrid dataGridBusqueda_)
            : base(ref dataGridBusqueda_)
        {
            // With factor 4 the columns come out 32, 80 and 200 units wide, that is 8, 20 and 50
            // times four.
            dataGridAdjust(ref dataGridBusqueda_, 4);

            // criterio joins the person's id, DNI, surname and name with the entry's date.
            SqlQuery =
                "select acc.fechaHora, acc.idPersona, " +
                " ltrim(rtrim(isnull(pers.dni,''))) as dniDependiente, " +
                " ltrim(rtrim( ltrim(rtrim(isnull(pers.apellido, ''))) +' '+ ltrim(rtrim(isnull(pers.nombre,''))) )) as datosDependiente, " +
                " ( cast(acc.idPersona as varchar) + ' ' + ltrim(rtrim(isnull(pers.dni,''))) + ' ' + " +
                "   ltrim(rtrim(isnull(pers.apellido,''))) + ' ' + ltrim(rtrim(isnull(pers.nombre,''))) + ' ' + " +
                "   convert(varchar, acc.fechaHora, 121) ) as criterio " +
                " from AlumnoAccesos acc " +
                " left outer join Persona pers on pers.id = acc.idPersona and pers.mandt = acc.mandt " +
                " where acc.mandt = @mandt";
            // The mandt goes in as a parameter value, so the query text itself stays the same for
            // every mandt.
            ParametrosQuery["@mandt"] = uSistema.coreConfig.Mandt;
        }

        public override void dataGridAdjust(ref System.Windows.Controls.DataGrid grid, int factor)
        {
            grid.AutoGenerateColumns = false;

            DataGridTextColumn columnaTexto;


            // 0... fecha
            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "Fecha";
            columnaTexto.Width = factor*8;
            columnaTexto.Binding = new Binding("fechaHora");
            // Shows the access time only to the minute, so two entries within the same minute look
            // alike in the grid, while criterio keeps the full time through style 121.
            columnaTexto.Binding.StringFormat = "yyyy-MM-dd HH:mm";
            grid.Columns.Add(columnaTexto);

            // 1... dniDependiente
            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "DNI";
            columnaTexto.Width = factor * 20;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("dniDependiente");
            grid.Columns.Add(columnaTexto);

            // 2... datosDependiente
            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "Dependiente";
            columnaTexto.Width = factor * 50;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("datosDependiente");
            grid.Columns.Add(columnaTexto);
        }

        public override uRetorno addGridRow(SqlDataReader reader)
        {
            // Returns success without touching the grid; the grid gets its rows only from
            // ListaOrigen once makeSearch binds it.
            uRetorno _retorno = new uRetorno(true);
            return _retorno;
        }

        public override uRetorno makeSearch(string criterio)
        {
            // The list is cleared before the base search fills it, so a new search never adds to
            // the rows of the last one; the rows of the last one are kept aside for a cancel.
            List<cuAlumnoAsistencia_GridClass> anteriores = new List<cuAlumnoAsistencia_GridClass>(ListaOrigen);
            ListaOrigen.Clear();
            uRetorno retorno = base.makeSearch(criterio);
            if (!retorno.Correcto)
            {
                System.Windows.MessageBox.Show("Error en busqueda: " + retorno.Mensaje, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return retorno;
            }

            // Above 1000 matches the user may cancel; on No the list bound to the grid gets back
            // the rows of the last search and success is still returned.
            if (ListaOrigen.Count > 1000)
            {
                // 1001 matches bring up the prompt, exactly 1000 do not.
                if (MessageBox.Show("Se encontraron " + ListaOrigen.Count.ToString() + " coincidencias, desea continuar?", "Atencion", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    ListaOrigen.Clear();
                    ListaOrigen.AddRange(anteriores);
                    return new uRetorno(true);
                }
            }

            // List<T> raises no change notifications, so Refresh makes the grid reread the items
            // even when this same list is already its ItemsSource.
            DataGridBusqueda.ItemsSource = ListaOrigen;
            DataGridBusqueda.Items.Refresh();

            return new uRetorno(true);
        }


        public override uRetorno addItemToListaOrigen(ref SqlDataReader reader)
        {
            uRetorno _retorno = new uRetorno(true);
            // The grid class builds the entry from the reader's current row; each call adds
            // exactly one entry.
            ListaOrigen.Add(new cuAlumnoAsistencia_GridClass(ref reader));

            return _retorno;
        }

    }
}
