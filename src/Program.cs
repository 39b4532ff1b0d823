/*
 * Starts the module from the command line. It reads the mandt and connection settings from the
 * application configuration, loads the module settings file if present, fills the printer list and
 * initializes Sistema. It then opens the screen named by the first argument: reports run as
 * Windows Forms applications, the other screens as WPF through Ventanas. The exit code is 1 when
 * initialization fails, 2 for an unknown or incomplete command, 0 after a report, or the WPF
 * application's own code.
 */
using System;
using System.Configuration;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ERP.LANNOBEX.Clase;
using ERP.LANNOBEX.Forms;
using xCore;

namespace ERP
{
    /// <summary>
    /// La entrada del modulo: prepara la conexion y el sistema y abre la pantalla que pide la
    /// linea de ordenes:
    ///   informe &lt;modo&gt; [idPersona] [desde hasta] | prueba | alumnos | deudores | cobros [idPersona] | asistencia
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // A missing or non-numeric mandt setting makes short.Parse throw before anything else
            // runs.
            uSistema.coreConfig.Mandt = short.Parse(ConfigurationManager.AppSettings["mandt"]);
            uConexion.cadena_conexion = uConexion.definir_cadena_conexion_SQL(ConfigurationManager.AppSettings["servidor"],
                ConfigurationManager.AppSettings["baseDatos"],
                ConfigurationManager.AppSettings["login"],
                ConfigurationManager.AppSettings["password"]);

            // Without the settings file, Sistema.moduleConfig is left as Sistema sets it.
            if (File.Exists(Sistema.nombreFicheroModuleConfig))
            {
                using (StreamReader fichero = new StreamReader(Sistema.nombreFicheroModuleConfig))
                    Sistema.moduleConfig = (cConfigLANNOBEX)new XmlSerializer(typeof(cConfigLANNOBEX)).Deserialize(fichero);
            }
            // Filled before any property grid can use the printer converter.
            ImpresoraPredeterminadaDisponibleTypeConverter.SetList(PrinterSettings.InstalledPrinters.Cast<string>().ToList());

            uRetorno retorno = Sistema.inicializarSistema();
            if (!retorno.Correcto)
            {
                Console.Error.WriteLine("No se ha podido inicializar el sistema: revise la conexion con la base de datos.");
                return 1;
            }

            string pantalla = args.Length > 0 ? args[0].ToLowerInvariant() : "";
            switch (pantalla)
            {
                case "informe":
                    // informe without a mode breaks to the usage message and exit code 2.
                    if (args.Length < 2)
                        break;
                    System.Windows.Forms.Application.Run(crearInforme(args));
                    return 0;
                case "prueba":
                    System.Windows.Forms.Application.Run(new fReport_Prueba());
                    return 0;
                case "alumnos":
                case "deudores":
                case "cobros":
                case "asistencia":
                    return Ventanas.Abrir(pantalla, args);
            }
            Console.Error.WriteLine("Uso: ERP.exe informe <modo> [idPersona] [desde hasta] | prueba | alumnos | deudores | cobros [idPersona] | asistencia");
            return 2;
        }

        /// <summary>
        /// El informe del modo pedido (nombre o numero de enumModoForm); las fechas van en un
        /// cParamFechas para el listado por fechas.
        /// </summary>
        public static fReportDesign crearInforme(string[] args)
        {
            uParametroForm parametro = new uParametroForm();
            // Enum.Parse accepts the member name in any case, or its number.
            parametro.modo = (int)(fReportDesign.enumModoForm)Enum.Parse(typeof(fReportDesign.enumModoForm), args[1], true);
            // long.Parse and DateTime.Parse throw on malformed arguments. Example: informe
            // FitxaAlumno 42 gives mode FitxaAlumno and idPersona 42, with no dates.
            long idPersona = args.Length > 2 ? long.Parse(args[2]) : 0;
            // Dates are used only when both follow the person id; a single date is ignored.
            if (args.Length > 4)
                parametro.Objeto = new cParamFechas { FechaInicial = DateTime.Parse(args[3]), FechaFinal = DateTime.Parse(args[4]) };
            return new fReportDesign(parametro, idPersona);
        }

        public static void mostrarFicha(long idPersona)
        {
            uParametroForm parametro = new uParametroForm();
            parametro.modo = (int)fReportDesign.enumModoForm.FitxaAlumno;
            // Show opens the report without waiting, so several fichas can be open at once.
            new fReportDesign(parametro, idPersona).Show();
        }
    }

    /// <summary>
    /// Las pantallas WPF, aparte para que los informes de Windows Forms no carguen WPF.
    /// </summary>
    internal static class Ventanas
    {
        public static int Abrir(string pantalla, string[] args)
        {
            System.Windows.Window ventana;
            switch (pantalla)
            {
                case "alumnos":
                    ventana = new global::LANNOBEX.Windows.wBusquedaAlumno(objeto =>
                    {
                        // Each selected student opens its own ficha.
                        foreach (ERP.Clase.Maestros.cAlumno alumno in (System.Collections.Generic.List<object>)objeto)
                            Program.mostrarFicha(alumno.idPersona);
                    });
                    break;
                case "deudores":
                    ventana = new wGridDeudores();
                    break;
                case "cobros":
                    // Without an id argument the window gets 0.
                    ventana = new wGridCobroPago(args.Length > 1 ? long.Parse(args[1]) : 0);
                    break;
                default:
                    ventana = new wGridAlumnoAsistencia(Program.mostrarFicha);
                    break;
            }
            // Run blocks until the window's application ends, and its exit code becomes the
            // process exit code.
            return new System.Windows.Application().Run(ventana);
        }
    }
}
