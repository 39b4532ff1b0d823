/*
 * Module settings shown in a property grid, where each Description labels a property. The printer
 * choices come from ImpresoraPredeterminadaDisponibleTypeConverter, whose list Program.Main fills
 * with the installed printers.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace ERP.LANNOBEX.Clase {
    /// <summary>
    /// Configuracion del modulo, guardada en XML en el fichero Sistema.nombreFicheroModuleConfig.
    /// </summary>
    public class cConfigLANNOBEX {
        [Description("Incluir los alumnos inactivos en busquedas y listados")]
        public bool incluirInactivos { get; set; }

        [Description("Mostrar los cargos mensuales virtuales en el listado de cobros y cargos")]
        [Editor(typeof(CheckBoxInPropertyGridEditor), typeof(UITypeEditor))]
        public bool mostrarCargosVirtuales { get; set; }

        [Description("Impresora predeterminada")]
        [TypeConverter(typeof(ImpresoraPredeterminadaDisponibleTypeConverter))]
        public string impresoraPredeterminada { get; set; }
    }

    /// <summary>
    /// Date range that Program.crearInforme builds from the command line and passes in
    /// uParametroForm.Objeto.
    /// </summary>
    public class cParamFechas {
        public System.DateTime FechaInicial { get; set; }
        public System.DateTime FechaFinal { get; set; }
    }
}
