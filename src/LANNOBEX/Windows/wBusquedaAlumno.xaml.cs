/*
 * Hosts a search window for alumno records. The constructor that takes a delegate wires the
 * embedded ucBusqueda control to a cuAlumno_BusquedaBasica object built on the control's grid. The
 * control then calls that object's makeSearch to run searches and passes selections to the
 * caller's delegate. The parameterless constructor only builds the XAML content and wires nothing.
 */
namespace LANNOBEX.Windows
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.XPath;


    using System.Data.SqlClient;
    using System.Data.SqlTypes;


    using xCore;
    using ERP.LANNOBEX.Clase;
    using LANNOBEX;


    /// <summary>
    /// Lógica de interacción para wBusquedaAlumno.xaml
    /// </summary>
    /// 
    public partial class wBusquedaAlumno : System.Windows.Window
    {
        private cuAlumno_BusquedaBasica bBasica;

        public cuAlumno_BusquedaBasica BBasica
        {
            get { return bBasica; }
            set { bBasica = value; }
        }

        // Constructor
        public wBusquedaAlumno()
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                // Code only runs in Blend --> create items used at design time
            }
        }
        // Constructor
        public wBusquedaAlumno(ERP.UserCtrl.ucBusqueda.TypeDelegadoSeleccion delegadoRespuestaBusqueda_)
        {
            InitializeComponent();

            // Extended lets the user select several grid rows at once with Ctrl or Shift.
            ucBusqueda.gridBusqueda.SelectionMode = DataGridSelectionMode.Extended;

            // This must come after InitializeComponent so that gridBusqueda already exists; the
            // grid is handed to the search object by ref.
            bBasica = new cuAlumno_BusquedaBasica(ref ucBusqueda.gridBusqueda);

            ucBusqueda.DelegadoSeleccion = delegadoRespuestaBusqueda_;
            ucBusqueda.DelegadoMakeSearch = new ERP.UserCtrl.ucBusqueda.TypeDelegadoMakeSearch(bBasica.makeSearch);



        }
    }
}
