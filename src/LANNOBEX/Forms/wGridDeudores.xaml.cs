/*
 * Lists debtors in the shared search grid and, for each chosen debtor, opens a wCobroAlumno window
 * on a new cAlumnoCobroCargo whose pending total is computed for that person.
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
    /// Interaction logic for wGridDeudores.xaml
    /// </summary>
    public partial class wGridDeudores : Window {
        private Clase.cuAlumnoDeudor_BusquedaBasica bBasica;

        public Clase.cuAlumnoDeudor_BusquedaBasica BBasica {
            get { return bBasica; }
            set { bBasica = value; }
        }

        public wGridDeudores() {
            InitializeComponent();
            this.Title = "Listado de Deudores General";
            ucBusqueda.gridBusqueda.SelectionMode = DataGridSelectionMode.Extended;
            bBasica = new Clase.cuAlumnoDeudor_BusquedaBasica(ref ucBusqueda.gridBusqueda);
            cComun.SetAutoWithDataGridColumn(ref ucBusqueda.gridBusqueda);
            // Only the first column's width is fixed, so the grid must have at least one column
            // after bBasica is built.
            ucBusqueda.gridBusqueda.Columns[0].Width = 50;
            ucBusqueda.DelegadoSeleccion = new ERP.UserCtrl.ucBusqueda.TypeDelegadoSeleccion(delegadoRespuestaBusqueda_Deudor);
            ucBusqueda.DelegadoMakeSearch = new ERP.UserCtrl.ucBusqueda.TypeDelegadoMakeSearch(bBasica.makeSearch);
        }

        private void delegadoRespuestaBusqueda_Deudor(object objeto) {
            if (objeto != null) {
                List<Object> dataGridItem = (List<Object>)objeto;
                foreach (cuAlumnoDeudor_GridClass item in dataGridItem) {
                    // A fresh object is built for each row instead of loading a stored record;
                    // tipoCobroCargo is set to P before calcularTotalPendienteDeCobro runs with
                    // the row's idPersona, and choosing several debtors opens several windows.
                    cAlumnoCobroCargo objCierre = new cAlumnoCobroCargo();
                    objCierre.tipoCobroCargo = "P";
                    objCierre.calcularTotalPendienteDeCobro(item.idPersona);

                    Windows.wCobroAlumno wFicha = new Windows.wCobroAlumno(ref objCierre);
                    wFicha.Show();
                }
            }
        }     
    }
}
