using System;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Windows.Controls;

using xCore;

namespace ERP.LANNOBEX.Clase.Maestros
{
    public class cAlumnoAccesos
    {
		#region Campos	
		private Int16 _mandt;
		private Int64 _id;
		private DateTime _fechaHora;
		private Int64 _idPersona;
		private String _idTipo;
		#endregion
		
		#region Propiedades	
		public Int16 mandt
		{
			get { return _mandt; }
			set { _mandt = value; }
		}
		public Int64 id
		{
			get { return _id; }
			set { _id = value; }
		}
		public DateTime fechaHora
		{
			get { return _fechaHora; }
			set { _fechaHora = value; }
		}
		public Int64 idPersona
		{
			get { return _idPersona; }
			set { _idPersona = value; }
		}
		public String idTipo
		{
			get { return _idTipo; }
			set { _idTipo = value; }
		}

        /// <summary>
        /// Propiedad indexada de la clase cAlumnoAccesos
        /// </summary>
        public string this[int index]
        {
            get
            {
                // Numeric indexes 0 to 4 follow the order of the fields; any other index returns
                // an empty string, as does index 4 when idTipo is null.
                if (index == 0) { return mandt.ToString(); }
                else if (index == 1) { return id.ToString(); }
                else if (index == 2) { return fechaHora.ToString(); }
                else if (index == 3) { return idPersona.ToString(); }
                else if (index == 4) { return idTipo == null ? "" : idTipo; }
                else return "";
            }
        } // Indexada por numero

        /// <summary>
        /// Propiedad indexada de la clase cAlumnoAccesos
        /// </summary>
        public object this[string index]
        {
            get
            {
                if (index == "mandt") { return mandt; }
                else if (index == "id") { return id; }
                else if (index == "fechaHora") { return fechaHora; }
                else if (index == "idPersona") { return idPersona; }
                else if (index == "idTipo") { return idTipo; }
                else return "";
            }
            set
            {
                #region rellenar
                // The casts unbox to the exact types, so a boxed int given for mandt or id throws;
                // unknown names are ignored.
                if (index == "mandt") { _mandt = (Int16)value; }
                else if (index == "id") { _id = (Int64)value; }
                else if (index == "fechaHora") { _fechaHora = (DateTime)value; }
                else if (index == "idPersona") { _idPersona = (Int64)value; }
                else if (index == "idTipo") { _idTipo = (String)value; }
                #endregion
            }
        } // Indexada por nombre
		#endregion

        /// <summary>
        /// Constructor normal cAlumnoAccesos de la clase cAlumnoAccesos
        /// </summary>
        public cAlumnoAccesos()
        {
            // New instances take the client (mandt) from the current system configuration.
            _mandt = uSistema.coreConfig.Mandt;

            
        }

        /// <summary>
        /// Constructor Avanzado cAlumnoAccesos de la clase cAlumnoAccesos
        /// </summary>
        public cAlumnoAccesos(Int16 mandt_, Int64 id_)
        {
            _mandt = mandt_;
            _id = id_;
        }
        /// <summary>
        /// Constructor completo de la clase cAlumnoAccesos
        /// </summary>
        public cAlumnoAccesos(Int16 mandt_, Int64 id_, DateTime fechaHora_, Int64 idPersona_, String idTipo_)
        {
            _mandt = mandt_;
            _id = id_;
            _fechaHora = fechaHora_;
            _idPersona = idPersona_;
            _idTipo = idTipo_;
        }
		
		#region DataRow a cAlumnoAccesos
		/// <summary>
		/// Each column is converted on its own; a failure is reported and that property keeps its
		/// default, so one bad column does not stop the others from loading.
		/// </summary>
		private static cAlumnoAccesos row2cAlumnoAccesos(DataRow r)
		{
            cAlumnoAccesos o = new cAlumnoAccesos();
			try {
				if (!(r["mandt"] == System.DBNull.Value)) o.mandt = Convert.ToInt16(r["mandt"]);
			}	catch (Exception ex) {
                uComun.mensaje_error(ex.ToString(), cComun.enumClase.cAlumnoAccesos, xComun.enum_errores.ERROR_PROPERTIES, "mandt");
			}
			try {
				if (!(r["id"] == System.DBNull.Value)) o.id = Convert.ToInt64(r["id"]);
			}	catch (Exception ex) {
                uComun.mensaje_error(ex.ToString(), cComun.enumClase.cAlumnoAccesos, xComun.enum_errores.ERROR_PROPERTIES, "id");
			}
			try {
				if (!(r["fechaHora"] == System.DBNull.Value)) o.fechaHora = Convert.ToDateTime(r["fechaHora"]);
			}	catch (Exception ex) {
                uComun.mensaje_error(ex.ToString(), cComun.enumClase.cAlumnoAccesos, xComun.enum_errores.ERROR_PROPERTIES, "fechaHora");
			}
			try {
				if (!(r["idPersona"] == System.DBNull.Value)) o.idPersona = Convert.ToInt64(r["idPersona"]);
			}	catch (Exception ex) {
                uComun.mensaje_error(ex.ToString(), cComun.enumClase.cAlumnoAccesos, xComun.enum_errores.ERROR_PROPERTIES, "idPersona");
			}
			try {
				// idTipo is trimmed, which drops padding that a fixed-width column may hold.
				if (!(r["idTipo"] == System.DBNull.Value)) o.idTipo = Convert.ToString(r["idTipo"]).Trim();
			}	catch (Exception ex) {
                uComun.mensaje_error(ex.ToString(), cComun.enumClase.cAlumnoAccesos, xComun.enum_errores.ERROR_PROPERTIES, "idTipo");
			}
            return o;
        }
		#endregion
		
		#region cAlumnoAccesos a DataRow
        /// <summary>
        /// lista Copia de una instancia de la Clase: cAlumnoAccesos a una Row de una DataTable de tipo cAlumnoAccesos
        /// </summary>
        /// <param name="ocAlumnoAccesos">   Objeto tipo cAlumnoAccesos que vamos a guardar</param>
        /// <param name="r">                    Row a la que pasar los datos</param>
        private static void cAlumnoAccesos2row(cAlumnoAccesos ocAlumnoAccesos, DataRow r)
        {
            // id is never copied into the row because the database generates it; the row keeps
            // whatever id it was filled with or gets from the schema.
            r["mandt"] = ocAlumnoAccesos.mandt;
            r["fechaHora"] = ocAlumnoAccesos.fechaHora;
            r["idPersona"] = ocAlumnoAccesos.idPersona;
            // idTipo is passed through xComun.ajuste_String2Row with length 1 before it is stored
            // in the row.
            r["idTipo"] = xComun.ajuste_String2Row(ocAlumnoAccesos.idTipo, 1);
        }
		#endregion

		#region BuscarUno
        /// <summary>
        /// Buscar Un cAlumnoAccesos por su primaria
        /// </summary>
        /// <param name="mandt_">   mandt único Primario</param>
        /// <param name="id_">   id único Primario</param>
        /// <returns>   cAlumnoAccesos</returns>
        public static cAlumnoAccesos Buscar(Int16 mandt_, Int64 id_)
        {
            cAlumnoAccesos ocAlumnoAccesos = null;
            String sel;
            SqlDataAdapter da;
            DataTable t = new DataTable("AlumnoAccesos");
            // The keys are numeric values turned into text, so the SQL is built by string
            // concatenation; only the first matching row is returned, or null when none matches.
            sel = "SELECT * FROM AlumnoAccesos WHERE (mandt = " + mandt_.ToString() + " and id = " + id_.ToString() + ")";
            da = new SqlDataAdapter(sel, uConexion.cadena_conexion);
            da.Fill(t);
            if (t.Rows.Count > 0)
            {
                ocAlumnoAccesos = row2cAlumnoAccesos(t.Rows[0]);
            }
            return ocAlumnoAccesos;
        }
        
        /// <summary>
        /// Buscar Un cAlumnoAccesos por su primaria
        /// </summary>
        /// <param name="id_">   id único Primario</param>
        /// <returns>   cAlumnoAccesos</returns>
        public static cAlumnoAccesos Buscar(Int64 id_)
        {
            cAlumnoAccesos ocAlumnoAccesos = null;
            String sel;
            SqlDataAdapter da;
            DataTable t = new DataTable("AlumnoAccesos");
            // This looks up by id alone, across every mandt; if several rows share the id, the
            // first one returned is used.
            sel = "SELECT * FROM AlumnoAccesos WHERE ( id = " + id_.ToString() + " )";
            da = new SqlDataAdapter(sel, uConexion.cadena_conexion);
            da.Fill(t);
            if (t.Rows.Count > 0)
            {
                ocAlumnoAccesos = row2cAlumnoAccesos(t.Rows[0]);
            }
            return ocAlumnoAccesos;
        }
		#endregion
		
		#region BuscarMuchos
        /// <summary>
        /// Buscar muchos cAlumnoAccesos como Primaria Incompleta
        /// </summary>
        /// <param name="mandt_">   mandt único Primario</param>
        /// <param name="id_">   id único Primario</param>
        /// <returns>   Array de cAlumnoAccesos</returns>
        public static cAlumnoAccesos[] BuscarMuchos(Int16 mandt_, Int64 id_)
        {
            cAlumnoAccesos[] aocAlumnoAccesos = null;
            String sel;
            int count = 0;
            SqlDataAdapter da;
            DataTable t = new DataTable("AlumnoAccesos");
            sel = "SELECT * FROM AlumnoAccesos WHERE (mandt = " + mandt_.ToString() + " and id = " + id_.ToString() + ")";
            da = new SqlDataAdapter(sel, uConexion.cadena_conexion);
            da.Fill(t);
            if (t.Rows.Count > 0)
            {
                aocAlumnoAccesos = new cAlumnoAccesos[t.Rows.Count];

                foreach (DataRow r in t.Rows)
                {
                    aocAlumnoAccesos[count] = row2cAlumnoAccesos(r);
                    count++;
                }
                return aocAlumnoAccesos;
            }
            else
                return null;
        }
        

        /// <summary>
        /// Buscar muchos cAlumnoAccesos como List Primaria Incompleta
        /// </summary>
        /// <param name="mandt_">   mandt único Primario</param>
        /// <param name="id_">   id único Primario</param>
        /// <returns>   List de cAlumnoAccesos</returns>
        public static System.Collections.Generic.List<cAlumnoAccesos> BuscarMuchosList(Int16 mandt_, Int64 id_)
        {
            System.Collections.Generic.List<cAlumnoAccesos> list_cAlumnoAccesos = null;
            String sel;
            SqlDataAdapter da;
            DataTable t = new DataTable("AlumnoAccesos");
            sel = "SELECT * FROM AlumnoAccesos WHERE (mandt = " + mandt_.ToString() + " and id = " + id_.ToString() + ")";
            da = new SqlDataAdapter(sel, uConexion.cadena_conexion);
            da.Fill(t);
            if (t.Rows.Count > 0)
            {
                list_cAlumnoAccesos = new System.Collections.Generic.List<cAlumnoAccesos>();

                foreach (DataRow r in t.Rows)
                {
                    list_cAlumnoAccesos.Add(row2cAlumnoAccesos(r));
                }
                return list_cAlumnoAccesos;
            }
            else
                return null;
        }
        
        /// <summary>
        /// Metodo BuscarMuchos para SQL con la clase cAlumnoAccesos
        /// </summary>
        /// <param name="sel"> Query de consulta SQL</param>
        /// <returns>   Array de cAlumnoAccesos</returns>
        public static cAlumnoAccesos[] BuscarMuchosSQL(string sel)
        {
            cAlumnoAccesos[] aocAlumnoAccesos = null;
            int count = 0;

            SqlDataAdapter da;
            DataTable t = new DataTable("AlumnoAccesos");
            da = new SqlDataAdapter(sel, uConexion.cadena_conexion);
            da.Fill(t);
            if (t.Rows.Count > 0)
            {
                aocAlumnoAccesos = new cAlumnoAccesos[t.Rows.Count];

                foreach (DataRow r in t.Rows)
                {
                    aocAlumnoAccesos[count] = row2cAlumnoAccesos(r);
                    count++;
                }
                return aocAlumnoAccesos;
            }
            else
                return null;
        }
		#endregion
		
		#region BuscarTodos
        /// <summary>
        /// Buscar Todos los cAlumnoAccesos
        /// </summary>
        /// <returns>   Array de cAlumnoAccesos</returns>
        public static cAlumnoAccesos[] BuscarTodos()
        {
            cAlumnoAccesos[] aocAlumnoAccesos = null;
            int count = 0;

            SqlDataAdapter da;
            DataTable t = new DataTable("AlumnoAccesos");
            String sel = "SELECT * FROM AlumnoAccesos";
            da = new SqlDataAdapter(sel, uConexion.cadena_conexion);
            da.Fill(t);
            if (t.Rows.Count > 0)
            {
                aocAlumnoAccesos = new cAlumnoAccesos[t.Rows.Count];

                foreach (DataRow r in t.Rows)
                {
                    aocAlumnoAccesos[count] = row2cAlumnoAccesos(r);
                    count++;
                }
                return aocAlumnoAccesos;
            }
            else
                return null;
        }
		#endregion
		
		#region existe
        /// <summary>
        /// Si existe o no cAlumnoAccesos
        /// </summary>
        /// <param name="mandt_">   mandt único Primario</param>
        /// <param name="id_">   id único Primario</param>
        /// <returns>   Boleano</returns>
        public static bool existe(Int16 mandt_, Int64 id_) 
        {
            bool existe = false;

            SqlConnection cnn = new SqlConnection(uConexion.cadena_conexion);
            string sel = "SELECT * FROM AlumnoAccesos WHERE (mandt = " + mandt_.ToString() + " and id = " + id_.ToString() + ")";
            cnn.Open();
            try
            {
                SqlCommand comando = new SqlCommand(sel, cnn);
                // The reader is never closed on its own; closing the connection releases it, also
                // when ExecuteReader throws.
                SqlDataReader Lector = comando.ExecuteReader();
                existe = Lector.HasRows;
            }
            finally
            {
                cnn.Close();
            }
            return existe;
        }
		#endregion
		
		#region Crear
		/// <summary>
        /// Crear o modificar si existe un cAlumnoAccesos
        /// a través del DataAdapter
        /// Sin validar el resto de parámetros de la tabla
        /// </summary>
        /// <param name="cAlumnoAccesos_">      cAlumnoAccesos </param>
        /// <returns>   uRetorno </returns>
		public static xCore.uRetorno CrearModificarDA(ref cAlumnoAccesos cAlumnoAccesos_)
        {
            string sel;
            uRetorno oretorno = new uRetorno();
            SqlConnection cnn;
            SqlDataAdapter da;
            DataTable t = new DataTable("TablecAlumnoAccesos");
            cnn = new SqlConnection(uConexion.cadena_conexion);
            sel = "SELECT top 1 * FROM AlumnoAccesos WHERE (mandt = " + cAlumnoAccesos_.mandt.ToString() + " and id = " + cAlumnoAccesos_.id.ToString() + ")";
            da = new SqlDataAdapter(sel, cnn);
            // definimos el Comando Update
            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            sel = "UPDATE AlumnoAccesos SET  mandt = @mandt, fechaHora = @fechaHora, idPersona = @idPersona, idTipo = @idTipo WHERE (mandt = @mandt and id = @id)";

            da.UpdateCommand = new SqlCommand(sel, cnn);
			// Parameter values are captured now from the object, not taken from the DataRow; the
			// row edit below only marks the row Modified so that Update runs this command once.
			da.UpdateCommand.Parameters.AddWithValue("@mandt", cAlumnoAccesos_.mandt);
			da.UpdateCommand.Parameters.AddWithValue("@id", cAlumnoAccesos_.id);
			da.UpdateCommand.Parameters.AddWithValue("@fechaHora", cAlumnoAccesos_.fechaHora);
			da.UpdateCommand.Parameters.AddWithValue("@idPersona", cAlumnoAccesos_.idPersona);
			if(cAlumnoAccesos_.idTipo==null)
				da.UpdateCommand.Parameters.AddWithValue("@idTipo", System.DBNull.Value);
			else
				da.UpdateCommand.Parameters.AddWithValue("@idTipo", cAlumnoAccesos_.idTipo);
        
			try {
                da.Fill(t);
            } catch (Exception ex) {
                oretorno.Correcto = false;
                oretorno.Mensaje = "ERROR: " + ex.Message;
                return oretorno;
            }
            // No row for this mandt and id means nothing to update, so creation is handed to
            // CrearDA, which inserts with a database-generated id rather than the id held by the
            // object.
            if (t.Rows.Count == 0)
            {
                return CrearDA(ref cAlumnoAccesos_);
            }
            // si llegamos hasta aquí es porque vamos a Actualizar
            cAlumnoAccesos2row(cAlumnoAccesos_, t.Rows[0]);
        
			try {
                da.Update(t);
                t.AcceptChanges();
                oretorno.Correcto = true;
                oretorno.Mensaje = "Actualizado correctamente cAlumnoAccesos";
                return oretorno;
            } catch (Exception ex) {
                oretorno.Correcto = false;
                oretorno.Mensaje = "ERROR cAlumnoAccesos level: " + ex.Message;
                return oretorno;
            } finally {
                cnn.Close();
            }
        }
		
		/// <summary>
        /// Modificar un cAlumnoAccesos
        /// a través del DataAdapter
        /// Sin validar el resto de parámetros de la tabla
        /// </summary>
        /// <param name="cAlumnoAccesos_">      cAlumnoAccesos </param>
        /// <returns>   uRetorno </returns>
		public static xCore.uRetorno ModificarDA(ref cAlumnoAccesos cAlumnoAccesos_)
        {
            string sel;
            uRetorno oretorno = new uRetorno();
            SqlConnection cnn;
            SqlDataAdapter da;
            DataTable t = new DataTable("TablecAlumnoAccesos");
            cnn = new SqlConnection(uConexion.cadena_conexion);
			sel = "SELECT top 1 * FROM AlumnoAccesos WHERE (mandt = " + cAlumnoAccesos_.mandt.ToString() + " and id = " + cAlumnoAccesos_.id.ToString() + ")";
            da = new SqlDataAdapter(sel, cnn);

            // definimos el Comando Update
            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            sel = "UPDATE AlumnoAccesos SET  mandt = @mandt, fechaHora = @fechaHora, idPersona = @idPersona, idTipo = @idTipo WHERE (mandt = @mandt and id = @id)";

            da.UpdateCommand = new SqlCommand(sel, cnn);
			da.UpdateCommand.Parameters.AddWithValue("@mandt", cAlumnoAccesos_.mandt);
			da.UpdateCommand.Parameters.AddWithValue("@id", cAlumnoAccesos_.id);
			da.UpdateCommand.Parameters.AddWithValue("@fechaHora", cAlumnoAccesos_.fechaHora);
			da.UpdateCommand.Parameters.AddWithValue("@idPersona", cAlumnoAccesos_.idPersona);
			if(cAlumnoAccesos_.idTipo==null)
				da.UpdateCommand.Parameters.AddWithValue("@idTipo", System.DBNull.Value);
			else
				da.UpdateCommand.Parameters.AddWithValue("@idTipo", cAlumnoAccesos_.idTipo);
        
			try {
                da.Fill(t);
            } catch (Exception ex) {
                oretorno.Correcto = false;
                oretorno.Mensaje = "ERROR: " + ex.Message;
                return oretorno;
            }
            if (t.Rows.Count == 0)
            {
                oretorno.Correcto = false;
                oretorno.Mensaje = "ERROR: El Registro No Existe ";
                return oretorno;
            }
            // si llegamos hasta aquí es porque vamos a Actualizar
            cAlumnoAccesos2row(cAlumnoAccesos_, t.Rows[0]);
        
			try {
                da.Update(t);
                t.AcceptChanges();
                oretorno.Correcto = true;
                oretorno.Mensaje = "Actualizado correctamente cAlumnoAccesos";
                return oretorno;
            } catch (Exception ex) {
                oretorno.Correcto = false;
                oretorno.Mensaje = "ERROR cAlumnoAccesos level: " + ex.Message;
                return oretorno;
            } finally {
                cnn.Close();
            }
        }
        
		/// <summary>
        /// Crear un nuevo Registro, despues asigna el id
        /// y devuelve un objeto uRetorno y el propio objeto
        /// ref.id.
        /// </summary>
        /// <param name="cAlumnoAccesos_">      cAlumnoAccesos </param>
        /// <returns>   uRetorno </returns>
        public static xCore.uRetorno CrearID(ref cAlumnoAccesos cAlumnoAccesos_)
        {
            string sel;
            uRetorno oretorno = new uRetorno();
            if (cAlumnoAccesos_.existePropiedad("fechaCreacion"))
                cAlumnoAccesos_["fechaCreacion"] = uSistema.FechaActual();
            if (cAlumnoAccesos_.existePropiedad("fechaModificacion"))
                cAlumnoAccesos_["fechaModificacion"] = uSistema.FechaCERO;
            if (cAlumnoAccesos_.existePropiedad("idUsuarioCreo"))
                cAlumnoAccesos_["idUsuarioCreo"] = uSistema.userDataAndPrivileges.Usuario.idUsuario;

            SqlConnection cnn = new SqlConnection(uConexion.cadena_conexion);
            cnn.Open();
            // The id column is left out of the column list because the database generates it; the
            // following SELECT returns that generated value as the scalar result.
            sel = "INSERT INTO AlumnoAccesos(mandt, fechaHora, idPersona, idTipo) VALUES (@mandt, @fechaHora, @idPersona, @idTipo); SELECT SCOPE_IDENTITY();";
            SqlTransaction tr = cnn.BeginTransaction(System.Data.IsolationLevel.Serializable);
            SqlCommand com = new SqlCommand(sel, cnn, tr);
			com.Parameters.AddWithValue("@mandt", cAlumnoAccesos_.mandt);
			// The INSERT text never references @id; the identity column assigns it, so this
			// parameter is sent but ignored by the server.
			com.Parameters.AddWithValue("@id", cAlumnoAccesos_.id);
            com.Parameters.AddWithValue("@fechaHora", cAlumnoAccesos_.fechaHora);
			com.Parameters.AddWithValue("@idPersona", cAlumnoAccesos_.idPersona);
			if(cAlumnoAccesos_.idTipo==null)
				com.Parameters.AddWithValue("@idTipo", System.DBNull.Value);
			else
				com.Parameters.AddWithValue("@idTipo", cAlumnoAccesos_.idTipo);
            try
            {
                // SCOPE_IDENTITY() returns the identity generated by the INSERT in this same
                // batch, so the new key is written back into the ref object; a null or zero result
                // is treated as failure and rolled back.
                cAlumnoAccesos_.id = Convert.ToInt64(com.ExecuteScalar());
                if (cAlumnoAccesos_.id == 0)
                {
                    oretorno.Correcto = false;
                    oretorno.Mensaje = "ERROR: no se ha creado Correctamente... Modulo CreadID, id Return a Zero Value";
                    tr.Rollback();
                    return oretorno;
                }
                tr.Commit();
                oretorno.Mensaje = "Creado correctamente cAlumnoAccesos";
                oretorno.Correcto = true;
            }
            catch (Exception ex)
            {
                oretorno.Correcto = false;
                tr.Rollback();
                oretorno.Mensaje = "ERROR: " + ex.Message;
            }
            finally
            {
                cnn.Close();
            }
            return oretorno;
        }

        /// <summary>
        /// Crear o modificar si existe un cAlumnoAccesos
        /// a través del Comand
        /// </summary>
        /// <param name="cAlumnoAccesos_">      cAlumnoAccesos </param>
        /// <returns>   uRetorno </returns>
        public static xCore.uRetorno CrearModificarID(ref cAlumnoAccesos cAlumnoAccesos_)
        {
            string sel;
            uRetorno oretorno = new uRetorno();
            SqlConnection cnn;
            SqlTransaction tr;
            SqlCommand com;
            bool correcto=false;
            // Comprobaciones
            if (cAlumnoAccesos_.existePropiedad("fechaModificacion"))
                cAlumnoAccesos_["fechaModificacion"] = uSistema.FechaActual();
            if (cAlumnoAccesos_.existePropiedad("idUsuarioModifico"))
                cAlumnoAccesos_["idUsuarioModifico"] = uSistema.userDataAndPrivileges.Usuario.idUsuario;
            cnn = new SqlConnection(uConexion.cadena_conexion);
            cnn.Open();
            tr = cnn.BeginTransaction(System.Data.IsolationLevel.Serializable);
            // The UPDATE never changes mandt or id, so the key stays fixed; the trailing
            // SCOPE_IDENTITY() produces a second result set that ExecuteNonQuery does not read.
            sel = "UPDATE AlumnoAccesos SET  fechaHora = @fechaHora, idPersona = @idPersona, idTipo = @idTipo WHERE (mandt = @mandt and id = @id) SELECT SCOPE_IDENTITY();";
            com = new SqlCommand(sel, cnn, tr);
			com.Parameters.AddWithValue("@mandt", cAlumnoAccesos_.mandt);
			com.Parameters.AddWithValue("@id", cAlumnoAccesos_.id);
            com.Parameters.AddWithValue("@fechaHora", cAlumnoAccesos_.fechaHora);
			com.Parameters.AddWithValue("@idPersona", cAlumnoAccesos_.idPersona);
			if(cAlumnoAccesos_.idTipo==null)
				com.Parameters.AddWithValue("@idTipo", System.DBNull.Value);
			else
				com.Parameters.AddWithValue("@idTipo", cAlumnoAccesos_.idTipo);
            try
            {
                // An id of 0 means the record has never been saved, so no UPDATE is tried, the
                // transaction is rolled back and correcto stays false, which leads to an insert
                // below.
                if (cAlumnoAccesos_.id != 0)
                {
                    // ExecuteNonQuery returns the number of affected rows; Convert.ToBoolean turns
                    // 0 into false and any other count into true, so "no row matched" becomes an
                    // insert through CrearID.
                    correcto = Convert.ToBoolean(com.ExecuteNonQuery());
                    tr.Commit();
                }
                else
                    tr.Rollback();
                // correcto can only be true or false, so one of the first two branches is always
                // taken.
                if (correcto)
                {
                    oretorno.Mensaje = "Actualizado correctamente cAlumnoAccesos";
                    oretorno.Correcto = true;
                }
                else if (!correcto)
                {
                    // CrearID opens its own connection and transaction; this connection is closed
                    // by the finally block when the method returns.
                    return CrearID(ref cAlumnoAccesos_);
                }
                else
                {
                    oretorno.Correcto = false;
                    oretorno.Mensaje = "ERROR: No se ha podido modificar ni crear: cAlumnoAccesos ";
                }
            }
            catch (Exception ex)
            {
                oretorno.Correcto = false;
                tr.Rollback();
                oretorno.Mensaje = "ERROR: " + ex.Message;
            }
            finally
            {
                cnn.Close();
            }
            return oretorno;
        }
		#endregion
		
		
		
		#region Crear DA
        /// <summary>
        /// Crear un nuevo cAlumnoAccesos
        /// a través del DataAdapter
        /// Sin validar el resto de parámetros de la tabla
        /// </summary>
        /// <param name="cAlumnoAccesos_">      cAlumnoAccesos </param>
        /// <returns>   uRetorno </returns>
        public static xCore.uRetorno CrearDA(ref cAlumnoAccesos cAlumnoAccesos_)
        {
            string sel;
            uRetorno oretorno = new uRetorno();
            SqlConnection cnn;
            SqlDataAdapter da;
            DataTable t = new DataTable("TableAlumnoAccesos");
            cnn = new SqlConnection(uConexion.cadena_conexion);
            // TOP 0 returns no rows but brings back the table schema, which NewRow needs for a row
            // with the right columns.
            sel = "SELECT top 0 * FROM AlumnoAccesos WHERE (mandt = " + cAlumnoAccesos_.mandt.ToString() + " and id = " + cAlumnoAccesos_.id.ToString() + ")";
            da = new SqlDataAdapter(sel, cnn);
            // definimos el Comando Insert
            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            sel = "INSERT INTO AlumnoAccesos(mandt, fechaHora, idPersona, idTipo) VALUES (@mandt, @fechaHora, @idPersona, @idTipo);";
            da.InsertCommand = new SqlCommand(sel, cnn);
			da.InsertCommand.Parameters.AddWithValue("@mandt", cAlumnoAccesos_.mandt);
			da.InsertCommand.Parameters.AddWithValue("@id", cAlumnoAccesos_.id);
			da.InsertCommand.Parameters.AddWithValue("@fechaHora", cAlumnoAccesos_.fechaHora);
			da.InsertCommand.Parameters.AddWithValue("@idPersona", cAlumnoAccesos_.idPersona);
			if(cAlumnoAccesos_.idTipo==null)
				da.InsertCommand.Parameters.AddWithValue("@idTipo", System.DBNull.Value);
			else
				da.InsertCommand.Parameters.AddWithValue("@idTipo", cAlumnoAccesos_.idTipo);
        
			DataRow r;
			try {
                da.Fill(t);
            } catch (Exception ex) {
                oretorno.Correcto = false;
                oretorno.Mensaje = "ERROR: " + ex.Message;
                return oretorno;
            }
            // The new row's values come from the object, but the INSERT uses the parameter values
            // that were captured when the command was built.
            r = t.NewRow();
            cAlumnoAccesos2row(cAlumnoAccesos_, r);
            t.Rows.Add(r);
			try {
                da.Update(t);
                t.AcceptChanges();
                oretorno.Correcto = true;
                oretorno.Mensaje = "Creado correctamente cAlumnoAccesos";
                return oretorno;
            } catch (Exception ex) {
                oretorno.Correcto = false;
                oretorno.Mensaje = "ERROR cAlumnoAccesos level: " + ex.Message;
                return oretorno;
            } finally {
                cnn.Close();
            }
        }
		#endregion
		
		#region Borrar
        /// <summary>
        /// Borrar un cAlumnoAccesos
        /// </summary>
        /// <param name="cAlumnoAccesos_">      cAlumnoAccesos </param>
        /// <returns>   uRetorno </returns>
        public static xCore.uRetorno Borrar(ref cAlumnoAccesos cAlumnoAccesos_)
        {
            string sel;
            uRetorno oretorno = new uRetorno();
            SqlConnection cnn;
            SqlDataAdapter da;
            DataTable t = new DataTable("TablecAlumnoAccesos");
            cnn = new SqlConnection(uConexion.cadena_conexion);
            sel = "SELECT top 1 * FROM AlumnoAccesos WHERE (mandt = " + cAlumnoAccesos_.mandt.ToString() + " and id = " + cAlumnoAccesos_.id.ToString() + ")";
            da = new SqlDataAdapter(sel, cnn);
            // definimos el Comando Delete
            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            sel = "DELETE From AlumnoAccesos WHERE (mandt = @mandt and id = @id)";
            da.DeleteCommand = new SqlCommand(sel, cnn);
			// Unlike the update commands, these parameters are bound to source columns, so Update
			// reads mandt and id from the row marked as deleted.
			da.DeleteCommand.Parameters.Add("@mandt", SqlDbType.SmallInt, 2, "mandt");
			da.DeleteCommand.Parameters.Add("@id", SqlDbType.BigInt, 8, "id");
			try {
                da.Fill(t);
                if (t.Rows.Count == 0) {
                    oretorno.Correcto = false;
                    oretorno.Mensaje = "ERROR El Registro no Existe ";
                    return oretorno;
                }
                // Delete only marks the row; nothing is removed from the database until da.Update
                // runs below.
                t.Rows[0].Delete();
            } catch (Exception ex) {
                oretorno.Correcto = false;
                oretorno.Mensaje = "ERROR: " + ex.Message;
                return oretorno;
            }
            // si llegamos hasta aquí es porque vamos a Eliminar
			try {
                da.Update(t);
                t.AcceptChanges();
                oretorno.Correcto = true;
                oretorno.Mensaje = "Registro cAlumnoAccesos eliminado correctamente";
                return oretorno;
            } catch (Exception ex) {
                oretorno.Correcto = false;
                oretorno.Mensaje = "ERROR cAlumnoAccesos level: " + ex.Message;
                return oretorno;
            } finally {
                cnn.Close();
            }
        }
        #endregion
		
		#region Borrar IN acAlumnoAccesos
        /// <summary>
        /// Borrar registros no incluidos en el array de la misma clase
        /// y de la misma mandt
        /// </summary>
        /// <param name="cAlumnoAccesos_">      cAlumnoAccesos[]</param>
        /// <returns>   uRetorno </returns>
        public static xCore.uRetorno BorrarIdentityNotIN(ref cAlumnoAccesos[] cAlumnoAccesos_, Int16 mandt_, Int64 id_)
        {
            Int64 _id;
            string del = "";
            string sel;
            uRetorno oretorno = new uRetorno();
            SqlConnection cnn;
            SqlTransaction tr=null;
            cnn = new SqlConnection(uConexion.cadena_conexion);
            cnn.Open();
            // Every row of mandt_ is read; a row is kept if the array holds an element with the
            // same _id. id_ is not part of the query.
            sel = "SELECT * FROM AlumnoAccesos WHERE (mandt = " + mandt_.ToString() + ")";
            try
            {
                SqlCommand com = new SqlCommand(sel, cnn);
                SqlDataReader dr = com.ExecuteReader();
                while (dr.Read())
                {
                    _id = Convert.ToInt64(dr["id"]);
                    // A null array means that no record is kept, so every row found is queued for
                    // deletion.
                    if (cAlumnoAccesos_==null || cAlumnoAccesos_.Count(x => x._id == _id)==0)
                        del = del + "Delete from AlumnoAccesos WHERE (id=" + _id.ToString() + ");";
                }
                // The reader must be closed before another command can run on the same connection.
                dr.Close();
                // An empty del string means nothing to delete, and the result is still reported as
                // correct, with no message.
                if (del != "")
                {
                    tr = cnn.BeginTransaction(System.Data.IsolationLevel.Serializable);
                    com = new SqlCommand(del, cnn, tr);
                    com.ExecuteNonQuery();
                    tr.Commit();
                    oretorno.Mensaje = "Eliminados correctamente cAlumnoAccesos";
                }
                oretorno.Correcto = true;
            }
            catch (Exception ex)
            {
                oretorno.Correcto = false;
                if(tr!=null) tr.Rollback();
                oretorno.Mensaje = "ERROR: " + ex.Message;
            }
            finally
            {
                cnn.Close();
            }
            return oretorno;
        }
		#endregion
		
		#region devolverNuevoIdcAlumnoAccesos
        /// <summary>
        /// Método que devuelve un nuevo id en la tabla cAlumnoAccesos, en función del id último que exista.
        /// </summary>
        /// <returns>   Int64   </returns>
		public static Int64 devolverNuevoIdcAlumnoAccesos(Int16 mandt_, Int64 id_){
            Int64 lid=1;
            using (SqlConnection cnn = new SqlConnection(uConexion.cadena_conexion))
            {
                // The highest id of the mandt plus one, or 1 when the mandt has no rows; id_ is not
                // part of the query.
                string sel = "SELECT top 1 id FROM AlumnoAccesos WHERE (mandt = " +mandt_.ToString()+ ") order by id desc ";
                cnn.Open();
                SqlCommand comando = new SqlCommand(sel, cnn);
                SqlDataReader Lector = comando.ExecuteReader();
                if (Lector.HasRows)
                {
                    Lector.Read();
                    lid = Convert.ToInt64(Lector["id"]) + 1;
                }
                else
                    lid = 1;
                cnn.Close();
            }
            return lid;
        }
		#endregion	
		
        #region ToString
        /// <summary>
        /// Metodo de conversión a cadena de texto del objeto cAlumnoAccesos
        /// </summary>
        /// <returns>   Cadena </returns>
        public override string ToString()
        {
            // The text is the key pair, for example "1 - 42", which is what combo and list items
            // display.
            return _mandt.ToString() + " - " + _id.ToString();
        }
        #endregion ToString

        #region Cargar Combo
        /// <summary>
        /// Método para Cargar un Combo con cAlumnoAccesos
        /// </summary>
        /// <param name="combo">    ComboBox de WPF</param>
        /// <param name="datarows">   Array de Row de una DataTable</param>
        public static bool cargar_Combo_from_DataROW(ref ComboBox combo, DataRow[] datarows)
        {
            try
            {
                foreach (DataRow r in datarows)
                {
                    // Null columns are replaced with zero values, FechaCERO for the date and null
                    // for idTipo, so rows with missing values can still be shown.
                    combo.Items.Add(new cAlumnoAccesos(r["mandt"] is DBNull ? (Int16)0 : Convert.ToInt16(r["mandt"]), r["id"] is DBNull ? (Int64)0 : Convert.ToInt64(r["id"]), r["fechaHora"] is DBNull ? uSistema.FechaCERO : Convert.ToDateTime(r["fechaHora"]), r["idPersona"] is DBNull ? (Int64)0 : Convert.ToInt64(r["idPersona"]), r["idTipo"] is DBNull ? null : Convert.ToString(r["idTipo"])));
                }
            }
            catch (Exception exmen)
            {
                uComun.mensaje_error(exmen, cComun.enumClase.cAlumnoAccesos, xComun.enum_errores.ERROR_PROPERTIES, "cargar_Combo_from_DataROW");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Método para Cargar un Combo con cAlumnoAccesos
        /// </summary>
        /// <param name="combo">    ComboBox de WPF</param>
        /// <param name="array_">   Array de cAlumnoAccesos</param>
        public static void cargar_Combo_from_ARRAY(ref ComboBox combo, cAlumnoAccesos[] array_)
        {
            if (array_ != null)
            {
                foreach (cAlumnoAccesos icAlumnoAccesos in array_)
                {
                    combo.Items.Add(icAlumnoAccesos);
                }
            }
        }
        #endregion Cargar Combo

        #region Cargar List
        /// <summary>
        /// Método para Cargar una Lista con cAlumnoAccesos
        /// </summary>
        /// <param name="lista">    ListBox de WPF</param>
        /// <param name="datarows">   Array de DataRow</param>
        public static bool cargar_Combo_from_DataROW(ref ListBox lista, DataRow[] datarows)
        {
            try
            {
                foreach (DataRow r in datarows)
                {
                    // Unlike the combo version there are no null checks, so a DBNull in any column
                    // throws and the method returns false.
                    lista.Items.Add(new cAlumnoAccesos(Convert.ToInt16(r["mandt"]), Convert.ToInt64(r["id"]), Convert.ToDateTime(r["fechaHora"]), Convert.ToInt64(r["idPersona"]), Convert.ToString(r["idTipo"])));
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// Método para Cargar una Lista con cAlumnoAccesos
        /// </summary>
        /// <param name="lista">    ListBox de WPF</param>
        /// <param name="array_">   Array de cAlumnoAccesos</param>
        public static void cargar_Lista_from_ARRAY(ref ListBox lista, cAlumnoAccesos[] array_)
        {
            // A null array throws here, because this version has no null check.
            foreach (cAlumnoAccesos ilista in array_)
            {
                lista.Items.Add(ilista);
            }

        }

        #endregion Cargar List

        #region Devolver INDEX en el Combo
        /// <summary>
        /// Método para devolver el index del combo de un cAlumnoAccesos en concreto
        /// </summary>
        /// <param name="combo">    ComboBox de WPF</param>
        /// <param name="mandt_">   mandt de la clase concreta cAlumnoAccesos</param>
        /// <param name="id_">   id de la clase concreta cAlumnoAccesos</param>
        public static int DevolverComboLISTindex(ref ComboBox combo, Int16 mandt_, Int64 id_)
        {
            cAlumnoAccesos c;
            for (int i = 0; i < combo.Items.Count; i++)
            {
                // The cast assumes every item is a cAlumnoAccesos; any other item type throws
                // InvalidCastException.
                c = (cAlumnoAccesos)combo.Items[i];
                if (c.mandt == mandt_ && c.id == id_)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Método para devolver el index del Listbox de un cAlumnoAccesos en concreto
        /// </summary>
        /// <param name="lista">    ListBox de WPF</param>
        /// <param name="mandt_">   mandt de la clase concreta cAlumnoAccesos</param>
        /// <param name="id_">   id de la clase concreta cAlumnoAccesos</param>
        public static int DevolverListLISTindex(ref ListBox lista, Int16 mandt_, Int64 id_)
        {
            cAlumnoAccesos c;
            for (int i = 0; i < lista.Items.Count; i++)
            {
                c = (cAlumnoAccesos)lista.Items[i];
                if (c.mandt == mandt_ && c.id == id_)
                    return i;
            }
            return -1;
        }
        #endregion Devolver INDEX en el Combo

        #region MASTER
        /// <summary>
        /// Create columns according to fields in the DataTable
        /// </summary>
        /// <param name="grid">     DataGrid</param>
        /// <param name="factor">   Factor Multiplicador de célula</param>
        /// <returns></returns>
        public static void gridAdjust(ref DataGrid grid, int factor)
        {
            DataGridTextColumn dtext;

            dtext = new DataGridTextColumn();
            dtext.Header = "mandt";
            // Column widths scale with factor: mandt and idTipo get one unit, the others eight;
            // for example factor = 10 gives 10 and 80.
            dtext.Width = factor;
            dtext.IsReadOnly = true;
            dtext.Binding = new System.Windows.Data.Binding("mandt");
            grid.Columns.Add(dtext);

            dtext = new DataGridTextColumn();
            dtext.Header = "id";
            dtext.Width = factor*8;
            dtext.IsReadOnly = true;
            dtext.Binding = new System.Windows.Data.Binding("id");
            grid.Columns.Add(dtext);

            dtext = new DataGridTextColumn();
            dtext.Header = "fechaHora";
            dtext.Width = factor*8;
            dtext.Binding = new System.Windows.Data.Binding("fechaHora");
            grid.Columns.Add(dtext);

            dtext = new DataGridTextColumn();
            dtext.Header = "idPersona";
            dtext.Width = factor*8;
            dtext.Binding = new System.Windows.Data.Binding("idPersona");
            grid.Columns.Add(dtext);

            dtext = new DataGridTextColumn();
            dtext.Header = "idTipo";
            dtext.Width = factor;
            dtext.Binding = new System.Windows.Data.Binding("idTipo");
            grid.Columns.Add(dtext);
        }

        /// <summary>
        /// Create a new cAlumnoAccesos with datagrid values
        /// </summary>
        /// <param name="row">     DataGrid Row -- Target --</param>
        /// <returns> cAlumnoAccesos </returns>
        public static cAlumnoAccesos gridRowTOcAlumnoAccesos(DataGridRow row)
        {
            // The row's own item is returned, not a copy, so changes to it show in the grid.
            return (cAlumnoAccesos)row.Item;
        }
        #endregion MASTER

        #region Array as Param list
        /// <summary>
        /// Create a list of params with the object values
        /// </summary>
        /// <param name="icAlumnoAccesos">     cAlumnoAccesos </param>
        /// <returns> Param List </returns>
        public static object[] cAlumnoAccesosTOparamList(ref cAlumnoAccesos icAlumnoAccesos)
        {
            // The order matches the numeric indexer: mandt, id, fechaHora, idPersona, idTipo.
            object[] list = new object[5];

            list[0] = icAlumnoAccesos.mandt;
            list[1] = icAlumnoAccesos.id;
            list[2] = icAlumnoAccesos.fechaHora;
            list[3] = icAlumnoAccesos.idPersona;
            list[4] = icAlumnoAccesos.idTipo;


            return list;
        }
        #endregion Array as Param list
        #region Existe Propiedad
        /// <summary>
        /// SI existe un campo con el nombre concreto de la propiedad en cAlumnoAccesos
        /// </summary>
        /// <param name="nombrePropiedad_">       Campo </param>
        /// <returns>   verdadero o falso</returns>
        public bool existePropiedad(string nombrePropiedad_)
        {
            // Reflection over public properties only; this class declares no fechaCreacion,
            // fechaModificacion, idUsuarioCreo or idUsuarioModifico, so the audit stamping in
            // CrearID and CrearModificarID is skipped for it.
            if (Array.Exists(this.GetType().GetProperties(), p => p.Name == nombrePropiedad_))
                return true;
            else
                return false;
        }
        #endregion Existe Propiedad  

        

        /// <summary>
        /// Constructor parcial de la clase cAlumnoAccesos que no tiene Primary key
        /// </summary>
        public cAlumnoAccesos(DateTime fechaHora_, Int64 idPersona_, String idTipo_)
        {
            _mandt = xCore.uSistema.coreConfig.Mandt;
            _fechaHora = fechaHora_;
            _idPersona = idPersona_;
            _idTipo = idTipo_;
        }


		#region Borrar POR Key
        /// <summary>
        /// Borrar los cAlumnoAccesos de una persona
        /// </summary>
        /// <param name="mandt_">      mandt </param>
        /// <param name="idPersona_">      id de la persona </param>
        /// <returns>   uRetorno </returns>
        public static xCore.uRetorno BorrarXidPersona(Int16 mandt_, Int64 idPersona_)
        {
            bool existe = false;

            SqlConnection cnn = new SqlConnection(uConexion.cadena_conexion);
            string sel = "SELECT * FROM AlumnoAccesos WHERE (mandt = " + mandt_.ToString() + " and idPersona = " + idPersona_.ToString() + ")";
            cnn.Open();
            try
            {
                SqlCommand comando = new SqlCommand(sel, cnn);
                SqlDataReader Lector = comando.ExecuteReader();
                // This first query only checks whether the person has any rows; the connection is
                // then closed and a second connection loads the rows.
                existe = Lector.HasRows;
            }
            finally
            {
                cnn.Close();
            }
            // The result starts as correct, so when the person has no rows the method reports
            // success without deleting anything.
            uRetorno oretorno = new uRetorno(true);
            if (existe)
            {
                SqlDataAdapter da;
                DataTable t = new DataTable("TablecAlumnoAccesos");
                cnn = new SqlConnection(uConexion.cadena_conexion);
                sel = "SELECT * FROM AlumnoAccesos WHERE (mandt = " + mandt_.ToString() + " and idPersona = " + idPersona_.ToString() + ")";
                da = new SqlDataAdapter(sel, cnn);
                // definimos el Comando Delete
                da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
                sel = "DELETE From AlumnoAccesos WHERE (mandt = @mandt and idPersona = @idPersona)";
                da.DeleteCommand = new SqlCommand(sel, cnn);
                // These are fixed values rather than column-bound parameters, so the DELETE
                // removes every row for the person in a single statement.
                da.DeleteCommand.Parameters.AddWithValue("@mandt", mandt_);
                da.DeleteCommand.Parameters.AddWithValue("@idPersona", idPersona_);
                try
                {
                    da.Fill(t);
                    if (t.Rows.Count == 0)
                    {
                        oretorno.Correcto = false;
                        oretorno.Mensaje = "ERROR El Registro no Existe ";
                        return oretorno;
                    }
                    // Only the first row is marked for deletion, so the adapter runs the DELETE
                    // once; because its WHERE clause matches on idPersona, all of that person's
                    // rows are removed.
                    t.Rows[0].Delete();
                }
                catch (Exception ex)
                {
                    oretorno.Correcto = false;
                    oretorno.Mensaje = "ERROR: " + ex.Message;
                    return oretorno;
                }
                try
                {
                    da.Update(t);
                    t.AcceptChanges();
                    oretorno.Correcto = true;
                    oretorno.Mensaje = "Registro cAlumnoAccesos eliminado correctamente";
                    return oretorno;
                }
                catch (Exception ex)
                {
                    oretorno.Correcto = false;
                    oretorno.Mensaje = "ERROR cAlumnoAccesos level: " + ex.Message;
                    return oretorno;
                }
                finally
                {
                    cnn.Close();
                }
            }
            return oretorno;
        }
		#endregion
		
	}
}
