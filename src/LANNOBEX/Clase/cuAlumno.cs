/*
 * Extends the student master record with its person, contacts, bank account and dependent
 * students, loading them together and saving them as one chained sequence. Buscar checks that the
 * student exists, copies the base fields through the copy constructor, then fills the person,
 * contacts, bank account and dependents; getDependientes calls Buscar for every student whose
 * idPersonaPadre is this id, so loading recurses down the payer chain. CrearModificarDA saves the
 * person, bank account, student row, contacts and dependents in that order, stopping at the first
 * uRetorno whose Correcto is false. getIdPagador and devolverPagador pick who pays: the student
 * itself when it registers a bank account, otherwise its parent person.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using xCore;

namespace ERP.LANNOBEX.Clase
{
    public class cuAlumno : ERP.Clase.Maestros.cAlumno
    {
        /// <summary>
        /// Person record whose id is copied into idPersona by Buscar and by CrearModificarDA.
        /// </summary>
        private ERP.Clase.Maestros.cPersona _persona;
        /// <summary>
        /// Contacts in display order; on save each contact's orden is its position in this list,
        /// counting from 1.
        /// </summary>
        private List<ERP.Clase.Maestros.cContacto> _listaContactos;
        /// <summary>
        /// Filled by Buscar only when idCuentaBancaria is above zero, and saved only when
        /// registraCuentaBancaria is true.
        /// </summary>
        private ERP.Clase.Maestros.cCuentaBancaria _cuentaBancaria;
        /// <summary>
        /// Students whose idPersonaPadre points at this student; on save the list is applied only
        /// when registraCuentaBancaria is true.
        /// </summary>
        private List<cuAlumno> _listaDependientes;

        public ERP.Clase.Maestros.cPersona Persona
        {
            get
            {
                return _persona;
            }
            set
            {
                _persona = value;
            }
        }
        public List<ERP.Clase.Maestros.cContacto> ListaContactos
        {
            get
            {
                return _listaContactos;
            }
            set
            {
                _listaContactos = value;
            }
        }

        public List<cuAlumno> ListaDependientes
        {
            get
            {
                return _listaDependientes;
            }
            set
            {
                _listaDependientes = value;
            }
        }

        public ERP.Clase.Maestros.cCuentaBancaria CuentaBancaria
        {
            get
            {
                return _cuentaBancaria;
            }
            set
            {
                _cuentaBancaria = value;
            }
        }
        /// <summary>
        /// Starts with an empty person and an empty contact list; the bank account and dependents
        /// stay null.
        /// </summary>
        public cuAlumno() : base()
        {
            _persona = new ERP.Clase.Maestros.cPersona();
            _listaContactos = new List<ERP.Clase.Maestros.cContacto>();
        }
        /// <summary>
        /// Copies only the base student fields and does not chain to the default constructor, so
        /// the person and contact list stay null until Buscar fills them.
        /// </summary>
        public cuAlumno(ERP.Clase.Maestros.cAlumno cAlumno_)
        {
            this.idPersona = cAlumno_.idPersona;
            this.fechaAlta = cAlumno_.fechaAlta;
            this.fechaInicioActividad = cAlumno_.fechaInicioActividad;
            this.activo = cAlumno_.activo;
            this.registraCuentaBancaria = cAlumno_.registraCuentaBancaria;
            this.tarifaMensual = cAlumno_.tarifaMensual;
            this.idCuentaBancaria = cAlumno_.idCuentaBancaria;
            this.idPersonaPadre = cAlumno_.idPersonaPadre;
            this.observaciones = cAlumno_.observaciones;
        }
        /// <summary>
        /// Reads only id, activo and fechaAlta from the current row, so other base fields keep
        /// their defaults; the person is built from the same row, which the caller must already
        /// have advanced with Read.
        /// </summary>
        public cuAlumno(ref System.Data.SqlClient.SqlDataReader reader) : this()
        {
            this.idPersona = Convert.ToInt64(reader["id"]);
            this.activo = Convert.ToBoolean(reader["activo"]);
            this.fechaAlta = Convert.ToDateTime(reader["fechaAlta"]);
            this._persona = new ERP.Clase.Maestros.cPersona(ref reader);
        }
        /// <summary>
        /// Returns null when the payer id is not a registered student; getIdPagador is evaluated
        /// once for the check and again for the lookup.
        /// </summary>
        public cuAlumno devolverPagador()
        {
            if (ERP.Clase.Maestros.cAlumno.existe(uSistema.coreConfig.Mandt, getIdPagador()))
                return cuAlumno.Buscar(getIdPagador());
            else
                return null;
        }

        /// <summary>
        /// Example: student 15 with registraCuentaBancaria true returns 15; with it false and
        /// idPersonaPadre 7 it returns 7.
        /// </summary>
        public long getIdPagador()
        {
            if (this.registraCuentaBancaria)
                return this.idPersona;
            else
                return this.idPersonaPadre;
        }

        /// <summary>
        /// A non-positive id and a missing record raise the same exception, so callers cannot tell
        /// them apart by the message; this lookup passes no mandt, unlike the one in Buscar.
        /// </summary>
        public ERP.Clase.Maestros.cCuentaBancaria getCuentaBancaria()
        {
            if (this.idCuentaBancaria <= 0)
                throw new Exception("Error, la cuenta bancaria no es valida o no se encuentra registrada");
            else
            {
                ERP.Clase.Maestros.cCuentaBancaria cuentaBancaria = ERP.Clase.Maestros.cCuentaBancaria.Buscar(this.idCuentaBancaria);
                if (cuentaBancaria != null)
                    return cuentaBancaria;
                else
                    throw new Exception("Error, la cuenta bancaria no es valida o no se encuentra registrada");
            }
        }
        /// <summary>
        /// Records an "E" access for the current date against the person's id rather than
        /// idPersona; the two match after Buscar or CrearModificarDA. The initial success result is
        /// replaced by the save result.
        /// </summary>
        public uRetorno registrarAcceso()
        {
            uRetorno retorno = new uRetorno(true);
            ERP.LANNOBEX.Clase.Maestros.cAlumnoAccesos alumnoAcceso = new ERP.LANNOBEX.Clase.Maestros.cAlumnoAccesos(uSistema.FechaActual(), this._persona.id, "E");
            retorno = ERP.LANNOBEX.Clase.Maestros.cAlumnoAccesos.CrearModificarID(ref alumnoAcceso);
            return retorno;
        }
        private static cuAlumno _Buscar(long idPersona_)
        {
            // The base record is wrapped through the copy constructor, so only base fields are set
            // here.
            ERP.Clase.Maestros.cAlumno alumno = ERP.Clase.Maestros.cAlumno.Buscar(uSistema.coreConfig.Mandt, idPersona_);
            return new cuAlumno(alumno);
        }
        public static cuAlumno Buscar(long id_)
        {
            // The existence check comes first so a missing id yields null instead of reaching
            // _Buscar.
            if (!ERP.Clase.Maestros.cAlumno.existe(uSistema.coreConfig.Mandt, id_))
                return null;
            cuAlumno alumno = cuAlumno._Buscar(id_);
            if (alumno != null)
            {
                // The person is loaded with the same id and idPersona is then taken from it.
                alumno._persona = ERP.Clase.Maestros.cPersona.Buscar(id_);
                alumno.idPersona = alumno._persona.id;
                alumno._listaContactos = ERP.Clase.Maestros.cPersonaContactos.getPersonaContactos(alumno.idPersona, uSistema.coreConfig.Mandt);
                if (alumno.idCuentaBancaria > 0)
                    alumno._cuentaBancaria = ERP.Clase.Maestros.cCuentaBancaria.Buscar(uSistema.coreConfig.Mandt, alumno.idCuentaBancaria);
                // Each dependent is loaded through Buscar, so it brings its own contacts, account
                // and dependents, recursing down the chain.
                alumno._listaDependientes = cuAlumno.getDependientes(uSistema.coreConfig.Mandt, alumno.idPersona);
            }
            return alumno;
        }
        /// <summary>
        /// Deletes access records first and charge records only if that succeeded, returning the
        /// first failing result; the student row itself is not touched here.
        /// </summary>
        public static uRetorno BorrarAlumno(short mandt_, long idAlumno_)
        {
            uRetorno retorno = ERP.LANNOBEX.Clase.Maestros.cAlumnoAccesos.BorrarXidPersona(mandt_, idAlumno_);
            if (retorno.Correcto)
                retorno = ERP.LANNOBEX.Clase.Maestros.cAlumnoCobroCargo.BorrarXidPersona(mandt_, idAlumno_);
            return retorno;
        }
        private static List<cuAlumno> getDependientes(short mandt_, long idPersonaPadre_)
        {
            List<cuAlumno> retorno = new List<cuAlumno>();
            // The connection is opened before the try and closed in finally; each nested Buscar
            // runs while it is still open.
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(uConexion.cadena_conexion);
            conn.Open();
            string sql = "SELECT * FROM alumno WHERE (idPersonaPadre = @idPersonaPadre and mandt=@mandt)";
            System.Data.SqlClient.SqlCommand comando = new System.Data.SqlClient.SqlCommand(sql, conn);
            comando.Parameters.AddWithValue("@idPersonaPadre", idPersonaPadre_);
            comando.Parameters.AddWithValue("@mandt", mandt_);
            System.Data.SqlClient.SqlDataReader lectura;
            try
            {
                lectura = comando.ExecuteReader();
                while (lectura.Read())
                {
                    // The idPersona column is unboxed straight to long, so a null or non-bigint
                    // value throws.
                    cuAlumno dependiente = cuAlumno.Buscar((long)lectura["idPersona"]);
                    if (dependiente != null)
                        retorno.Add(dependiente);
                }
                lectura.Close();
            }
            finally
            {
                conn.Close();
            }
            return retorno;
        }

        /// <summary>
        /// Returns null when the person has no company link.
        /// </summary>
        public static ERP.Clase.Maestros.cEmpresa getEmpresaByIdPersona(long id_)
        {
            ERP.Clase.Maestros.cEmpresaPersona empersona = ERP.Clase.Maestros.cEmpresaPersona.BuscarXidPersona(id_);
            ERP.Clase.Maestros.cEmpresa empresa = null;
            if (empersona != null)
                empresa = ERP.Clase.Maestros.cEmpresa.Buscar(empersona.idEmpresa);
            return empresa;
        }
        public static uRetorno CrearModificarDA(ref cuAlumno alumno_)
        {
            uRetorno retorno = new uRetorno(true);
            // The person is saved first because its id becomes idPersona for every later row;
            // idPersona is assigned even when this save fails.
            retorno = ERP.Clase.Maestros.cPersona.CrearModificarID(ref alumno_._persona);
            long idPersona = alumno_.Persona.id;
            alumno_.idPersona = alumno_.Persona.id;
            if (retorno.Correcto)
            {
                //si registra cuenta bancaria, la creo y establezco el id de la cuenta
                if (retorno.Correcto && alumno_._cuentaBancaria != null && alumno_.registraCuentaBancaria)
                {
                    // The account is saved before the student row so its id can be stored in
                    // idCuentaBancaria.
                    retorno = ERP.Clase.Maestros.cCuentaBancaria.CrearModificarID(alumno_.CuentaBancaria);
                    alumno_.idCuentaBancaria = alumno_.CuentaBancaria.id;
                }
                if (retorno.Correcto)
                {
                    // A base-typed reference makes the base CrearModificarDA save the student row.
                    ERP.Clase.Maestros.cAlumno al = alumno_;
                    retorno = ERP.Clase.Maestros.cAlumno.CrearModificarDA(ref al);
                    if (retorno.Correcto)
                    {//actualizo contactos
                        // Existing links are read before the delete call so the loop can reuse
                        // matching ones and keep their ids.
                        ERP.Clase.Maestros.cPersonaContactos[] listaPersonaContactosExistentes = ERP.Clase.Maestros.cPersonaContactos.BuscarMuchosIdPersona(alumno_.Persona.id, uSistema.coreConfig.Mandt);
                        // Receives the current contact list by ref and runs before any contact is
                        // saved.
                        retorno = ERP.Clase.Maestros.cPersonaContactos.BorrarIdentityNotINxIdPersona(ref alumno_._listaContactos, alumno_.Persona.id, uSistema.coreConfig.Mandt);
                        if (retorno.Correcto)
                        {
                            int orden = 0;
                            if (alumno_._listaContactos != null)
                            {
                                foreach (ERP.Clase.Maestros.cContacto contacto in alumno_._listaContactos)
                                {
                                    orden++;
                                    retorno = ERP.Clase.Maestros.cContacto.CrearModificarID(contacto);
                                    if (!(retorno.Correcto))
                                        break;
                                    ERP.Clase.Maestros.cPersonaContactos personaContacto;
                                    // Example: the third contact gets orden 3; with no existing
                                    // link for this person and contact a new link with id 0 is
                                    // built, otherwise the existing link gets the new orden.
                                    // Single throws if two links match.
                                    if (listaPersonaContactosExistentes == null || listaPersonaContactosExistentes.Count(x => x.idPersona == idPersona && x.idContacto == contacto.id) == 0)
                                        personaContacto = new ERP.Clase.Maestros.cPersonaContactos(uSistema.coreConfig.Mandt, 0, orden, alumno_.Persona.id, contacto.id);
                                    else
                                    {
                                        personaContacto = listaPersonaContactosExistentes.Single(x => x.idPersona == idPersona && x.idContacto == contacto.id);
                                        personaContacto.orden = orden;
                                    }
                                    retorno = ERP.Clase.Maestros.cPersonaContactos.CrearModificarID(ref personaContacto);
                                    if (!(retorno.Correcto))
                                        break;
                                }
                            }
                            if (retorno.Correcto)
                            {
                                // Dependents are touched only when the list is set and this
                                // student is a payer.
                                if (alumno_._listaDependientes != null && alumno_.registraCuentaBancaria)
                                { //si tiene que actualizar dependientes, elimino primero la relación de dependencia que existía previamente con otros pagadores y luego los actualizo
                                    // Clears idPersonaPadre on every student pointing at this one,
                                    // so students left out of the list lose their payer; this
                                    // update is not undone if a later dependent fails.
                                    System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(uConexion.cadena_conexion);
                                    conn.Open();
                                    //el de idPersonaPadre=mismo id de la persona, es el pagador antes de actualizar
                                    System.Data.SqlClient.SqlCommand comando = new System.Data.SqlClient.SqlCommand("Update alumno set idPersonaPadre=null where idPersonaPadre=@idPersonaPadre and mandt=@mandt", conn);
                                    comando.Parameters.AddWithValue("@idPersonaPadre", alumno_.Persona.id);
                                    comando.Parameters.AddWithValue("@mandt", uSistema.coreConfig.Mandt);
                                    try
                                    {
                                        comando.ExecuteNonQuery();
                                    }
                                    finally
                                    {
                                        conn.Close();
                                    }

                                    // Each dependent is reloaded so its full stored row is saved
                                    // with only idPersonaPadre changed.
                                    foreach (cuAlumno dependiente in alumno_._listaDependientes)
                                    {
                                        cuAlumno alu = cuAlumno.Buscar(dependiente.idPersona);
                                        if (alu != null)
                                        {
                                            alu.idPersonaPadre = alumno_.idPersona;
                                            ERP.Clase.Maestros.cAlumno al2 = alu;
                                            retorno = ERP.Clase.Maestros.cAlumno.CrearModificarDA(ref al2);
                                        }
                                        else
                                        {
                                            // A dependent that cannot be found turns the result
                                            // into a failure and stops the loop; dependents saved
                                            // before it keep their new payer.
                                            retorno.Correcto = false;
                                            retorno.Mensaje = "El Alumno Dependiente: " + dependiente.Persona.nombreCompleto + " no se ha podido actualizar (por no poder localizarlo)";
                                        }
                                        if (!retorno.Correcto)
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Holds the result of the first failing step, or of the last step when all succeed.
            return retorno;
        }
    }
}
