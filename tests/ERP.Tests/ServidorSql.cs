/*
 * Finds the newest SqlServer.dll build under a "stubs" folder above the test output directory and
 * runs it with dotnet on a free loopback port, using a database file in a new temp folder. It then
 * sets uSistema.coreConfig.Mandt and uConexion.cadena_conexion so program code connects to that
 * server. xUnit shares one instance across the "SQL Server" collection, and Dispose ends the
 * process and deletes the folder. Tests call NuevoMandt to keep their rows apart and GuardarAlumno
 * to save students through the program's own path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ERP.Clase.Maestros;
using ERP.LANNOBEX.Clase;
using xCore;
using Xunit;

namespace ERP.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free loopback port with a new database file, points
    /// the program's connection at it, and stops it at the end.
    /// </summary>
    public sealed class ServidorSql : IDisposable
    {
        private readonly Process proceso;
        private readonly string carpeta;
        public readonly int Puerto;

        public ServidorSql()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one parent directory at a time until one of them contains a "stubs" folder.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            // Several builds may sit under bin, so the one with the latest write time is chosen.
            string dll = Directory.GetFiles(Path.Combine(dir, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();

            // Port 0 makes the OS pick a free port, and the listener stops at once so the child
            // process can bind that port.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            Puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();

            carpeta = Path.Combine(Path.GetTempPath(), "erp-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            proceso = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + Puerto + " \"" + Path.Combine(carpeta, "miniERP.db") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the child prints its first line, so no connection is attempted before
            // that output appears.
            proceso.StandardOutput.ReadLine();

            uSistema.coreConfig.Mandt = 1;
            uConexion.cadena_conexion = uConexion.definir_cadena_conexion_SQL("127.0.0.1," + Puerto, "miniERP", "sa", "miniERP");
        }

        public void Dispose()
        {
            // Pooled connections are cleared first so none of them hold the database file open
            // when the folder is deleted.
            System.Data.SqlClient.SqlConnection.ClearAllPools();
            if (!proceso.HasExited)
                proceso.Kill();
            proceso.WaitForExit();
            Directory.Delete(carpeta, true);
        }

        /// <summary>
        /// Counter for NuevoMandt, so the first call yields 301.
        /// </summary>
        private static int siguienteMandt = 300;

        /// <summary>
        /// Each test works in a mandt of its own, so the lists it reads hold only its rows; the
        /// mandts lie above 255, past what a tinyint holds.
        /// </summary>
        public static void NuevoMandt()
        {
            // Interlocked keeps the values distinct when tests call this in parallel.
            uSistema.coreConfig.Mandt = (short)Interlocked.Increment(ref siguienteMandt);
        }

        /// <summary>Saves a student through cuAlumno.CrearModificarDA, as the program does.</summary>
        public static cuAlumno GuardarAlumno(string apellido, string nombre, decimal tarifa, DateTime inicio, bool registraCuenta, params cContacto[] contactos)
        {
            cuAlumno alumno = new cuAlumno();
            // Takes the first three letters of the surname in upper case plus "123", so "Lopez"
            // gives "LOP123"; a surname shorter than three characters makes Substring throw.
            alumno.Persona.dni = apellido.Substring(0, 3).ToUpperInvariant() + "123";
            alumno.Persona.nombre = nombre;
            alumno.Persona.apellido = apellido;
            alumno.Persona.direccion = "Calle Mayor 1";
            alumno.fechaAlta = inicio;
            alumno.fechaInicioActividad = inicio;
            alumno.activo = true;
            alumno.tarifaMensual = tarifa;
            alumno.registraCuentaBancaria = registraCuenta;
            if (registraCuenta)
                alumno.CuentaBancaria = new cCuentaBancaria { idEntidadBancaria = 1, sucursal = "Centro", IBAN = "ES9121000418450200051332", swift = "CAIXESBB" };
            alumno.ListaContactos.AddRange(contactos);
            uRetorno retorno = cuAlumno.CrearModificarDA(ref alumno);
            // The uRetorno message becomes the failure text if saving fails.
            Assert.True(retorno.Correcto, retorno.Mensaje);
            return alumno;
        }
    }

    [CollectionDefinition("SQL Server")]
    public class ColeccionServidorSql : ICollectionFixture<ServidorSql>
    {
    }
}
