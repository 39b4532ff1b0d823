using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using xCore;

namespace ERP.LANNOBEX.Clase
{
    /// <summary>
    /// Search screen for attendance entries, shown in a three-column grid; rows come from the base
    /// search and each one becomes a cuAlumnoAsistencia_GridClass.
    /// </summary>
    public class cuAlumnoAsistencia_BusquedaBasica : cBusqueda<cuAlumnoAsistencia_GridClass>
    {
        public cuAlumnoAsistencia_BusquedaBasica(ref DataGrid dataGridBusqueda_) : base(ref dataGridBusqueda_)
        {
            // Widths are multiples of this factor, so 4 makes the date column 32 wide and the name
            // column 200.
            dataGridAdjust(ref dataGridBusqueda_, 4);
        }

        public override void dataGridAdjust(ref DataGrid grid, int factor)
        {
            grid.AutoGenerateColumns = false;

            DataGridTextColumn textColumn = new DataGridTextColumn();
            DataGridCheckBoxColumn checkColumn = new DataGridCheckBoxColumn();

            textColumn = new DataGridTextColumn();
            textColumn.Header = "Fecha";
            textColumn.Width = factor * 8;
            textColumn.Binding = new System.Windows.Data.Binding("fechaHora");
            // The date is not read-only, unlike the other two columns, so it can be edited in the
            // grid.
            textColumn.Binding.StringFormat = "yyyy-MM-dd HH:mm";
            grid.Columns.Add(textColumn);

            textColumn = new DataGridTextColumn();
            textColumn.Header = "DNI";
            textColumn.Width = factor * 20;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("dniDependiente");
            grid.Columns.Add(textColumn);

            textColumn = new DataGridTextColumn();
            textColumn.Header = "Dependiente";
            textColumn.Width = factor * 50;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("datosDependiente");
            grid.Columns.Add(textColumn);
        }

        public override uRetorno addGridRow(SqlDataReader reader)
        {
            return new uRetorno(true);
        }

        public override uRetorno makeSearch(string criterio)
        {
            // Cleared first so that a repeated search does not add to the rows of the one before.
            ListaOrigen.Clear();
            uRetorno treturn = base.makeSearch(criterio);
            if (!treturn.Correcto)
            {
                MessageBox.Show("Error en busqueda: " + treturn.Mensaje, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return treturn;
            }
            // More than 1000 results asks the user first; answering No returns success but leaves
            // the grid bound to whatever it showed before.
            if (ListaOrigen.Count > 1000)
            {
                if (MessageBox.Show("Se encontraron " + ListaOrigen.Count.ToString() + " coincidencias, desea continuar?", "Atencion", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return new uRetorno(true);
                }
            }

            DataGridBusqueda.ItemsSource = ListaOrigen;
            DataGridBusqueda.Items.Refresh();
            return new uRetorno(true);
        } //method

        public override uRetorno addItemToListaOrigen(ref SqlDataReader reader)
        {
            uRetorno treturn = new uRetorno(true);
            // Each row is built straight from the reader's current record, with no filtering.
            ListaOrigen.Add(new cuAlumnoAsistencia_GridClass(ref reader));
            return treturn;
        } //method
    }
}
