using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using xCore;
using ERP.LANNOBEX.Clase.Maestros;
namespace ERP.LANNOBEX.Clase
{
    public partial class cuAlumnoDeudor_BusquedaBasica : cBusqueda<cuAlumnoDeudor_GridClass>
    {

        /// <summary>
        /// Search over active students of the current mandt that lists only those with an amount
        /// still owed.
        /// </summary>
        public cuAlumnoDeudor_BusquedaBasica(ref DataGrid dataGridBusqueda_ ): base(ref dataGridBusqueda_)
        {
            dataGridAdjust(ref dataGridBusqueda_, 4);
            // The criterio column joins id, student DNI and name, and payer DNI and name into one
            // text; isnull keeps a missing field from making the whole text null.
            this.SqlQuery = @"select "
                +@"dep.id, "
                + @" ltrim(rtrim(isnull(dep.dni,''))) as dniDependiente, "
                + @" ltrim(rtrim("
                + @" ltrim(rtrim(isnull(dep.dni,'')))+ ' '"
                + @"+ ltrim(rtrim(isnull(dep.apellido, ''))) +' '"
                + @"+ ltrim(rtrim(isnull(dep.nombre,''))) "
                + @")) as datosDependiente, "
                + @" ltrim(rtrim(isnull(pag.dni,''))) as dniPagador,  "
                + @" ltrim(rtrim("
                + @" ltrim(rtrim(isnull(pag.dni,'')))+' ' "
                + @"+ ltrim(rtrim(isnull(pag.apellido, ''))) +' '"
                + @"+ ltrim(rtrim(isnull(pag.nombre,''))) "
                + @")) as datosPagador, "
                + @" ( "
                + @" cast(dep.id as varchar) + ' ' + "
                + @" ltrim(rtrim(isnull(dep.dni,''))) + ' ' + "
                + @" ltrim(rtrim("
                + @" ltrim(rtrim(isnull(dep.apellido,''))) +' '+ "
                + @"ltrim(rtrim(isnull(dep.nombre,''))) "
                + @")) + ' ' + "
                + @" ltrim(rtrim(isnull(pag.dni,''))) + ' ' +  "
                + @" ltrim(rtrim("
                + @" ltrim(rtrim(isnull(pag.apellido,''))) +' '+ "
                + @"ltrim(rtrim(isnull(pag.nombre, ''))) "
                + @")) "
                + @" ) as criterio "
                + @" from alumno alu WITH (NOLOCK)"
                + @" left outer join persona dep WITH (NOLOCK) on alu.idPersona = dep.id"
                + @" left outer join Persona pag on pag.id = alu.idPersonaPadre"
                + @" where alu.activo=1"
                + @" and alu.mandt=" + uSistema.coreConfig.Mandt.ToString() ;

            // One calculator object serves every row, so its amounts are overwritten for each
            // student that is read.
            this.aluCob = new cAlumnoCobroCargo();
            

    }

        public override void dataGridAdjust(ref DataGrid grid, int factor)
        {

            grid.AutoGenerateColumns = false;

            DataGridTextColumn textColumn = new DataGridTextColumn();
            DataGridCheckBoxColumn checkColumn = new DataGridCheckBoxColumn();
            textColumn = new DataGridTextColumn();
            textColumn.Header = "ID";
            textColumn.Width = factor * 5;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("idDeudor");
            grid.Columns.Add(textColumn);

            textColumn = new DataGridTextColumn();
            textColumn.Header = "Dependiente";
            textColumn.Width = factor * 20;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("datosDependiente");
            grid.Columns.Add(textColumn);

            textColumn = new DataGridTextColumn();
            textColumn.Header = "Pagador";
            textColumn.Width = factor * 20;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("datosPagador");
            grid.Columns.Add(textColumn);


            textColumn = new DataGridTextColumn();
            // Deuda and IBAN are not read-only, unlike the identity columns.
            textColumn.Header = "Deuda";
            textColumn.Width = factor * 9;
            textColumn.Binding = new System.Windows.Data.Binding("importeHaber");
            grid.Columns.Add(textColumn);

            textColumn = new DataGridTextColumn();
            textColumn.Header = "IBAN";
            textColumn.Width = factor * 35;
            textColumn.Binding = new System.Windows.Data.Binding("IBAN");
            grid.Columns.Add(textColumn);
        }

        public override uRetorno addGridRow(SqlDataReader reader)
        {
            return new uRetorno(true);
        }

        public override uRetorno makeSearch(string criterio)
        {
            // Cleared first so that the list holds only the debtors of this search.
            ListaOrigen.Clear();
            uRetorno treturn = base.makeSearch(criterio);
            if (!treturn.Correcto)
            {
                MessageBox.Show("Error en busqueda: " + treturn.Mensaje, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return treturn;
            }
            // No large-result warning here; the debt filter in addItemToListaOrigen already
            // removes students who owe nothing.
            DataGridBusqueda.ItemsSource = ListaOrigen;
            DataGridBusqueda.Items.Refresh();
            return new uRetorno(true);
        } //method

        public override uRetorno addItemToListaOrigen(ref SqlDataReader reader)
        {
            uRetorno treturn = new uRetorno(true);
            
            // The id is kept in a field because the calculator and the row built below both use
            // it.
            idDeudor = Convert.ToInt64(reader["id"]);
            // One pending-debt calculation runs per student read, so a search does as many lookups
            // as there are active students.
            aluCob.calcularTotalPendienteDeCobro(idDeudor);

            // Students whose total is zero or negative are skipped and never appear in the grid.
            if (aluCob.importeHaber > 0)
            {
                // The row takes the calculator by ref, so it must read importeHaber now, before
                // the next record changes it.
                ListaOrigen.Add(new cuAlumnoDeudor_GridClass(ref reader, ref aluCob));
            }
            return treturn;
        } //method
    }
}
