/*
 * Builds the query and grid columns for the charges and payments search, and adds computed virtual
 * charges after the rows from the database. The constructor sets the columns, then the SQL with
 * its parameters. makeSearch clears ListaOrigen, runs the base search, appends the virtual charges
 * and rebinds the grid.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ERP.LANNOBEX.Clase.Maestros;
using xCore;

namespace ERP.LANNOBEX.Clase
{
    /// <summary>
    /// Search screen for charges and payments of the current mandt, or of one person when
    /// idDependiente is not 0; that person's virtual monthly charges are listed too when the module
    /// settings ask for them.
    /// </summary>
    public class cuAlumnoCobroCargo_BusquedaBasica : xCore.cBusqueda<cuAlumnoCobroCargo_GridClass>
    {
        /// <summary>
        /// 0 means no person filter; it also decides whether virtual charges can be added.
        /// </summary>
        private long idDependiente;

        public cuAlumnoCobroCargo_BusquedaBasica(ref System.Windows.Controls.DataGrid dataGridBusqueda_, long idDependiente_)
            : base(ref dataGridBusqueda_)
        {
            idDependiente = idDependiente_;
            // Factor 4 makes the widths below 20 for ID, 32 for Fecha and 160 for Observaciones.
            dataGridAdjust(ref dataGridBusqueda_, 4);

            // The id column is the person (cob.idPersona), not the charge. isnull turns a missing
            // person or payer into empty text, since concatenating NULL would null out
            // datosDependiente, datosPagador and criterio. The left joins keep charges that have
            // no matching Persona.
            SqlQuery =
                "select cob.idPersona as id, cob.idCobroCargo, cob.fechaCobroCargo, cob.tipoCobroCargo, cob.concepto, " +
                " cob.importeDebe, cob.importeHaber, cob.observaciones, " +
                " ltrim(rtrim(isnull(dep.dni,''))) as dniDependiente, " +
                " ltrim(rtrim( ltrim(rtrim(isnull(dep.apellido, ''))) +' '+ ltrim(rtrim(isnull(dep.nombre,''))) )) as datosDependiente, " +
                " ltrim(rtrim(isnull(pag.dni,''))) as dniPagador, " +
                " ltrim(rtrim( ltrim(rtrim(isnull(pag.apellido, ''))) +' '+ ltrim(rtrim(isnull(pag.nombre,''))) )) as datosPagador, " +
                " ( cast(cob.idCobroCargo as varchar) + ' ' + isnull(cob.concepto,'') + ' ' + " +
                "   ltrim(rtrim(isnull(dep.dni,''))) + ' ' + ltrim(rtrim(isnull(dep.apellido,''))) + ' ' + ltrim(rtrim(isnull(dep.nombre,''))) + ' ' + " +
                "   ltrim(rtrim(isnull(pag.dni,''))) + ' ' + ltrim(rtrim(isnull(pag.apellido,''))) + ' ' + ltrim(rtrim(isnull(pag.nombre,''))) ) as criterio " +
                " from AlumnoCobroCargo cob " +
                " left outer join Persona dep on dep.id = cob.idPersona and dep.mandt = cob.mandt " +
                " left outer join Persona pag on pag.id = cob.idPagador and pag.mandt = cob.mandt " +
                " where cob.mandt = @mandt";
            ParametrosQuery["@mandt"] = uSistema.coreConfig.Mandt;
            if (idDependiente != 0)
            {
                // Appended after the mandt condition, so both conditions apply.
                SqlQuery += " and cob.idPersona = @idPersona";
                ParametrosQuery["@idPersona"] = idDependiente;
            }
        }

        public override void dataGridAdjust(ref System.Windows.Controls.DataGrid grid, int factor)
        {
            // Turning off AutoGenerateColumns leaves only the nine columns added here.
            grid.AutoGenerateColumns = false;
            agregarColumna(grid, "ID", "idCobroCargo", factor * 5, null);
            agregarColumna(grid, "Fecha", "fechaCobroCargo", factor * 8, "yyyy-MM-dd");
            agregarColumna(grid, "Tipo", "tipoCobroCargo", factor * 3, null);
            agregarColumna(grid, "Concepto", "concepto", factor * 20, null);
            agregarColumna(grid, "Dependiente", "datosDependiente", factor * 20, null);
            agregarColumna(grid, "Debe", "importeDebe", factor * 9, null);
            agregarColumna(grid, "Haber", "importeHaber", factor * 9, null);
            agregarColumna(grid, "Pagador", "datosPagador", factor * 20, null);
            agregarColumna(grid, "Observaciones", "observaciones", factor * 40, null);
        }

        private static void agregarColumna(DataGrid grid, string cabecera, string campo, int ancho, string formato)
        {
            DataGridTextColumn columnaTexto = new DataGridTextColumn();
            columnaTexto.Header = cabecera;
            // The int becomes a width in device-independent pixels; a null formato leaves the
            // value unformatted.
            columnaTexto.Width = ancho;
            columnaTexto.IsReadOnly = true;
            columnaTexto.Binding = new Binding(campo);
            columnaTexto.Binding.StringFormat = formato;
            grid.Columns.Add(columnaTexto);
        }

        public override uRetorno makeSearch(string criterio)
        {
            // Cleared before the base search so that repeated searches do not stack results.
            ListaOrigen.Clear();
            uRetorno retorno = base.makeSearch(criterio);
            if (!retorno.Correcto)
            {
                System.Windows.MessageBox.Show("Error en busqueda: " + retorno.Mensaje, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // On failure the message is shown and the grid is not rebound, so it keeps its
                // previous ItemsSource.
                return retorno;
            }

            // Virtual charges have no database row (idCobroCargo -1); they are worked out from the
            // student's start date and monthly fee.
            if (Sistema.moduleConfig.mostrarCargosVirtuales && idDependiente != 0)
            {
                cuAlumno dependiente = cuAlumno.Buscar(idDependiente);
                if (dependiente != null)
                {
                    foreach (cAlumnoCobroCargo cargo in cAlumnoCobroCargo.calcularCargosVirtuales(dependiente))
                    {
                        // Each computed charge is stamped with the person being searched before it
                        // becomes a grid row.
                        cargo.idPersona = idDependiente;
                        ListaOrigen.Add(new cuAlumnoCobroCargo_GridClass(cargo));
                    }
                }
            }

            // Rebinding and Refresh make the grid show the virtual rows added after the base
            // search.
            DataGridBusqueda.ItemsSource = ListaOrigen;
            DataGridBusqueda.Items.Refresh();

            // A fresh success is returned, not the base result.
            return new uRetorno(true);
        }

        public override uRetorno addItemToListaOrigen(ref SqlDataReader reader)
        {
            ListaOrigen.Add(new cuAlumnoCobroCargo_GridClass(ref reader));
            return new uRetorno(true);
        }
    }
}
