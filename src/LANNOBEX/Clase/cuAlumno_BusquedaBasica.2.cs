using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using xCore; using ERP.Clase.Maestros;

namespace ERP.LANNOBEX.Clase
{
    /// <summary>
    /// Search over all students of the current mandt, active or not, with a count of each kind in
    /// the legend.
    /// </summary>
    public class cuAlumno_BusquedaBasica : cBusqueda<cAlumno>
    {

        public cuAlumno_BusquedaBasica(ref DataGrid dataGridBusqueda_ ): base(ref dataGridBusqueda_)
        {
            // A factor of 3 makes the address column 120 wide and the Act check column 9.
            dataGridAdjust(ref dataGridBusqueda_, 3);

            this.SqlQuery = "select "
            + "(cast(id as nvarchar) + ' '+ltrim(rtrim(ISNULL(dni,'')))+' '+ltrim(rtrim(ISNULL(nombre,''))) +' '+ltrim(rtrim(ISNULL(apellido,'')))+' '+ltrim(rtrim(ISNULL(direccion,''))) + ' '  + isnull(Convert(varchar, al.fechaAlta  ,121), ' noValidDate ') + ' ' +  CASE WHEN activo=1 THEN 'activo' ELSE 'inact' END ) as criterio "
            + ", id, dni, nombre, apellido, direccion, isnull(al.fechaAlta, getDate()) as fechaAlta, activo "
            + " from Persona pers WITH (NOLOCK), Alumno al WITH (NOLOCK)"
            + " Where pers.id = al.idPersona and al.mandt=pers.mandt"
            + " and al.mandt=" + uSistema.coreConfig.Mandt.ToString() ;
        }

        public override void dataGridAdjust(ref DataGrid grid, int factor)
        {

            grid.AutoGenerateColumns = false;

            DataGridTextColumn textColumn = new DataGridTextColumn();
            DataGridCheckBoxColumn checkColumn = new DataGridCheckBoxColumn();
            textColumn = new DataGridTextColumn();

            textColumn.Header = "ID";
            textColumn.Width = factor * 8;
            textColumn.IsReadOnly = true;
            // Identity columns bind through the Persona property, while activo and fechaAlta are
            // read from the row itself.
            textColumn.Binding = new System.Windows.Data.Binding("Persona.id");
            grid.Columns.Add(textColumn);

            textColumn = new DataGridTextColumn();
            textColumn.Header = "DNI";
            textColumn.Width = factor * 15;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("Persona.dni");
            grid.Columns.Add(textColumn);
            
            checkColumn = new DataGridCheckBoxColumn();
            checkColumn.Header = "Act";
            checkColumn.Width = factor * 3;
            checkColumn.Binding = new System.Windows.Data.Binding("activo");            
            grid.Columns.Add(checkColumn);

            textColumn = new DataGridTextColumn();
            textColumn.Header = "Alta";
            textColumn.Width = factor * 8;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("fechaAlta");
            textColumn.Binding.StringFormat = "yyyy-MM-dd";
            grid.Columns.Add(textColumn);
            
            textColumn = new DataGridTextColumn();
            textColumn.Header = "Nombre";
            textColumn.Width = factor * 20;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("Persona.nombre");
            grid.Columns.Add(textColumn);

            textColumn = new DataGridTextColumn();
            textColumn.Header = "Apellido";
            textColumn.Width = factor * 20;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("Persona.apellido");
            grid.Columns.Add(textColumn);

            textColumn = new DataGridTextColumn();
            textColumn.Header = "Direccion";
            textColumn.Width = factor * 40;
            textColumn.IsReadOnly = true;
            textColumn.Binding = new System.Windows.Data.Binding("Persona.direccion");
            grid.Columns.Add(textColumn);
        }

        public override uRetorno addGridRow(SqlDataReader reader)
        {
            return new uRetorno(true);
        }

        public override uRetorno makeSearch(string criterio)
        {
            ListaOrigen.Clear();
            // This is set before each search, so a change in the module setting takes effect on
            // the next search.
            IncludeInactives = Sistema.moduleConfig.incluirInactivos;
            // The base result is ignored, so a failed search shows no message and still returns
            // success, with the grid bound to an empty or partial list.
            base.makeSearch(criterio);

            DataGridBusqueda.ItemsSource = ListaOrigen;
            DataGridBusqueda.Items.Refresh();
            return new uRetorno(true);
        } //method

        public override string delegadoMetodoLeyenda()
        {
            // Three counts of the loaded list, for example "Act: 12 Inact: 3 Tot: 15"; Act plus
            // Inact always equals Tot.
            string leyenda = "Act: " + ListaOrigen.Count(x => x.activo).ToString() + " Inact: " + ListaOrigen.Count(x => !x.activo).ToString() + " Tot: " +ListaOrigen.Count().ToString();

            return leyenda ;
        }
        public override uRetorno addItemToListaOrigen(ref SqlDataReader reader)
        {
            uRetorno treturn = new uRetorno(true);
            // The object added is a cuAlumno, so the list only accepts it if cuAlumno is a
            // cAlumno.
            ListaOrigen.Add(new cuAlumno(ref reader));
            return treturn;
        } //method
    }
}
