/*
 * Holds one row of the SQL Server table Alumno as an object and moves it between the database,
 * ADO.NET DataRows and WPF controls. Reads fill a SqlDataAdapter using the connection string
 * xCore.uConexion.cadena_conexion and convert each row through row2cAlumno. Writes copy the object
 * into a DataRow with cAlumno2row and let the adapter run a parameterized UPDATE, INSERT or
 * DELETE. Single-row lookups, writes and list searches identify a row by the pair mandt and
 * idPersona. Each static data method builds its own connection; the write methods report their
 * outcome in an xCore.uRetorno instead of throwing, while the read methods let database exceptions
 * reach the caller. The remaining helpers fill ComboBox, ListBox and DataGrid controls and expose
 * the ten columns by position, by name or as an object array, all in the same column order.
 */
using System;
using System.Collections.Generic;

namespace ERP.Clase.Maestros
{
    /// <summary>
    /// Each instance mirrors the ten columns of one Alumno row. The pair mandt and idPersona is the
    /// key that Buscar, existe, the write methods and the list-index searches match on.
    /// </summary>
    public class cAlumno
    {
        #region Miembros
        /// <summary>
        /// First half of the row key. The parameterless constructor seeds it from
        /// xCore.uSistema.coreConfig.Mandt instead of leaving it at 0.
        /// </summary>
        private short _mandt;
        /// <summary>
        /// Second half of the key. devolverNuevoIdcAlumno can supply a value for it: the highest
        /// existing one within a mandt plus one.
        /// </summary>
        private long _idPersona;
        private DateTime _fechaAlta;
        private bool _activo;
        private DateTime _fechaInicioActividad;
        private decimal _tarifaMensual;
        private bool _registraCuentaBancaria;
        /// <summary>
        /// _idCuentaBancaria and _idPersonaPadre stay 0 when loaded from a row whose column is
        /// NULL, because row2cAlumno skips NULL columns and the ComboBox loader substitutes 0.
        /// </summary>
        private long _idCuentaBancaria;
        private long _idPersonaPadre;
        /// <summary>
        /// The only member that can be null. The int indexer turns null into an empty string, and
        /// the write methods send it as DBNull.Value.
        /// </summary>
        private string _observaciones;

        /// <summary>
        /// The properties are plain pass-throughs. The string indexer's setter writes the same
        /// fields directly, so both routes have the same effect and neither validates anything.
        /// </summary>
        public short mandt { get { return _mandt; } set { _mandt = value; } }

        public long idPersona { get { return _idPersona; } set { _idPersona = value; } }

        public DateTime fechaAlta { get { return _fechaAlta; } set { _fechaAlta = value; } }

        public bool activo { get { return _activo; } set { _activo = value; } }

        public DateTime fechaInicioActividad { get { return _fechaInicioActividad; } set { _fechaInicioActividad = value; } }

        public decimal tarifaMensual { get { return _tarifaMensual; } set { _tarifaMensual = value; } }

        public bool registraCuentaBancaria { get { return _registraCuentaBancaria; } set { _registraCuentaBancaria = value; } }

        public long idCuentaBancaria { get { return _idCuentaBancaria; } set { _idCuentaBancaria = value; } }

        public long idPersonaPadre { get { return _idPersonaPadre; } set { _idPersonaPadre = value; } }

        public string observaciones { get { return _observaciones; } set { _observaciones = value; } }



        /// <summary>
        /// Read-only positional view that returns each column as text, with positions 0 to 9 in
        /// declaration order. Dates and tarifaMensual are formatted with the current culture, so
        /// tarifaMensual 12.5 reads back as "12.5" or "12,5" depending on the machine. Any index
        /// outside 0 to 9 yields an empty string instead of throwing.
        /// </summary>
        public string this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return mandt.ToString();


                    case 1:
                        return idPersona.ToString();


                    case 2:
                        return fechaAlta.ToString();


                    case 3:
                        return activo.ToString();


                    case 4:
                        return fechaInicioActividad.ToString();


                    case 5:
                        return tarifaMensual.ToString();


                    case 6:
                        return registraCuentaBancaria.ToString();


                    case 7:
                        return idCuentaBancaria.ToString();


                    case 8:
                        return idPersonaPadre.ToString();


                    case 9:
                        // observaciones is the only reference-typed column, so it is null-checked.
                        // A null value reads back as an empty string, the same result as an
                        // unknown index.
                        return observaciones == null ? "" : observaciones.ToString();
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Name-based access using exact, case-sensitive column names. The getter returns boxed
        /// values. For an unknown name it returns the empty string rather than null.
        /// </summary>
        public object this[string index]
        {
            get
            {
                switch (index)
                {
                    case "mandt":
                        return mandt;

                    case "idPersona":
                        return idPersona;

                    case "fechaAlta":
                        return fechaAlta;

                    case "activo":
                        return activo;

                    case "fechaInicioActividad":
                        return fechaInicioActividad;

                    case "tarifaMensual":
                        return tarifaMensual;

                    case "registraCuentaBancaria":
                        return registraCuentaBancaria;

                    case "idCuentaBancaria":
                        return idCuentaBancaria;

                    case "idPersonaPadre":
                        return idPersonaPadre;

                    case "observaciones":
                        return observaciones;
                    default:
                        return "";
                }
            }
            // The setter unboxes with an exact cast, so the value must already have the property's
            // type. A boxed int 5 passed for "mandt" throws InvalidCastException because it is not
            // a short, and an int passed for "tarifaMensual" fails the same way because it is not
            // a decimal. An unknown name is ignored without any error.
            set
            {
                switch (index)
                {
                    case "mandt":
                        _mandt = (short)value;
                        break;
                    case "idPersona":
                        _idPersona = (long)value;
                        break;
                    case "fechaAlta":
                        _fechaAlta = (DateTime)value;
                        break;
                    case "activo":
                        _activo = (bool)value;
                        break;
                    case "fechaInicioActividad":
                        _fechaInicioActividad = (DateTime)value;
                        break;
                    case "tarifaMensual":
                        _tarifaMensual = (decimal)value;
                        break;
                    case "registraCuentaBancaria":
                        _registraCuentaBancaria = (bool)value;
                        break;
                    case "idCuentaBancaria":
                        _idCuentaBancaria = (long)value;
                        break;
                    case "idPersonaPadre":
                        _idPersonaPadre = (long)value;
                        break;
                    case "observaciones":
                        // Null is accepted here, because a cast to string lets null through.
                        _observaciones = (string)value;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
        #region Constructores
        /// <summary>
        /// mandt comes from the current configuration, and every other field keeps its CLR default:
        /// 0, false, DateTime.MinValue or null. row2cAlumno builds its objects with this
        /// constructor, so a NULL mandt column leaves the configured value in place.
        /// </summary>
        public cAlumno()
        {
            _mandt = xCore.uSistema.coreConfig.Mandt;
        }

        /// <summary>
        /// Key-only constructor. Its result is enough to pass to Borrar, which reads only mandt and
        /// idPersona from the object. Unlike the parameterless constructor, it does not consult the
        /// configuration.
        /// </summary>
        public cAlumno(
                short mandt_
                , long idPersona_
                )
        {
            _mandt = mandt_;
            _idPersona = idPersona_;
        }

        /// <summary>
        /// Full constructor whose parameter order matches the positional indexer and
        /// cAlumnoTOparamList. Both DataRow loaders build their items through it.
        /// </summary>
        public cAlumno(
                short mandt_
                , long idPersona_
                , DateTime fechaAlta_
                , bool activo_
                , DateTime fechaInicioActividad_
                , decimal tarifaMensual_
                , bool registraCuentaBancaria_
                , long idCuentaBancaria_
                , long idPersonaPadre_
                , string observaciones_
                )
        {
            _mandt = mandt_;
            _idPersona = idPersona_;
            _fechaAlta = fechaAlta_;
            _activo = activo_;
            _fechaInicioActividad = fechaInicioActividad_;
            _tarifaMensual = tarifaMensual_;
            _registraCuentaBancaria = registraCuentaBancaria_;
            _idCuentaBancaria = idCuentaBancaria_;
            _idPersonaPadre = idPersonaPadre_;
            _observaciones = observaciones_;
        }
        #endregion
        #region Metodos
        /// <summary>
        /// Converts one DataRow into a new object, column by column. Each column is read in its own
        /// try block, so one bad value is reported through xCore.uComun.mensaje_error with the
        /// column name, and the remaining columns are still loaded. A bad value can be text in
        /// tarifaMensual that Convert.ToDecimal rejects, or a missing column that makes the row
        /// indexer throw ArgumentException. NULL columns are skipped and keep the constructor
        /// defaults.
        /// </summary>
        private static cAlumno row2cAlumno(System.Data.DataRow r)
        {
            cAlumno e = new cAlumno();

            try
            {
                if (r["mandt"] != DBNull.Value) e.mandt = Convert.ToInt16(r["mandt"]);
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "mandt");
            }

            try
            {
                if (r["idPersona"] != DBNull.Value) e.idPersona = Convert.ToInt64(r["idPersona"]);
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "idPersona");
            }

            try
            {
                if (r["fechaAlta"] != DBNull.Value) e.fechaAlta = Convert.ToDateTime(r["fechaAlta"]);
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "fechaAlta");
            }

            try
            {
                // Convert.ToBoolean accepts a bit column's bool and numeric values, where any
                // nonzero number counts as true.
                if (r["activo"] != DBNull.Value) e.activo = Convert.ToBoolean(r["activo"]);
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "activo");
            }

            try
            {
                if (r["fechaInicioActividad"] != DBNull.Value) e.fechaInicioActividad = Convert.ToDateTime(r["fechaInicioActividad"]);
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "fechaInicioActividad");
            }

            try
            {
                if (r["tarifaMensual"] != DBNull.Value) e.tarifaMensual = Convert.ToDecimal(r["tarifaMensual"]);
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "tarifaMensual");
            }

            try
            {
                if (r["registraCuentaBancaria"] != DBNull.Value) e.registraCuentaBancaria = Convert.ToBoolean(r["registraCuentaBancaria"]);
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "registraCuentaBancaria");
            }

            try
            {
                if (r["idCuentaBancaria"] != DBNull.Value) e.idCuentaBancaria = Convert.ToInt64(r["idCuentaBancaria"]);
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "idCuentaBancaria");
            }

            try
            {
                if (r["idPersonaPadre"] != DBNull.Value) e.idPersonaPadre = Convert.ToInt64(r["idPersonaPadre"]);
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "idPersonaPadre");
            }

            try
            {
                // Only observaciones is trimmed, so leading and trailing whitespace stored in the
                // table is dropped on load. Saving the object afterwards stores the trimmed text.
                if (r["observaciones"] != DBNull.Value) e.observaciones = Convert.ToString(r["observaciones"]).Trim();
            }
            catch (Exception E)
            {
                xCore.uComun.mensaje_error(E.ToString(), ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "observaciones");
            }

            return e;
        }

        /// <summary>
        /// Copies every property into the given row, key columns included. The write methods call
        /// it to change the row's state: the loaded row becomes modified, or a new row is filled
        /// before Rows.Add marks it Added. That state decides whether the adapter runs its UPDATE
        /// or its INSERT. The values actually sent come from the command parameters.
        /// </summary>
        private static void cAlumno2row(cAlumno ocAlumno, System.Data.DataRow r)
        {

            r["mandt"] = ocAlumno.mandt;

            r["idPersona"] = ocAlumno.idPersona;

            r["fechaAlta"] = ocAlumno.fechaAlta;

            r["activo"] = ocAlumno.activo;

            r["fechaInicioActividad"] = ocAlumno.fechaInicioActividad;

            r["tarifaMensual"] = ocAlumno.tarifaMensual;

            r["registraCuentaBancaria"] = ocAlumno.registraCuentaBancaria;

            r["idCuentaBancaria"] = ocAlumno.idCuentaBancaria;

            r["idPersonaPadre"] = ocAlumno.idPersonaPadre;

            r["observaciones"] = ocAlumno.observaciones;

        }

        /// <summary>
        /// Returns the row with the given key, or null when none matches. If several rows matched,
        /// only the first one the query returns would be used. The adapter opens and closes its own
        /// connection from the connection string, and query exceptions are not caught here.
        /// </summary>
        public static cAlumno Buscar(short mandt_, long idPersona_)
        {
            cAlumno selector = null;

            string sel = "SELECT * FROM Alumno WHERE (mandt = " + mandt_.ToString() + " and idPersona = " + idPersona_.ToString() + ")";
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sel, xCore.uConexion.cadena_conexion);
            System.Data.DataTable dt = new System.Data.DataTable("Alumno");
            // A DataTable filled from SELECT * takes its column names from the result, and
            // row2cAlumno reads them by those names.
            da.Fill(dt);

            if (dt.Rows.Count > 0)
            {
                System.Data.DataRow item = dt.Rows[0];
                selector = row2cAlumno(item);
            }

            return selector;
        }

        /// <summary>
        /// Runs the same query as Buscar but converts every matching row. An empty result gives
        /// null rather than an empty array, so callers must check for null before iterating.
        /// </summary>
        public static cAlumno[] BuscarMuchos(short mandt_, long idPersona_)
        {
            cAlumno[] lista = null;
            int i = 0;
            string sel = "SELECT * FROM Alumno WHERE (mandt = " + mandt_.ToString() + " and idPersona = " + idPersona_.ToString() + ")";

            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sel, xCore.uConexion.cadena_conexion);
            System.Data.DataTable dt = new System.Data.DataTable("Alumno");
            da.Fill(dt);


            if (dt.Rows.Count > 0)
            {
                // The array is sized from the row count up front and filled through the running
                // index i, which ends equal to dt.Rows.Count.
                lista = new cAlumno[dt.Rows.Count];
                foreach (System.Data.DataRow item in dt.Rows)
                {
                    lista[i] = row2cAlumno(item);
                    i = i + 1;
                }
                return lista;
            }
            else
                return null;
        }

        /// <summary>
        /// List form of BuscarMuchos with the same filter. It also returns null, not an empty list,
        /// when nothing matches.
        /// </summary>
        public static List<cAlumno> BuscarMuchosList(short mandt_, long idPersona_)
        {
            List<cAlumno> lista = null;

            string sel = "SELECT * FROM Alumno WHERE (mandt = " + mandt_.ToString() + " and idPersona = " + idPersona_.ToString() + ")";
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sel, xCore.uConexion.cadena_conexion);
            System.Data.DataTable dt = new System.Data.DataTable("Alumno");
            da.Fill(dt);


            if (dt.Rows.Count > 0)
            {
                lista = new List<cAlumno>();
                foreach (System.Data.DataRow item in dt.Rows)
                {
                    lista.Add(row2cAlumno(item));
                }
                return lista;
            }
            else
                return null;
        }

        /// <summary>
        /// Runs the caller's complete SELECT text as given and maps each resulting row with
        /// row2cAlumno. Columns missing from the result are left at their defaults and reported
        /// once per row. For example, a query selecting only mandt and idPersona yields objects
        /// with the other eight fields at their defaults, plus eight error reports for every row.
        /// </summary>
        public static cAlumno[] BuscarMuchosSQL(string sel)
        {
            cAlumno[] lista = null;
            int i = 0;

            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sel, xCore.uConexion.cadena_conexion);
            System.Data.DataTable dt = new System.Data.DataTable("Alumno");
            da.Fill(dt);


            if (dt.Rows.Count > 0)
            {
                lista = new cAlumno[dt.Rows.Count];
                foreach (System.Data.DataRow item in dt.Rows)
                {
                    lista[i] = row2cAlumno(item);
                    i = i + 1;
                }
                return lista;
            }
            else
                return null;
        }

        /// <summary>
        /// Loads every row of the table with no filter, not even by mandt. Returns null when the
        /// table is empty.
        /// </summary>
        public static cAlumno[] BuscarTodos()
        {
            cAlumno[] lista = null;
            int i = 0;
            string sel = "SELECT * FROM Alumno";

            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sel, xCore.uConexion.cadena_conexion);
            System.Data.DataTable dt = new System.Data.DataTable("Alumno");
            da.Fill(dt);


            if (dt.Rows.Count > 0)
            {
                lista = new cAlumno[dt.Rows.Count];
                foreach (System.Data.DataRow item in dt.Rows)
                {
                    lista[i] = row2cAlumno(item);
                    i = i + 1;
                }
                return lista;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns true when at least one row has the given key. The connection is opened
        /// explicitly here and closed in the finally block, so it is closed even if the command
        /// throws; the exception still reaches the caller.
        /// </summary>
        public static bool existe(short mandt_, long idPersona_)
        {
            bool ok_ = false;
            string sel = "SELECT * FROM Alumno WHERE (mandt = " + mandt_.ToString() + " and idPersona = " + idPersona_.ToString() + ")";

            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(xCore.uConexion.cadena_conexion);
            conn.Open();
            try
            {
                System.Data.SqlClient.SqlCommand comm = new System.Data.SqlClient.SqlCommand(sel, conn);
                System.Data.SqlClient.SqlDataReader dr = comm.ExecuteReader();
                ok_ = dr.HasRows;
            }
            finally
            {
                conn.Close();
            }
            return ok_;
        }

        /// <summary>
        /// Updates the row with the object's key, or hands over to CrearDA when that row is
        /// missing. The UPDATE parameters are filled with AddWithValue from the object at this
        /// point, so later changes to cAlumno_ are not sent. A failed read returns a message
        /// starting with "ERROR: ", and a failed update one starting with "ERROR cAlumno level: ".
        /// </summary>
        public static xCore.uRetorno CrearModificarDA(ref cAlumno cAlumno_)
        {
            string sql;
            string select;
            xCore.uRetorno Rt = new xCore.uRetorno();
            System.Data.SqlClient.SqlConnection conn;
            System.Data.SqlClient.SqlDataAdapter da;
            System.Data.DataTable tabla = new System.Data.DataTable("TablecAlumno");

            conn = new System.Data.SqlClient.SqlConnection(xCore.uConexion.cadena_conexion);

            select = "SELECT top 1 * FROM Alumno WHERE (mandt = " + cAlumno_.mandt.ToString() + " and idPersona = " + cAlumno_.idPersona.ToString() + ")";

            da = new System.Data.SqlClient.SqlDataAdapter(select, conn);
            // AddWithKey also loads the table's primary-key information into the DataTable schema
            // along with the columns.
            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            // The SET list includes the key columns. @mandt and @idPersona carry the same values
            // as the WHERE clause, so the key is rewritten unchanged and a row's key never changes
            // through this method.
            sql = "UPDATE Alumno SET  mandt = @mandt, idPersona = @idPersona, fechaAlta = @fechaAlta, activo = @activo, fechaInicioActividad = @fechaInicioActividad, tarifaMensual = @tarifaMensual, registraCuentaBancaria = @registraCuentaBancaria, idCuentaBancaria = @idCuentaBancaria, idPersonaPadre = @idPersonaPadre, observaciones = @observaciones WHERE (mandt = @mandt and idPersona = @idPersona)";

            da.UpdateCommand = new System.Data.SqlClient.SqlCommand(sql, conn);
            da.UpdateCommand.Parameters.AddWithValue("@mandt", cAlumno_.mandt);
            da.UpdateCommand.Parameters.AddWithValue("@idPersona", cAlumno_.idPersona);
            da.UpdateCommand.Parameters.AddWithValue("@fechaAlta", cAlumno_.fechaAlta);
            da.UpdateCommand.Parameters.AddWithValue("@activo", cAlumno_.activo);
            da.UpdateCommand.Parameters.AddWithValue("@fechaInicioActividad", cAlumno_.fechaInicioActividad);
            da.UpdateCommand.Parameters.AddWithValue("@tarifaMensual", cAlumno_.tarifaMensual);
            da.UpdateCommand.Parameters.AddWithValue("@registraCuentaBancaria", cAlumno_.registraCuentaBancaria);
            da.UpdateCommand.Parameters.AddWithValue("@idCuentaBancaria", cAlumno_.idCuentaBancaria);
            da.UpdateCommand.Parameters.AddWithValue("@idPersonaPadre", cAlumno_.idPersonaPadre);
            // The value-type fields can never be null, but observaciones can. A parameter whose
            // value is a C# null counts as not supplied, so DBNull.Value is passed to store SQL
            // NULL instead.
            if (cAlumno_.observaciones == null)
                da.UpdateCommand.Parameters.AddWithValue("@observaciones", DBNull.Value);
            else
                da.UpdateCommand.Parameters.AddWithValue("@observaciones", cAlumno_.observaciones);
            try
            {
                // Fill opens the connection itself when it is closed and closes it again
                // afterwards, so this read needs no explicit Open.
                da.Fill(tabla);
            }
            catch (System.Exception E)
            {
                Rt.Correcto = false;
                Rt.Mensaje = "ERROR: " + E.Message;
                return Rt;
            }

            // Zero rows means the key is new. CrearDA builds its own connection, adapter and
            // INSERT, and its result is returned as is.
            if (tabla.Rows.Count == 0)
            {
                //ERROR El registro que se desea modificar no existe, lo tenenmos que crear
                return CrearDA(ref cAlumno_);
            }
            else
            {
                // Copying the object into the loaded row marks that row as changed, which makes
                // the following Update run the UPDATE command for it.
                cAlumno2row(cAlumno_, tabla.Rows[0]);

                //Actualizamos la fila de la base de datos
                try
                {
                    // Update executes the UPDATE for the changed row, and AcceptChanges then
                    // resets the local row state of this short-lived table. The finally closes the
                    // connection after either return.
                    da.Update(tabla);
                    tabla.AcceptChanges();
                    Rt.Correcto = true;
                    Rt.Mensaje = "Actualizado correctamente cAlumno";
                    return Rt;
                }
                catch (System.Exception E)
                {
                    Rt.Correcto = false;
                    Rt.Mensaje = "ERROR cAlumno level: " + E.Message;
                    return Rt;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Same steps as CrearModificarDA, except that a missing row is an error. Nothing is
        /// inserted, and the result has Correcto false with the message "ERROR: El Registro No
        /// Existe ".
        /// </summary>
        public static xCore.uRetorno ModificarDA(ref cAlumno cAlumno_)
        {
            string sql;
            string select;
            xCore.uRetorno Rt = new xCore.uRetorno();
            System.Data.SqlClient.SqlConnection conn;
            System.Data.SqlClient.SqlDataAdapter da;
            System.Data.DataTable tabla = new System.Data.DataTable("TablecAlumno");

            conn = new System.Data.SqlClient.SqlConnection(xCore.uConexion.cadena_conexion);

            select = "SELECT top 1 * FROM Alumno WHERE (mandt = " + cAlumno_.mandt.ToString() + " and idPersona = " + cAlumno_.idPersona.ToString() + ")";

            da = new System.Data.SqlClient.SqlDataAdapter(select, conn);
            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            sql = "UPDATE Alumno SET  mandt = @mandt, idPersona = @idPersona, fechaAlta = @fechaAlta, activo = @activo, fechaInicioActividad = @fechaInicioActividad, tarifaMensual = @tarifaMensual, registraCuentaBancaria = @registraCuentaBancaria, idCuentaBancaria = @idCuentaBancaria, idPersonaPadre = @idPersonaPadre, observaciones = @observaciones WHERE (mandt = @mandt and idPersona = @idPersona)";

            da.UpdateCommand = new System.Data.SqlClient.SqlCommand(sql, conn);
            da.UpdateCommand.Parameters.AddWithValue("@mandt", cAlumno_.mandt);
            da.UpdateCommand.Parameters.AddWithValue("@idPersona", cAlumno_.idPersona);
            da.UpdateCommand.Parameters.AddWithValue("@fechaAlta", cAlumno_.fechaAlta);
            da.UpdateCommand.Parameters.AddWithValue("@activo", cAlumno_.activo);
            da.UpdateCommand.Parameters.AddWithValue("@fechaInicioActividad", cAlumno_.fechaInicioActividad);
            da.UpdateCommand.Parameters.AddWithValue("@tarifaMensual", cAlumno_.tarifaMensual);
            da.UpdateCommand.Parameters.AddWithValue("@registraCuentaBancaria", cAlumno_.registraCuentaBancaria);
            da.UpdateCommand.Parameters.AddWithValue("@idCuentaBancaria", cAlumno_.idCuentaBancaria);
            da.UpdateCommand.Parameters.AddWithValue("@idPersonaPadre", cAlumno_.idPersonaPadre);
            if (cAlumno_.observaciones == null)
                da.UpdateCommand.Parameters.AddWithValue("@observaciones", DBNull.Value);
            else
                da.UpdateCommand.Parameters.AddWithValue("@observaciones", cAlumno_.observaciones);
            try
            {
                da.Fill(tabla);
            }
            catch (System.Exception E)
            {
                Rt.Correcto = false;
                Rt.Mensaje = "ERROR: " + E.Message;
                return Rt;
            }

            // The missing-row check comes before any write, so no UPDATE is sent for an absent
            // key.
            if (tabla.Rows.Count == 0)
            {
                //El registro que se desea modificar no existe
                Rt.Correcto = false;
                Rt.Mensaje = "ERROR: El Registro No Existe ";
                return Rt;
            }
            else
            {
                cAlumno2row(cAlumno_, tabla.Rows[0]);

                //Actualizamos la fila de la base de datos
                try
                {
                    da.Update(tabla);
                    tabla.AcceptChanges();
                    Rt.Correcto = true;
                    Rt.Mensaje = "Actualizado correctamente cAlumno";
                    return Rt;
                }
                catch (System.Exception E)
                {
                    Rt.Correcto = false;
                    Rt.Mensaje = "ERROR cAlumno level: " + E.Message;
                    return Rt;
                }
                finally
                {
                    conn.Close();
                }
            }

        }

        /// <summary>
        /// Inserts the object as a new row. The top 0 SELECT returns no data but gives Fill the
        /// table's columns and key, so NewRow produces a row with the right schema. No existence
        /// check is made here: a duplicate key goes to the database as a plain INSERT, and any
        /// error it raises comes back in the result message.
        /// </summary>
        public static xCore.uRetorno CrearDA(ref cAlumno cAlumno_)
        {
            string sql;
            string select;
            xCore.uRetorno Rt = new xCore.uRetorno();
            System.Data.SqlClient.SqlConnection conn;
            System.Data.SqlClient.SqlDataAdapter da;
            System.Data.DataRow fila;
            System.Data.DataTable tabla = new System.Data.DataTable("TableAlumno");

            conn = new System.Data.SqlClient.SqlConnection(xCore.uConexion.cadena_conexion);

            select = "SELECT top 0 * FROM Alumno WHERE (mandt = " + cAlumno_.mandt.ToString() + " and idPersona = " + cAlumno_.idPersona.ToString() + ")";

            da = new System.Data.SqlClient.SqlDataAdapter(select, conn);
            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            sql = "INSERT INTO Alumno(mandt, idPersona, fechaAlta, activo, fechaInicioActividad, tarifaMensual, registraCuentaBancaria, idCuentaBancaria, idPersonaPadre, observaciones) VALUES (@mandt, @idPersona, @fechaAlta, @activo, @fechaInicioActividad, @tarifaMensual, @registraCuentaBancaria, @idCuentaBancaria, @idPersonaPadre, @observaciones);";


            da.InsertCommand = new System.Data.SqlClient.SqlCommand(sql, conn);
            da.InsertCommand.Parameters.AddWithValue("@mandt", cAlumno_.mandt);
            da.InsertCommand.Parameters.AddWithValue("@idPersona", cAlumno_.idPersona);
            da.InsertCommand.Parameters.AddWithValue("@fechaAlta", cAlumno_.fechaAlta);
            da.InsertCommand.Parameters.AddWithValue("@activo", cAlumno_.activo);
            da.InsertCommand.Parameters.AddWithValue("@fechaInicioActividad", cAlumno_.fechaInicioActividad);
            da.InsertCommand.Parameters.AddWithValue("@tarifaMensual", cAlumno_.tarifaMensual);
            da.InsertCommand.Parameters.AddWithValue("@registraCuentaBancaria", cAlumno_.registraCuentaBancaria);
            da.InsertCommand.Parameters.AddWithValue("@idCuentaBancaria", cAlumno_.idCuentaBancaria);
            da.InsertCommand.Parameters.AddWithValue("@idPersonaPadre", cAlumno_.idPersonaPadre);
            if (cAlumno_.observaciones == null)
                da.InsertCommand.Parameters.AddWithValue("@observaciones", DBNull.Value);
            else
                da.InsertCommand.Parameters.AddWithValue("@observaciones", cAlumno_.observaciones);
            try
            {
                da.Fill(tabla);
            }
            catch (System.Exception E)
            {
                Rt.Correcto = false;
                Rt.Mensaje = "ERROR: " + E.Message;
                return Rt;
            }

            // cAlumno2row fills the new row, and Rows.Add marks it Added, which makes Update
            // choose the InsertCommand. The inserted values are the parameters set above, which
            // hold the same values as the row.
            fila = tabla.NewRow();
            cAlumno2row(cAlumno_, fila);
            //El registro que se desea insertar no existe

            tabla.Rows.Add(fila);

            try
            {
                da.Update(tabla);
                tabla.AcceptChanges();
                Rt.Correcto = true;
                Rt.Mensaje = "Creado correctamente cAlumno";
                return Rt;
            }
            catch (System.Exception E)
            {
                Rt.Correcto = false;
                Rt.Mensaje = "ERROR cAlumno level: " + E.Message;
                return Rt;
            }
            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// Deletes the row with the object's key, using only mandt and idPersona from cAlumno_. The
        /// row is first read back, marked deleted locally and then removed through the adapter. A
        /// missing row is therefore reported as "ERROR El Registro no Existe " instead of silently
        /// affecting nothing.
        /// </summary>
        public static xCore.uRetorno Borrar(ref cAlumno cAlumno_)
        {
            string sql;
            string select;
            xCore.uRetorno Rt = new xCore.uRetorno();
            System.Data.SqlClient.SqlConnection conn;
            System.Data.SqlClient.SqlDataAdapter da;
            System.Data.DataTable tabla = new System.Data.DataTable("TablecAlumno");

            conn = new System.Data.SqlClient.SqlConnection(xCore.uConexion.cadena_conexion);

            select = "SELECT top 1 * FROM Alumno WHERE (mandt = " + cAlumno_.mandt.ToString() + " and idPersona = " + cAlumno_.idPersona.ToString() + ")";

            da = new System.Data.SqlClient.SqlDataAdapter(select, conn);
            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            sql = "DELETE From Alumno WHERE (mandt = @mandt and idPersona = @idPersona)";

            da.DeleteCommand = new System.Data.SqlClient.SqlCommand(sql, conn);
            // Unlike the other write methods, these parameters are bound to the source columns
            // mandt and idPersona, so their values come from the row that Fill loaded. Their
            // declared types, smallint and bigint, match short and long.
            da.DeleteCommand.Parameters.Add("@mandt", System.Data.SqlDbType.SmallInt, 2, "mandt");
            da.DeleteCommand.Parameters.Add("@idPersona", System.Data.SqlDbType.BigInt, 8, "idPersona");

            //tengo que recuperar la fila que se desea borrar
            try
            {
                // Reading the row and marking it deleted share one try, so a failure in either
                // returns a message starting with "ERROR: ".
                da.Fill(tabla);

                if (tabla.Rows.Count == 0)
                {
                    //El registro que se desea Borrar no existe en la base de datos
                    Rt.Correcto = false;
                    Rt.Mensaje = "ERROR El Registro no Existe ";
                    return Rt;
                }
                else
                {
                    //Borramos Fila
                    tabla.Rows[0].Delete();
                }
            }
            catch (System.Exception E)
            {
                Rt.Correcto = false;
                Rt.Mensaje = "ERROR: " + E.Message;
                return Rt;
            }

            //se actualiza la base de datos
            try
            {
                // Update runs the DELETE for the row marked deleted. The finally closes the
                // connection whether or not the delete succeeded.
                da.Update(tabla);
                tabla.AcceptChanges();
                Rt.Correcto = true;
                Rt.Mensaje = "Registro cAlumno eliminado correctamente";
                return Rt;
            }
            catch (System.Exception E)
            {
                Rt.Correcto = false;
                Rt.Mensaje = "ERROR cAlumno level: " + E.Message;
                return Rt;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the highest idPersona of the mandt plus one, or 1 when the mandt has no rows. For
        /// example, if the highest idPersona in mandt 3 is 41, the result is 42.
        /// </summary>
        public static long devolverNuevoIdcAlumno(short mandt_, long idPersona_)
        {
            long idNuevo_ = 1;

            // The using block disposes the connection even if the command or the reader throws.
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(xCore.uConexion.cadena_conexion))
            {
                // Sorting idPersona in descending order and taking the first row yields the
                // maximum without an aggregate. Rows of other mandt values are excluded by the
                // filter.
                string sel = "SELECT top 1 idPersona FROM Alumno WHERE (mandt = " + mandt_.ToString() + ") order by idPersona desc ";

                conn.Open();
                System.Data.SqlClient.SqlCommand comm = new System.Data.SqlClient.SqlCommand(sel, conn);
                System.Data.SqlClient.SqlDataReader dr = comm.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    idNuevo_ = Convert.ToInt64(dr["idPersona"]) + 1;
                }
                else idNuevo_ = 1;
                conn.Close();
            }
            return idNuevo_;
        }

        /// <summary>
        /// Text shown wherever a control displays the object through ToString, such as a ComboBox
        /// without a display path. For example, key 3 and 41 gives "3 - 41".
        /// </summary>
        public override string ToString()
        {
            return _mandt.ToString()
+ " - " + _idPersona.ToString()
;
        }
        #endregion
        #region OtrosCargarCombosLists
        /// <summary>
        /// Appends one new cAlumno per DataRow to the ComboBox without clearing existing items.
        /// NULL columns become defaults: 0 for numbers, false for flags, xCore.uSistema.FechaCERO
        /// for dates and null for observaciones. A conversion error stops the loop and leaves the
        /// items already added in place. The error is reported with the method name, and the method
        /// returns false.
        /// </summary>
        public static bool cargar_Combo_from_DataROW(ref System.Windows.Controls.ComboBox combo, System.Data.DataRow[] datarows)
        {
            try
            {
                foreach (System.Data.DataRow item in datarows)
                {
                    combo.Items.Add(new cAlumno(
                            item["mandt"] is DBNull ? (short)0 : Convert.ToInt16(item["mandt"])
                            , item["idPersona"] is DBNull ? (long)0 : Convert.ToInt64(item["idPersona"])
                            , item["fechaAlta"] is DBNull ? xCore.uSistema.FechaCERO : Convert.ToDateTime(item["fechaAlta"])
                            , item["activo"] is DBNull ? false : Convert.ToBoolean(item["activo"])
                            , item["fechaInicioActividad"] is DBNull ? xCore.uSistema.FechaCERO : Convert.ToDateTime(item["fechaInicioActividad"])
                            , item["tarifaMensual"] is DBNull ? (decimal)0 : Convert.ToDecimal(item["tarifaMensual"])
                            , item["registraCuentaBancaria"] is DBNull ? false : Convert.ToBoolean(item["registraCuentaBancaria"])
                            , item["idCuentaBancaria"] is DBNull ? (long)0 : Convert.ToInt64(item["idCuentaBancaria"])
                            , item["idPersonaPadre"] is DBNull ? (long)0 : Convert.ToInt64(item["idPersonaPadre"])
                            , item["observaciones"] is DBNull ? null : Convert.ToString(item["observaciones"])
))
;
                }
            }
            catch (System.Exception E)
            {
                xCore.uComun.mensaje_error(E, ERP.cComun.enumClase.Variante, xCore.xComun.enum_errores.ErrorEliminarAtributoRow, "cargar_Combo_from_DataROW");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends the array's own objects, not copies, after any existing items. A null array adds
        /// nothing.
        /// </summary>
        public static void cargar_Combo_from_ARRAY(ref System.Windows.Controls.ComboBox combo, ERP.Clase.Maestros.cAlumno[] array_)
        {
            if (array_ != null)
            {
                foreach (ERP.Clase.Maestros.cAlumno item in array_)
                {
                    combo.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// ListBox variant with the same name as the ComboBox loader but with no NULL handling. A
        /// NULL in any numeric, date or flag column makes its Convert call throw; the loop stops
        /// and the method returns false without an error report, keeping the items added before. A
        /// NULL observaciones alone becomes an empty string, because Convert.ToString turns DBNull
        /// into "".
        /// </summary>
        public static bool cargar_Combo_from_DataROW(ref System.Windows.Controls.ListBox lista, System.Data.DataRow[] datarows)
        {
            try
            {
                foreach (System.Data.DataRow item in datarows)
                {
                    lista.Items.Add(new cAlumno(
                                Convert.ToInt16(item["mandt"])
                                , Convert.ToInt64(item["idPersona"])
                                , Convert.ToDateTime(item["fechaAlta"])
                                , Convert.ToBoolean(item["activo"])
                                , Convert.ToDateTime(item["fechaInicioActividad"])
                                , Convert.ToDecimal(item["tarifaMensual"])
                                , Convert.ToBoolean(item["registraCuentaBancaria"])
                                , Convert.ToInt64(item["idCuentaBancaria"])
                                , Convert.ToInt64(item["idPersonaPadre"])
                                , Convert.ToString(item["observaciones"])
))
;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike cargar_Combo_from_ARRAY there is no null check, so array_ must not be null or the
        /// foreach throws NullReferenceException.
        /// </summary>
        public static void cargar_Lista_from_ARRAY(ref System.Windows.Controls.ListBox lista, cAlumno[] array_)
        {
            foreach (cAlumno item in array_)
            {
                lista.Items.Add(item);
            }
        }

        /// <summary>
        /// Returns the position of the first item whose key matches, or -1 when none does. For
        /// items keyed (3, 40), (3, 41), (3, 42), searching for 3 and 41 returns 1. Every item must
        /// be a cAlumno, because each is cast without a type check and any other object throws
        /// InvalidCastException.
        /// </summary>
        public static int DevolverComboLISTindex(ref System.Windows.Controls.ComboBox combo
                                                , short mandt_
                                                , long idPersona_
                                                )
        {
            cAlumno iObjeto;
            int index_ = 0;
            foreach (object objeto in combo.Items)
            {
                iObjeto = (cAlumno)objeto;
                if (
                        iObjeto.mandt == mandt_ && iObjeto.idPersona == idPersona_
                )
                {
                    return index_;
                }
                else
                {
                    index_++;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same linear search over a ListBox's items, with the same -1 result and the same rule
        /// that every item must be a cAlumno.
        /// </summary>
        public static int DevolverListLISTindex(ref System.Windows.Controls.ListBox lista
                                                , short mandt_
                                                , long idPersona_
                                                )
        {
            cAlumno iObjeto;
            int index_ = 0;
            foreach (object objeto in lista.Items)
            {
                iObjeto = (cAlumno)objeto;
                if (
                        iObjeto.mandt == mandt_ && iObjeto.idPersona == idPersona_
                )
                {
                    return index_;
                }
                else
                {
                    index_++;
                }
            }
            return -1;
        }

        #endregion

        #region UtilidadesGrid
        /// <summary>
        /// Appends one column per property, bound by property name, so renaming a property means
        /// changing the matching Binding path or the column shows nothing. Text widths are
        /// multiples of factor, and the two check-box columns are fixed at 25. With factor 10,
        /// mandt is 10 wide, idPersona 80, each date 30, tarifaMensual 90 and observaciones 160.
        /// Existing columns are not removed, so calling this twice duplicates them.
        /// </summary>
        public static void gridAdjust(ref System.Windows.Controls.DataGrid grid, int factor)
        {
            System.Windows.Controls.DataGridTextColumn ogridTextColumn;
            System.Windows.Controls.DataGridCheckBoxColumn ogridCheckBoxColumn;


            ogridTextColumn = new System.Windows.Controls.DataGridTextColumn();
            ogridTextColumn.Header = "mandt";
            ogridTextColumn.Width = factor;
            // Only the two key columns are set read-only, so grid edits cannot change which row an
            // object maps to. The other columns stay editable through their bindings unless the
            // grid itself is read-only.
            ogridTextColumn.IsReadOnly = true;
            ogridTextColumn.Binding = new System.Windows.Data.Binding("mandt");
            grid.Columns.Add(ogridTextColumn);


            ogridTextColumn = new System.Windows.Controls.DataGridTextColumn();
            ogridTextColumn.Header = "idPersona";
            ogridTextColumn.Width = factor * 8;
            ogridTextColumn.IsReadOnly = true;
            ogridTextColumn.Binding = new System.Windows.Data.Binding("idPersona");
            grid.Columns.Add(ogridTextColumn);


            ogridTextColumn = new System.Windows.Controls.DataGridTextColumn();
            ogridTextColumn.Header = "fechaAlta";
            ogridTextColumn.Width = factor * 3;
            ogridTextColumn.Binding = new System.Windows.Data.Binding("fechaAlta");
            grid.Columns.Add(ogridTextColumn);


            ogridCheckBoxColumn = new System.Windows.Controls.DataGridCheckBoxColumn();
            ogridCheckBoxColumn.Header = "activo";
            ogridCheckBoxColumn.Width = 25;
            ogridCheckBoxColumn.Binding = new System.Windows.Data.Binding("activo");
            grid.Columns.Add(ogridCheckBoxColumn);


            ogridTextColumn = new System.Windows.Controls.DataGridTextColumn();
            ogridTextColumn.Header = "fechaInicioActividad";
            ogridTextColumn.Width = factor * 3;
            ogridTextColumn.Binding = new System.Windows.Data.Binding("fechaInicioActividad");
            grid.Columns.Add(ogridTextColumn);


            ogridTextColumn = new System.Windows.Controls.DataGridTextColumn();
            ogridTextColumn.Header = "tarifaMensual";
            ogridTextColumn.Width = factor * 9;
            ogridTextColumn.Binding = new System.Windows.Data.Binding("tarifaMensual");
            grid.Columns.Add(ogridTextColumn);


            ogridCheckBoxColumn = new System.Windows.Controls.DataGridCheckBoxColumn();
            ogridCheckBoxColumn.Header = "registraCuentaBancaria";
            ogridCheckBoxColumn.Width = 25;
            ogridCheckBoxColumn.Binding = new System.Windows.Data.Binding("registraCuentaBancaria");
            grid.Columns.Add(ogridCheckBoxColumn);


            ogridTextColumn = new System.Windows.Controls.DataGridTextColumn();
            ogridTextColumn.Header = "idCuentaBancaria";
            ogridTextColumn.Width = factor * 8;
            ogridTextColumn.Binding = new System.Windows.Data.Binding("idCuentaBancaria");
            grid.Columns.Add(ogridTextColumn);


            ogridTextColumn = new System.Windows.Controls.DataGridTextColumn();
            ogridTextColumn.Header = "idPersonaPadre";
            ogridTextColumn.Width = factor * 8;
            ogridTextColumn.Binding = new System.Windows.Data.Binding("idPersonaPadre");
            grid.Columns.Add(ogridTextColumn);


            ogridTextColumn = new System.Windows.Controls.DataGridTextColumn();
            ogridTextColumn.Header = "observaciones";
            ogridTextColumn.Width = factor * 16;
            ogridTextColumn.Binding = new System.Windows.Data.Binding("observaciones");
            grid.Columns.Add(ogridTextColumn);

        }


        /// <summary>
        /// row.Item must be a cAlumno, which is the case when the grid is bound to cAlumno objects.
        /// </summary>
        public static cAlumno gridRowTOcAlumno(System.Windows.Controls.DataGridRow row)
        {
            // Any other item type makes this cast throw InvalidCastException.
            return (cAlumno)row.Item;
        }
        #endregion

        #region PARAMS
        /// <summary>
        /// Boxes the ten values in the same order as the positional indexer and the full
        /// constructor. The array is new on each call, and index 9 holds null when observaciones is
        /// null.
        /// </summary>
        public static object[] cAlumnoTOparamList(ref cAlumno icAlumno)
        {
            object[] icAlumno_ = new object[10];

            icAlumno_[0] = icAlumno.mandt;
            icAlumno_[1] = icAlumno.idPersona;
            icAlumno_[2] = icAlumno.fechaAlta;
            icAlumno_[3] = icAlumno.activo;
            icAlumno_[4] = icAlumno.fechaInicioActividad;
            icAlumno_[5] = icAlumno.tarifaMensual;
            icAlumno_[6] = icAlumno.registraCuentaBancaria;
            icAlumno_[7] = icAlumno.idCuentaBancaria;
            icAlumno_[8] = icAlumno.idPersonaPadre;
            icAlumno_[9] = icAlumno.observaciones;

            return icAlumno_;
        }
        #endregion

        /// <summary>
        /// Checks only public instance properties, by exact case-sensitive name. The indexers are
        /// found under the name "Item".
        /// </summary>
        public bool existePropiedad(string nombrePropiedad_)
        {
            // Name matching is exact: "idPersona" returns true, while "IdPersona" and "_idPersona"
            // return false, the latter because fields are not properties.
            if (Array.Exists(this.GetType().GetProperties(), p => p.Name == nombrePropiedad_))
                return true;
            else
                return false;
        }
    }
}
