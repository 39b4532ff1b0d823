/*
 * Searches the students of the current mandt joined to their person record and lists them with ID,
 * DNI, active flag, alta date, name, surname and address. The constructor sets the columns and the
 * query. makeSearch takes the include-inactives setting from the module configuration, runs the
 * base search and binds the result to the grid, and delegadoMetodoLeyenda sums up the list as
 * active, inactive and total counts. Rows are stored as cuAlumno objects in a list typed as
 * cAlumno, and the person columns bind through the nested Persona property.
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
    public class cuAlumno_BusquedaBasica : xCore.cBusqueda<cAlumno>
    {
        public cuAlumno_BusquedaBasica(ref System.Windows.Controls.DataGrid dataGridBusqueda_)
            : base(ref dataGridBusqueda_)
        {
            // With factor 3 the widths are ID 24, DNI 45, Act 9, Alta 24, Nombre 60, Apellido 60
            // and Direccion 120.
            dataGridAdjust(ref dataGridBusqueda_, 3);

            // criterio joins id, DNI, name, surname, address, the alta date in style 121 and the
            // word activo or inact. A null fechaAlta gives ' noValidDate ' in criterio but today's
            // date through getDate() in the fechaAlta column, so such a student shows today's date
            // in the grid. The mandt is written into the query text with ToString.
            SqlQuery =
                "select (cast(id as nvarchar) " +
                " + ' '+ltrim(rtrim(ISNULL(dni,'')))" +
                " + ' '+ltrim(rtrim(ISNULL(nombre,'')))" +
                " + ' '+ltrim(rtrim(ISNULL(apellido,'')))" +
                " + ' '+ltrim(rtrim(ISNULL(direccion,'')))" +
                " + ' '  + isnull(Convert(varchar, al.fechaAlta  ,121), ' noValidDate ') " +
                " + ' ' +  CASE WHEN activo=1 THEN 'activo' ELSE 'inact' END ) as criterio " +
                ", id, dni, nombre, apellido, direccion " +
                ", isnull(al.fechaAlta, getDate()) as fechaAlta " +
                ", activo " +
                " from Persona pers, Alumno al Where pers.id = al.idPersona and al.mandt=pers.mandt " +
                "and al.mandt=" + uSistema.coreConfig.Mandt.ToString();

        }

        public override void dataGridAdjust(ref System.Windows.Controls.DataGrid grid, int factor)
        {
            grid.AutoGenerateColumns = false;

            DataGridTextColumn columnaTexto;
            DataGridCheckBoxColumn columnaBooleano;


            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "ID";
            columnaTexto.Width = factor * 8;
            columnaTexto.IsReadOnly = true;
            // The path goes through the row's Persona property; ID, DNI, Nombre, Apellido and
            // Direccion all bind this way, while Act and Alta bind to the row itself.
            columnaTexto.Binding = new Binding("Persona.id");
            grid.Columns.Add(columnaTexto);

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "DNI";
            columnaTexto.Width = factor * 15;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("Persona.dni");
            grid.Columns.Add(columnaTexto);

            columnaBooleano = new DataGridCheckBoxColumn();
            columnaBooleano.Header = "Act";
            columnaBooleano.Width = factor * 3;
            columnaBooleano.Binding = new Binding("activo");
            grid.Columns.Add(columnaBooleano);

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "Alta";
            columnaTexto.Width = factor * 8;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("fechaAlta");
            columnaTexto.Binding.StringFormat = "yyyy-MM-dd";
            grid.Columns.Add(columnaTexto);

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "Nombre";
            columnaTexto.Width = factor * 20;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("Persona.nombre");
            grid.Columns.Add(columnaTexto);

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "Apellido";
            columnaTexto.Width = factor * 20;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("Persona.apellido");
            grid.Columns.Add(columnaTexto);

            columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = "Direccion";
            columnaTexto.Width = factor * 40;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding("Persona.direccion");
            grid.Columns.Add(columnaTexto);

        }

        public override uRetorno addGridRow(SqlDataReader reader)
        {
            uRetorno _retorno = new uRetorno(true);
            return _retorno;
        }

        public override uRetorno makeSearch(string criterio)
        {
            ListaOrigen.Clear();

            // Copied before every search, so a change to incluirInactivos takes effect on the next
            // search without rebuilding this object.
            IncludeInactives = Sistema.moduleConfig.incluirInactivos;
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

        public override string delegadoMetodoLeyenda()
        {
            // Each student counts once, as either active or inactive, so the two counts add up to
            // Tot; for example, 3 active and 2 inactive give 'Act: 3 Inact: 2 Tot: 5', and an
            // empty list gives zeros.
            string leyenda = "Act: " + ListaOrigen.Count(x => x.activo).ToString();
            leyenda += " Inact: " + ListaOrigen.Count(x => x.activo == false).ToString();
            leyenda += " Tot: " + ListaOrigen.Count().ToString();
            return leyenda;
        }

        public override uRetorno addItemToListaOrigen(ref SqlDataReader reader)
        {
            uRetorno _retorno = new uRetorno(true);

            // A cuAlumno built from the reader's current row is stored in the cAlumno list, so
            // cuAlumno must be assignable to cAlumno.
            ListaOrigen.Add(new cuAlumno(ref reader));

            return _retorno;
        }

    }
}
