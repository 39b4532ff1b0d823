/*
 * Finds the active students of the current mandt who still owe money and shows each with
 * dependent, payer, debt and IBAN. The query joins each student to the dependent person and to the
 * paying person. The debt is not part of the query: addItemToListaOrigen computes it per row with
 * one shared cAlumnoCobroCargo and keeps only rows with a positive result. makeSearch clears the
 * list, runs the base search and binds the list to the grid, or shows a message box and returns
 * the failed result when the search fails.
 */
using System;
using System.Linq;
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
    public class cuAlumnoDeudor_BusquedaBasica : xCore.cBusqueda<cuAlumnoDeudor_GridClass>
    {
        public cuAlumnoDeudor_BusquedaBasica(ref System.Windows.Controls.DataGrid dataGridBusqueda_)
            : base(ref dataGridBusqueda_)
        {
            // With factor 4 the widths are ID 20, Dependiente 80, Pagador 80, Deuda 36 and IBAN
            // 140.
            dataGridAdjust(ref dataGridBusqueda_, 4);


            // Both joins are outer, so a student whose dependent or payer person is missing still
            // yields a row, and isnull turns the missing text into empty strings. datosDependiente
            // and datosPagador each start with the DNI; for example DNI 123, surname Perez and
            // name Ana give '123 Perez Ana'. The mandt is written into the query text with
            // ToString instead of being passed as a parameter.
            SqlQuery =
                // flor de query...
                "select " +
                "dep.id, " +
                " ltrim(rtrim(isnull(dep.dni,''))) as dniDependiente, " +
                " ltrim(rtrim( " +
                " ltrim(rtrim(isnull(dep.dni,'')))+ ' '+ " +
                " ltrim(rtrim(isnull(dep.apellido, ''))) +' '+ " +
                " ltrim(rtrim(isnull(dep.nombre,''))) " +
                ")) as datosDependiente, " +
                " ltrim(rtrim(isnull(pag.dni,''))) as dniPagador,  " +
                " ltrim(rtrim( " +
                "   ltrim(rtrim(isnull(pag.dni,'')))+' ' + " +
                "   ltrim(rtrim(isnull(pag.apellido, ''))) +' '+ " +
                "   ltrim(rtrim(isnull(pag.nombre,''))) " +
                " )) as datosPagador, " +
                " ( " +
                "  cast(dep.id as varchar) + ' ' + " +
                "  ltrim(rtrim(isnull(dep.dni,''))) + ' ' +  " +
                "  ltrim(rtrim( " +
                "   ltrim(rtrim(isnull(dep.apellido,''))) +' '+ " +
                "   ltrim(rtrim(isnull(dep.nombre,''))) " +
                "  )) + ' ' +  " +
                "  ltrim(rtrim(isnull(pag.dni,''))) + ' ' +  " +
                "  ltrim(rtrim( " +
                "   ltrim(rtrim(isnull(pag.apellido,''))) +' '+ " +
                "   ltrim(rtrim(isnull(pag.nombre, ''))) " +
                "  )) " +
                " ) as criterio " +
                " from alumno alu " +
                " left outer join persona dep" +
	               " on alu.idPersona = dep.id " +
                " left outer join Persona pag " +
	               " on pag.id = alu.idPersonaPadre " +
                " where alu.activo=1 " +
                " and alu.mandt=" + uSistema.coreConfig.Mandt.ToString();

            // Created once and reused for every row the search reads; its importeHaber is read
            // right after each row's calculation.
            aluCob = new cAlumnoCobroCargo();




        }

        public override void dataGridAdjust(ref System.Windows.Controls.DataGrid grid, int factor)
        {
            grid.AutoGenerateColumns = false;

            DataGridTextColumn columnaTexto;

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "ID";
            columnaTexto.Width = factor * 5;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("idDeudor");
            grid.Columns.Add(columnaTexto);

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "Dependiente";
            columnaTexto.Width = factor * 20;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("datosDependiente");
            grid.Columns.Add(columnaTexto);

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "Pagador";
            columnaTexto.Width = factor * 20;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("datosPagador");
            grid.Columns.Add(columnaTexto);

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "Deuda";
            columnaTexto.Width = factor * 9;
            columnaTexto.Binding = new Binding("importeHaber");
            grid.Columns.Add(columnaTexto);

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "IBAN";
            columnaTexto.Width = factor * 35;
            columnaTexto.Binding = new Binding("IBAN");
            grid.Columns.Add(columnaTexto);

        }

        public override uRetorno addGridRow(SqlDataReader reader)
        {
            uRetorno _retorno = new uRetorno(true);
            return _retorno;
        }

        public override uRetorno makeSearch(string criterio)
        {
            // The previous rows are dropped before the search runs, whether or not it succeeds,
            // and no copy is kept for a cancel.
            ListaOrigen.Clear();
            uRetorno retorno = base.makeSearch(criterio);
            if (!retorno.Correcto)
            {
                System.Windows.MessageBox.Show("Error en busqueda: " + retorno.Mensaje, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return retorno;
            }

            DataGridBusqueda.ItemsSource = ListaOrigen;
            DataGridBusqueda.Items.Refresh();

            return new uRetorno(true);
        }

        cAlumnoCobroCargo aluCob;
        /// <summary>
        /// Holds only the id of the row being read; nothing else in the class reads it.
        /// </summary>
        Int64 idDeudor;

        public override uRetorno addItemToListaOrigen(ref SqlDataReader reader)
        {
            uRetorno _retorno = new uRetorno(true);

            // The id column is the dependent person's id (dep.id), and the debt is computed for
            // that id.
            idDeudor = Convert.ToInt64(reader["id"]);
            aluCob.calcularTotalPendienteDeCobro(idDeudor);

            // Only a strictly positive total keeps the row: 0 or a negative amount drops it, while
            // 12.50, for example, keeps it. A dropped row still returns success, so a skipped
            // student is not reported as a failure.
            if(aluCob.importeHaber > 0)
                ListaOrigen.Add(new cuAlumnoDeudor_GridClass(ref reader, ref aluCob));

            return _retorno;
        }
    }
}
