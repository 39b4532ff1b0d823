/*
 * xUnit tests that drive cuAlumno, cAlumno, cAlumnoAccesos, cAlumnoCobroCargo and
 * cAlumnoMensualidades against SQL Server. They check each call's Correcto flag or the rows read
 * back. xUnit builds a new DatosTests for every test, so ServidorSql.NuevoMandt runs before each
 * one, and the lookups then pass uSistema.coreConfig.Mandt. Most tests first save a person through
 * ServidorSql.GuardarAlumno, save related records through the CrearModificar methods, and read
 * them back with Buscar or BuscarMuchos. One test swaps the static connection string and restores
 * it in finally, because every test shares it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ERP.Clase.Maestros;
using ERP.LANNOBEX.Clase;
using ERP.LANNOBEX.Clase.Maestros;
using xCore;
using Xunit;

namespace ERP.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel with each other, so these tests and the
    /// others marked "SQL Server" take turns on shared static state such as
    /// uConexion.cadena_conexion.
    /// </summary>
    [Collection("SQL Server")]
    public class DatosTests
    {
        public DatosTests()
        {
            ServidorSql.NuevoMandt();
        }

        private static cContacto Contacto(int tipo, string valor)
        {
            return new cContacto { idTipoContacto = tipo, contacto = valor };
        }

        [Fact]
        public void CuAlumno_GuardaYBuscaPersonaContactosCuentaYDependiente()
        {
            // The child is saved first so that its idPersona exists when the parent lists it in
            // ListaDependientes.
            cuAlumno hijo = ServidorSql.GuardarAlumno("Ruiz", "Pablo", 30, DateTime.Today.AddMonths(-1), false);
            cuAlumno padre = new cuAlumno();
            padre.Persona.dni = "RUI999";
            padre.Persona.nombre = "Ana";
            padre.Persona.apellido = "Ruiz";
            padre.fechaAlta = padre.fechaInicioActividad = DateTime.Today;
            padre.activo = true;
            padre.registraCuentaBancaria = true;
            padre.CuentaBancaria = new cCuentaBancaria { idEntidadBancaria = 2, sucursal = "Norte", IBAN = "ES7620770024003102575766" };
            padre.ListaContactos.Add(Contacto(1, "976000000"));
            padre.ListaContactos.Add(Contacto(3, "ana@correo.example"));
            padre.ListaDependientes = new List<cuAlumno> { hijo };
            // The parent goes by ref, and the lookups below use padre.idPersona, so the test
            // relies on the save writing the new id back into the object.
            Assert.True(cuAlumno.CrearModificarDA(ref padre).Correcto);

            cuAlumno leido = cuAlumno.Buscar(padre.idPersona);
            // nombreCompleto is expected as apellido, a space, then nombre: "Ruiz" then "Ana".
            Assert.Equal("Ruiz Ana", leido.Persona.nombreCompleto);
            // Contacts are expected back in the order they were added: the phone number before the
            // e-mail.
            Assert.Equal(new[] { "976000000", "ana@correo.example" }, leido.ListaContactos.Select(c => c.contacto));
            Assert.Equal("ES7620770024003102575766", leido.CuentaBancaria.IBAN);
            Assert.Equal(hijo.idPersona, leido.ListaDependientes.Single().idPersona);
            // Reading the child and asking for its payer must give the parent, so saving the
            // parent with the child in ListaDependientes links the two.
            Assert.Equal(padre.idPersona, cuAlumno.Buscar(hijo.idPersona).devolverPagador().idPersona);

            // Saving again with one contact fewer drops that link.
            leido.ListaContactos.RemoveAt(0);
            Assert.True(cuAlumno.CrearModificarDA(ref leido).Correcto);
            Assert.Equal(new[] { "ana@correo.example" }, cuAlumno.Buscar(padre.idPersona).ListaContactos.Select(c => c.contacto));
        }

        [Fact]
        public void CAlumno_CreaModificaYRechazaClavesQueNoExisten()
        {
            long idPersona = ServidorSql.GuardarAlumno("Gil", "Luis", 40, DateTime.Today, false).idPersona;
            cAlumno alumno = cAlumno.Buscar(uSistema.coreConfig.Mandt, idPersona);
            alumno.tarifaMensual = 55.5m;
            alumno.observaciones = "cambio de tarifa";
            Assert.True(cAlumno.CrearModificarDA(ref alumno).Correcto);
            cAlumno leido = cAlumno.Buscar(uSistema.coreConfig.Mandt, idPersona);
            Assert.Equal(55.5m, leido.tarifaMensual);
            Assert.Equal("cambio de tarifa", leido.observaciones);
            // The next id is expected to be one past idPersona. The argument is not simply
            // incremented, though: the mensualidades test passes 5 and expects 777002 after saving
            // 777001.
            Assert.Equal(idPersona + 1, cAlumno.devolverNuevoIdcAlumno(uSistema.coreConfig.Mandt, idPersona));

            // 999999 is never saved here. Modifying or deleting it must report failure through
            // Correcto rather than throw, while deleting the real record succeeds and existe then
            // returns false.
            cAlumno inexistente = new cAlumno(uSistema.coreConfig.Mandt, 999999);
            inexistente.fechaAlta = inexistente.fechaInicioActividad = DateTime.Today;
            Assert.False(cAlumno.ModificarDA(ref inexistente).Correcto);
            Assert.False(cAlumno.Borrar(ref inexistente).Correcto);
            Assert.True(cAlumno.Borrar(ref alumno).Correcto);
            Assert.False(cAlumno.existe(uSistema.coreConfig.Mandt, idPersona));
        }

        [Fact]
        public void CAlumnoAccesos_ConIdCeroInsertaYLeeElNuevoId()
        {
            cuAlumno alumno = ServidorSql.GuardarAlumno("Sanz", "Eva", 40, DateTime.Today, false);
            // registrarAcceso adds one access before the one built below, so two accesses exist
            // when BorrarIdentityNotIN runs.
            Assert.True(alumno.registrarAcceso().Correcto);
            // A fixed date with a non-zero time of day, so the read-back shows that hours and
            // minutes survive the round trip.
            cAlumnoAccesos acceso = new cAlumnoAccesos(new DateTime(2026, 3, 5, 14, 30, 0), alumno.idPersona, "E");
            // The object is built without an id, and the save is expected to insert and write the
            // new id back through the ref, which NotEqual(0) checks.
            Assert.True(cAlumnoAccesos.CrearModificarID(ref acceso).Correcto);
            Assert.NotEqual(0, acceso.id);
            cAlumnoAccesos leido = cAlumnoAccesos.Buscar(uSistema.coreConfig.Mandt, acceso.id);
            Assert.Equal(new DateTime(2026, 3, 5, 14, 30, 0), leido.fechaHora);
            Assert.Equal(alumno.idPersona, leido.idPersona);
            Assert.Equal(acceso.id + 1, cAlumnoAccesos.devolverNuevoIdcAlumnoAccesos(uSistema.coreConfig.Mandt, acceso.id));

            // Every access of the mandt that is not in the array goes, whatever id is given.
            cAlumnoAccesos[] conservar = { acceso };
            Assert.True(cAlumnoAccesos.BorrarIdentityNotIN(ref conservar, uSistema.coreConfig.Mandt, acceso.id).Correcto);
            // Of the two accesses only the kept one may remain. The one from registrarAcceso must
            // be gone, since its id is not in conservar.
            Assert.Equal(new[] { acceso.id }, cAlumnoAccesos.BuscarMuchosSQL("SELECT * FROM AlumnoAccesos WHERE idPersona = " + alumno.idPersona).Select(a => a.id));
            Assert.True(cAlumnoAccesos.Borrar(ref leido).Correcto);
            Assert.False(cAlumnoAccesos.existe(uSistema.coreConfig.Mandt, acceso.id));
        }

        [Fact]
        public void CuAlumno_BorrarAlumnoQuitaAccesosYTodosSusCobros()
        {
            cuAlumno alumno = ServidorSql.GuardarAlumno("Mora", "Juan", 40, DateTime.Today, false);
            alumno.registrarAcceso();
            // Three charges go through CrearModificarID and one through CrearModificarDA, so the
            // count of 4 shows that both paths store a row.
            for (int i = 0; i < 3; i++)
            {
                cAlumnoCobroCargo cobro = new cAlumnoCobroCargo { fechaCobroCargo = DateTime.Today, idPersona = alumno.idPersona, tipoCobroCargo = "P", importeHaber = 10 };
                Assert.True(cAlumnoCobroCargo.CrearModificarID(ref cobro).Correcto);
            }
            cAlumnoCobroCargo nuevo = new cAlumnoCobroCargo { fechaCobroCargo = DateTime.Today, idPersona = alumno.idPersona, tipoCobroCargo = "P", importeHaber = 10 };
            Assert.True(cAlumnoCobroCargo.CrearModificarDA(ref nuevo).Correcto);
            List<cAlumnoCobroCargo> cobros = cAlumnoCobroCargo.BuscarMuchosListByIdPersona(alumno.idPersona);
            Assert.Equal(4, cobros.Count);
            // The argument is the first charge's id, yet one past the highest of the four is
            // expected, so the next id follows the stored maximum.
            Assert.Equal(cobros.Max(c => c.idCobroCargo) + 1, cAlumnoCobroCargo.devolverNuevoIdcAlumnoCobroCargo(uSistema.coreConfig.Mandt, cobros[0].idCobroCargo));
            Assert.True(cuAlumno.BorrarAlumno(uSistema.coreConfig.Mandt, alumno.idPersona).Correcto);
            // After BorrarAlumno both lookups are expected to return null, not an empty list, when
            // no rows match.
            Assert.Null(cAlumnoCobroCargo.BuscarMuchosListByIdPersona(alumno.idPersona));
            Assert.Null(cAlumnoAccesos.BuscarMuchosSQL("SELECT * FROM AlumnoAccesos WHERE idPersona = " + alumno.idPersona));
        }

        [Fact]
        public void CAlumnoMensualidades_GuardaYBusca()
        {
            // The same record is saved twice, the second time with pagado set. Single on
            // BuscarMuchos then shows that the second save updated the row instead of adding one.
            cAlumnoMensualidades mensualidad = new cAlumnoMensualidades(777001, 3, false);
            Assert.True(cAlumnoMensualidades.CrearModificarDA(ref mensualidad).Correcto);
            mensualidad.pagado = true;
            Assert.True(cAlumnoMensualidades.CrearModificarDA(ref mensualidad).Correcto);
            cAlumnoMensualidades leida = cAlumnoMensualidades.Buscar(777001);
            Assert.Equal(3, leida.idMensualidad);
            Assert.True(leida.pagado);
            Assert.Single(cAlumnoMensualidades.BuscarMuchos(777001));
            Assert.Equal(777002, cAlumnoMensualidades.devolverNuevoIdcAlumnoMensualidades(5));
        }

        [Fact]
        public void Sistema_InicializarCargaLasTablasDelSistema()
        {
            // Against the working connection, the call succeeds and the Pais, TipoContacto and
            // EntidadBancaria tables hold rows.
            Assert.True(Sistema.inicializarSistema().Correcto);
            Assert.NotEmpty(uSistema.ds_Sistema.Tables["Pais"].Rows);
            Assert.NotEmpty(uSistema.ds_Sistema.Tables["TipoContacto"].Rows);
            Assert.NotEmpty(uSistema.ds_Sistema.Tables["EntidadBancaria"].Rows);

            string conexion = uConexion.cadena_conexion;
            // Port 1 on the loopback host, in SQL Server's server,port form, is expected to refuse
            // the connection. inicializarSistema must report that through Correcto instead of
            // throwing.
            uConexion.cadena_conexion = uConexion.definir_cadena_conexion_SQL("127.0.0.1,1", "miniERP", "sa", "x");
            try
            {
                Assert.False(Sistema.inicializarSistema().Correcto);
            }
            finally
            {
                // The static string is shared by every test, so it is put back even when the
                // assertion fails.
                uConexion.cadena_conexion = conexion;
            }
        }

        [Fact]
        public void CalcularMontoDeudaActual_CuotasDeLosMesesMenosLosPagosDesdeElInicio()
        {
            // Started three months and ten days ago: the monthly charges fall on the start date and
            // each month after it, four in all.
            DateTime inicio = DateTime.Today.AddMonths(-3).AddDays(-10);
            cuAlumno alumno = ServidorSql.GuardarAlumno("Vera", "Lola", 50, inicio, true);
            cAlumnoCobroCargo pago = new cAlumnoCobroCargo { fechaCobroCargo = inicio.AddDays(5), idPersona = alumno.idPersona, idPagador = alumno.idPersona, tipoCobroCargo = "P", importeHaber = 80 };
            Assert.True(cAlumnoCobroCargo.CrearModificarID(ref pago).Correcto);
            // A payment dated before the start date does not count.
            cAlumnoCobroCargo anterior = new cAlumnoCobroCargo { fechaCobroCargo = inicio.AddDays(-1), idPersona = alumno.idPersona, tipoCobroCargo = "P", importeHaber = 100 };
            Assert.True(cAlumnoCobroCargo.CrearModificarID(ref anterior).Correcto);

            // 4 × 50 = 200 charged, less the 80 paid five days after the start, gives 120.
            // Counting the 100 paid the day before the start would give 20.
            Assert.Equal(4 * 50 - 80, new cAlumnoCobroCargo().calcularMontoDeudaActual(alumno.idPersona));
        }
    }
}
