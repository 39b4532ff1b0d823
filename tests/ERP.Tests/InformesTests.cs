/*
 * xUnit tests that open reports through Program.crearInforme with a command-line style argument
 * array, or by building the form directly, and then inspect the viewer. Abierto shows the form,
 * lets it process pending messages, hands its only ReportViewer to a reader and closes the form in
 * finally. Datos picks a named data source as a DataTable. The tests compare it with the people
 * and payments they saved first through ServidorSql.GuardarAlumno and Pago. As in the data tests,
 * the constructor runs ServidorSql.NuevoMandt before each test.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ERP.Clase.Maestros;
using ERP.LANNOBEX.Clase;
using ERP.LANNOBEX.Clase.Maestros;
using ERP.LANNOBEX.Forms;
using Microsoft.Reporting.WinForms;
using xCore;
using Xunit;

namespace ERP.Tests
{
    /// <summary>
    /// The reports as the start opens them, under Xvfb: the data sources fReportDesign hands the
    /// viewer.
    /// </summary>
    [Collection("SQL Server")]
    public class InformesTests
    {
        public InformesTests()
        {
            ServidorSql.NuevoMandt();
        }

        /// <summary>
        /// Show raises the form's Load, and DoEvents processes the messages queued so far, so setup
        /// done there has run before leer reads the viewer. Single throws unless exactly one
        /// ReportViewer sits directly in form.Controls.
        /// </summary>
        private static T Abierto<T>(Form form, Func<ReportViewer, T> leer)
        {
            try
            {
                form.Show();
                Application.DoEvents();
                return leer(form.Controls.OfType<ReportViewer>().Single());
            }
            finally
            {
                // Closing in finally keeps a failed assertion inside leer from leaving the window
                // open.
                form.Close();
            }
        }

        /// <summary>
        /// Single throws if no data source has the name, and the cast fails if the form bound
        /// something else, as fReport_Prueba does with a BindingSource.
        /// </summary>
        private static DataTable Datos(ReportViewer visor, string nombre)
        {
            return (DataTable)visor.LocalReport.DataSources.Single(d => d.Name == nombre).Value;
        }

        private static void Pago(long idPersona, DateTime fecha, decimal importe)
        {
            // The person pays for themself: idPagador equals idPersona, the type is "P" and the
            // amount goes to importeHaber.
            cAlumnoCobroCargo pago = new cAlumnoCobroCargo { fechaCobroCargo = fecha, idPersona = idPersona, idPagador = idPersona, tipoCobroCargo = "P", concepto = "Pago", importeHaber = importe };
            Assert.True(cAlumnoCobroCargo.CrearModificarID(ref pago).Correcto);
        }

        [Fact]
        public void FitxaAlumno_DaLaFichaConPagadorContactosDependientesYCuenta()
        {
            cuAlumno hijo = ServidorSql.GuardarAlumno("Lopez", "Marta", 30, DateTime.Today, false);
            cuAlumno padre = ServidorSql.GuardarAlumno("Lopez", "Jorge", 30, DateTime.Today, true, new cContacto { idTipoContacto = 2, contacto = "600111222" });
            cAlumno alumnoHijo = cAlumno.Buscar(uSistema.coreConfig.Mandt, hijo.idPersona);
            // Setting idPersonaPadre on the child's cAlumno record makes padre the payer that the
            // sheet is expected to name.
            alumnoHijo.idPersonaPadre = padre.idPersona;
            Assert.True(cAlumno.CrearModificarDA(ref alumnoHijo).Correcto);

            // The same sheet is opened twice: by name for the child, then by "1" for the parent,
            // whose contacts, dependant and account come through subreports.
            Abierto(Program.crearInforme(new[] { "informe", "FitxaAlumno", hijo.idPersona.ToString() }), visor =>
            {
                Assert.Equal("Marta", Datos(visor, "DataSet_ucAlumno").Rows.Cast<DataRow>().Single()["nombre"]);
                Assert.Contains("Lopez Jorge", visor.LocalReport.Parameters.Single(p => p.Name == "ReportParameter_Pagador").Value);
                return 0;
            });

            Abierto(Program.crearInforme(new[] { "informe", "1", padre.idPersona.ToString() }), visor =>
            {
                ReportDataSourceCollection subinformes = null;
                // Subreport data exists only once the viewer processes the report, so the handler
                // is attached before RefreshReport. Each event overwrites subinformes, so the
                // three lookups below all read the collection of the last subreport processed.
                visor.LocalReport.SubreportProcessing += (s, e) => subinformes = e.DataSources;
                visor.RefreshReport();
                Assert.Equal("600111222", ((DataTable)subinformes.Single(d => d.Name == "DataSet_PersonaContactos").Value).Rows[0]["contacto"]);
                Assert.Equal(hijo.idPersona, ((DataTable)subinformes.Single(d => d.Name == "DataSet_dependiente").Value).Rows.Cast<DataRow>().Single()["idPersona"]);
                Assert.Equal("ES9121000418450200051332", ((DataTable)subinformes.Single(d => d.Name == "DataSet_CuentaBancaria").Value).Rows[0]["iban"]);
                return 0;
            });
        }

        [Fact]
        public void ListadosDeAlumnos_OrdenanPorNombreIdYPagador()
        {
            ServidorSql.GuardarAlumno("Zapata", "Ines", 30, DateTime.Today, false);
            ServidorSql.GuardarAlumno("Abad", "Tomas", 30, DateTime.Today, true);
            // Opens the listing in the given mode and returns its nombreCompleto column in row
            // order.
            Func<string, string[]> listado = modo => Abierto(Program.crearInforme(new[] { "informe", modo }),
                visor => Datos(visor, "DataSet_ListadoAlumnos").Rows.Cast<DataRow>().Select(r => (string)r["nombreCompleto"]).ToArray());
            // Zapata was saved first, so alphabetical order reverses the id order. The payer
            // listing is expected in id order here.
            Assert.Equal(new[] { "Abad Tomas", "Zapata Ines" }, listado("ListadoAlumnoAlfabetico"));
            Assert.Equal(new[] { "Zapata Ines", "Abad Tomas" }, listado("ListadoXid"));
            Assert.Equal(new[] { "Zapata Ines", "Abad Tomas" }, listado("ListadoXpagador"));
        }

        [Fact]
        public void ListadoAlumnosCobrosXFechas_SoloLosCobrosDelPeriodo()
        {
            cuAlumno alumno = ServidorSql.GuardarAlumno("Prieto", "Sara", 30, new DateTime(2026, 1, 1), false);
            cuAlumno pagador = ServidorSql.GuardarAlumno("Prieto", "Luis", 30, new DateTime(2026, 1, 1), true);
            cAlumnoCobroCargo pago = new cAlumnoCobroCargo { fechaCobroCargo = new DateTime(2026, 2, 10, 18, 30, 0), idPersona = alumno.idPersona, idPagador = pagador.idPersona, tipoCobroCargo = "P", importeHaber = 30 };
            Assert.True(cAlumnoCobroCargo.CrearModificarID(ref pago).Correcto);
            Pago(alumno.idPersona, new DateTime(2026, 3, 1), 30);
            // After the report name come "0" and then the start and end of the period. The payment
            // in the evening of the last day must be included, so the end date covers that whole
            // day, while the later payment falls outside.
            DataTable cobros = Abierto(Program.crearInforme(new[] { "informe", "ListadoAlumnosCobrosXFechas", "0", "2026-02-01", "2026-02-10" }),
                visor => Datos(visor, "DataSet_ListadoAlumnoCobros"));
            Assert.Equal(new DateTime(2026, 2, 10, 18, 30, 0), cobros.Rows.Cast<DataRow>().Single()["fechaCobroCargo"]);
            // nombreDependiente is the person the charge belongs to, and nombrePagador is the
            // person in idPagador.
            Assert.Equal("Prieto Sara", cobros.Rows[0]["nombreDependiente"]);
            Assert.Equal("Prieto Luis", cobros.Rows[0]["nombrePagador"]);
        }

        [Fact]
        public void ListadoDeudores_SoloQuienDebe()
        {
            // A start two months and ten days ago gives three charges of 40, start date included,
            // so 120 is owed. Ortega paid 500 the day after the start and must not be listed.
            DateTime inicio = DateTime.Today.AddMonths(-2).AddDays(-10);
            cuAlumno debe = ServidorSql.GuardarAlumno("Navarro", "Raul", 40, inicio, true);
            cuAlumno alDia = ServidorSql.GuardarAlumno("Ortega", "Nuria", 40, inicio, true);
            Pago(alDia.idPersona, inicio.AddDays(1), 500);
            DataTable deudores = Abierto(Program.crearInforme(new[] { "informe", "ListadoDeudores" }), visor =>
            {
                Assert.Contains(visor.LocalReport.Parameters, p => p.Name == "ReportParameter_VersionPrograma");
                return Datos(visor, "DataSet_ListadoDeudores");
            });
            DataRow fila = deudores.Rows.Cast<DataRow>().Single();
            Assert.Equal(debe.idPersona, fila["id"]);
            Assert.Equal(120m, Convert.ToDecimal(fila["deuda"]));
        }

        [Fact]
        public void ReportPrueba_CargaLosContactosGuardados()
        {
            cuAlumno alumno = ServidorSql.GuardarAlumno("Campos", "Elena", 30, DateTime.Today, true,
                new cContacto { idTipoContacto = 1, contacto = "976123456" }, new cContacto { idTipoContacto = 3, contacto = "elena@correo.example" });
            // fReport_Prueba is built directly and binds a BindingSource, so its rows are read as
            // DataRowView. They are filtered to this person's idPersona, which limits the check to
            // the two contacts just saved.
            string[] contactos = Abierto(new fReport_Prueba(), visor =>
                ((BindingSource)visor.LocalReport.DataSources.Single().Value).List.Cast<DataRowView>()
                    .Where(r => (long)r["idPersona"] == alumno.idPersona).Select(r => (string)r["contacto"]).ToArray());
            Assert.Equal(new[] { "976123456", "elena@correo.example" }, contactos);
        }
    }
}
