/*
 * Shows charges and payments in the shared search grid, optionally for one person, and opens a
 * wCobroAlumno window for each chosen record. When a nonzero id is given, the constructor runs the
 * search at once; otherwise the user starts it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ERP.LANNOBEX.Clase;
using System.Data.SqlClient;
using ERP.LANNOBEX.Clase.Maestros;

namespace ERP.LANNOBEX.Forms {
    /// <summary>
    /// Interaction logic for wGridCobroPago.xaml
    /// </summary>
    public partial class wGridCobroPago : Window {
        private Clase.cuAlumnoCobroCargo_BusquedaBasica bBasica;

        public Clase.cuAlumnoCobroCargo_BusquedaBasica BBasica {
            get { return bBasica; }
            set { bBasica = value; }
        }
               

        public wGridCobroPago(long idDependiente_) {
            InitializeComponent();
            ucBusqueda.gridBusqueda.SelectionMode = DataGridSelectionMode.Extended;
            bBasica = new Clase.cuAlumnoCobroCargo_BusquedaBasica(ref ucBusqueda.gridBusqueda, idDependiente_);
            cComun.SetAutoWithDataGridColumn(ref ucBusqueda.gridBusqueda);
            // Widths are set by position, so the grid must already have at least seven columns
            // once bBasica is built, or indexing column 6 throws.
            ucBusqueda.gridBusqueda.Columns[0].Width = 50;
            ucBusqueda.gridBusqueda.Columns[1].Width = 100;
            ucBusqueda.gridBusqueda.Columns[2].Width = 30;
            ucBusqueda.gridBusqueda.Columns[5].Width = 100;
            ucBusqueda.gridBusqueda.Columns[6].Width = 100;
            ucBusqueda.DelegadoSeleccion = new ERP.UserCtrl.ucBusqueda.TypeDelegadoSeleccion(delegadoRespuestaBusqueda_CobroCargo);
            ucBusqueda.DelegadoMakeSearch = new ERP.UserCtrl.ucBusqueda.TypeDelegadoMakeSearch(bBasica.makeSearch);

            // Zero skips the automatic search and keeps the plain title; for id 42 the title
            // becomes "Listado Cobros y Cargos, Persona Id: 42".
            if (idDependiente_ != 0) {
                ucBusqueda.btnBuscar_Click(null, new RoutedEventArgs());
                this.Title = "Listado Cobros y Cargos, Persona Id: " + idDependiente_;
            } else this.Title = "Listado de Cobros y Cargos";
        }

        private void delegadoRespuestaBusqueda_CobroCargo(object objeto) {
            if (objeto != null) {
                List<Object> dataGridItem = (List<Object>)objeto;
                foreach (cuAlumnoCobroCargo_GridClass item in dataGridItem) {
                    // Rows with idCobroCargo -1 have no stored record, so only a warning is shown
                    // for them; other rows are reloaded by id before the window opens, and each
                    // chosen row gets its own window or message.
                    if (item.idCobroCargo != -1) {
                        cAlumnoCobroCargo cobroCargo = cAlumnoCobroCargo.Buscar(item.idCobroCargo);
                        Windows.wCobroAlumno wFicha = new Windows.wCobroAlumno(ref cobroCargo);
                        wFicha.Show();
                    } else {
                        MessageBox.Show("Los Cargos Virtuales no existen a nivel Base de Datos", "Atencion", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            }
        }        
    }
}
