/*
 * Opens a window listing attendance records through the shared search control and passes each
 * chosen row's person id to a callback supplied by the caller. The constructor wires the grid, the
 * search object bBasica and the selection handler together, and the callback decides what opening
 * a record means.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ERP.LANNOBEX.Clase;
using System.Data.SqlClient;

namespace ERP.LANNOBEX.Forms {
    /// <summary>
    /// Interaction logic for wGridAlumnoAsistencia.xaml
    /// </summary>
    public partial class wGridAlumnoAsistencia : Window {
        private Clase.cuAlumnoAsistencia_BusquedaBasica bBasica;

        /// <summary>
        /// Replacing bBasica here does not rebind DelegadoMakeSearch, which keeps calling
        /// makeSearch on the instance created in the constructor.
        /// </summary>
        public Clase.cuAlumnoAsistencia_BusquedaBasica BBasica {
            get { return bBasica; }
            set { bBasica = value; }
        }

        private TypeDelegadoOpenFichaAlumno delegadoOpenFichaAlumno;
        public delegate void TypeDelegadoOpenFichaAlumno(long idPersona);

        public wGridAlumnoAsistencia(wGridAlumnoAsistencia.TypeDelegadoOpenFichaAlumno delegadoOpenFichaAlumno_) {
            InitializeComponent();
            this.Title = "Listado de Asistencia";
            ucBusqueda.gridBusqueda.SelectionMode = DataGridSelectionMode.Extended;
            bBasica = new Clase.cuAlumnoAsistencia_BusquedaBasica(ref ucBusqueda.gridBusqueda);
            cComun.SetAutoWithDataGridColumn(ref ucBusqueda.gridBusqueda);
            delegadoOpenFichaAlumno = delegadoOpenFichaAlumno_;

            ucBusqueda.DelegadoSeleccion = new ERP.UserCtrl.ucBusqueda.TypeDelegadoSeleccion(delegadoSeleccion_AlumnoAsistencia);
            ucBusqueda.DelegadoMakeSearch = new ERP.UserCtrl.ucBusqueda.TypeDelegadoMakeSearch(bBasica.makeSearch);
        }

        /// <summary>
        /// The callback runs once per item in the list, so three chosen rows open three records; an
        /// item that isn't a cuAlumnoAsistencia_GridClass throws on the cast.
        /// </summary>
        private void delegadoSeleccion_AlumnoAsistencia(object objeto) {
            if (objeto != null) {
                List<Object> dataGridItem = (List<Object>)objeto;
                foreach (cuAlumnoAsistencia_GridClass item in dataGridItem) {
                    delegadoOpenFichaAlumno(item.idPersona);
                }
            }
        }
    }
}
