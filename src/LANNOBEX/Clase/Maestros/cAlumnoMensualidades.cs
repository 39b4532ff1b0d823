/*
 * Maps rows of the AlumnoMensualidades table to objects that hold a person id, a monthly-fee id
 * and a paid flag, and maps those objects back to rows. The read methods fill a DataTable through
 * SqlDataAdapter and turn each row into an object with row2cAlumnoMensualidades. The write methods
 * load the matching row by idPersona, copy the object into it with cAlumnoMensualidades2row, and
 * let the adapter's Update run a parameterized UPDATE, INSERT or DELETE. Write results come back
 * as a uRetorno whose Correcto and Mensaje describe the outcome. The remaining helpers fill WPF
 * ComboBox, ListBox and DataGrid controls with these objects and find items in them again by
 * idPersona.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Controls;
using System.Windows.Data;
using xCore;
using static ERP.cComun;



namespace ERP.LANNOBEX.Clase.Maestros
{
    public class cAlumnoMensualidades
    {
        /// <summary>
        /// Backing fields. The string indexer's setter writes these directly instead of going
        /// through the properties.
        /// </summary>
        private Int64 _idPersona;
        private Int32 _idMensualidad;
        private Boolean _pagado;


        /// <summary>
        /// idPersona is the only key that every lookup, update, delete and index search filters on,
        /// and it is the value ToString shows.
        /// </summary>
        public Int64 idPersona
        {
            get { return _idPersona; }
            set { _idPersona = value; }
        }

        public Int32 idMensualidad
        {
            get { return _idMensualidad; }
            set { _idMensualidad = value; }
        }

        public Boolean pagado
        {
            get { return _pagado; }
            set { _pagado = value; }
        }

        /////////////////////////////////////////////
        // INDEXADOR
        //
        public string this[int index]
        {
            // Positions follow the order idPersona, idMensualidad, pagado, which is the same order
            // cAlumnoMensualidadesTOparamList uses. pagado yields "True" or "False", and any other
            // index, for example 5 or -1, yields an empty string.
            get
            {
                switch (index)
                {
                    case 0: return this.idPersona.ToString();
                    case 1: return this.idMensualidad.ToString();
                    case 2: return this.pagado.ToString();


                    default: return "";

                }

            }
        }


        public object this[string index]
        {

            // The name match is exact and case-sensitive, so "IdPersona" falls to the default and
            // returns an empty string rather than null.
            get
            {
                switch (index)
                {
                    case "idPersona": return idPersona;
                    case "idMensualidad": return idMensualidad;
                    case "pagado": return pagado;


                    default: return "";
                }
            }
            // The casts are unboxing casts, so value must be a boxed value of exactly the field's
            // type. For example, a boxed int 5 passed for "idPersona" throws InvalidCastException
            // because Int64 is required. Unknown names are ignored silently.
            set
            {
                switch (index)
                {
                    case "idPersona": this._idPersona = (Int64)value; break;
                    case "idMensualidad": this._idMensualidad = (Int32)value; break;
                    case "pagado": this._pagado = (Boolean)value; break;

                }
            }
        }
        //
        // FIN: INDEXADOR
        /////////////////////////////////////////////
        #region CONSTRUCTORES

        public cAlumnoMensualidades()
        {
        }

        /// <summary>
        /// Only the key is set here; idMensualidad stays 0 and pagado stays false.
        /// </summary>
        public cAlumnoMensualidades(Int64 idPersona_)
        {
            this._idPersona = idPersona_;
        }
        public cAlumnoMensualidades(Int64 idPersona_, Int32 idMensualidad_, Boolean pagado_)
        {
            this._idPersona = idPersona_;
            this._idMensualidad = idMensualidad_;
            this._pagado = pagado_;
        }

        /// <summary>
        /// Each column is read in its own try block. A missing column or a value that cannot be
        /// converted is passed to uComun.mensaje_error and leaves only that property at its
        /// default, while the other columns still load. A DBNull value also leaves the default (0
        /// or false) without any report.
        /// </summary>
        private static cAlumnoMensualidades row2cAlumnoMensualidades(DataRow r)
        {
            cAlumnoMensualidades ocAlumnoMensualidades = new cAlumnoMensualidades();

            try
            {
                if (!(r["idPersona"] == DBNull.Value)) ocAlumnoMensualidades.idPersona = Convert.ToInt64(r["idPersona"]);
            }
            catch (Exception E)
            {
                uComun.mensaje_error(E.ToString(), enumClase.cAlumnoMensualidades, xComun.enum_errores.PROPIEDAD, "idPersona");
            }

            try
            {
                if (!(r["idMensualidad"] == DBNull.Value)) ocAlumnoMensualidades.idMensualidad = Convert.ToInt32(r["idMensualidad"]);
            }
            catch (Exception E)
            {
                uComun.mensaje_error(E.ToString(), enumClase.cAlumnoMensualidades, xComun.enum_errores.PROPIEDAD, "idMensualidad");
            }

            try
            {
                if (!(r["pagado"] == DBNull.Value)) ocAlumnoMensualidades.pagado = Convert.ToBoolean(r["pagado"]);
            }
            catch (Exception E)
            {
                uComun.mensaje_error(E.ToString(), enumClase.cAlumnoMensualidades, xComun.enum_errores.PROPIEDAD, "pagado");
            }

            return ocAlumnoMensualidades;
        }

        /// <summary>
        /// Writes all three columns, the key included. The row must already have columns with these
        /// names, or the DataRow indexer throws.
        /// </summary>
        private static void cAlumnoMensualidades2row(cAlumnoMensualidades ocAlumnoMensualidades, DataRow r)
        {
            r["idPersona"] = ocAlumnoMensualidades.idPersona;
            r["idMensualidad"] = ocAlumnoMensualidades.idMensualidad;
            r["pagado"] = ocAlumnoMensualidades.pagado;
        }
        #endregion



        #region METODOS ESTATICOS
        /// <summary>
        /// Returns null when the person has no rows. When the person has several rows, only
        /// dt.Rows[0] is used; with no ORDER BY, the database decides which row that is.
        /// </summary>
        public static cAlumnoMensualidades Buscar(Int64 idPersona_)
        {
            cAlumnoMensualidades ocAlumnoMensualidades = null;
            SqlDataAdapter da;
            DataTable dt = new DataTable("AlumnoMensualidades");
            string s = "SELECT * FROM AlumnoMensualidades WHERE (idPersona = " + idPersona_.ToString() + ")";
            // Given a connection string, the adapter creates its own connection, and Fill opens
            // and closes it.
            da = new SqlDataAdapter(s, uConexion.cadena_conexion);
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                ocAlumnoMensualidades = row2cAlumnoMensualidades(dt.Rows[0]);
            }
            return ocAlumnoMensualidades;
        }


        /// <summary>
        /// Returns null rather than an empty array when nothing matches, so callers must check for
        /// null. For three matching rows, i runs 0, 1, 2 and the array keeps the row order of the
        /// result.
        /// </summary>
        public static cAlumnoMensualidades[] BuscarMuchos(Int64 idPersona_)
        {
            cAlumnoMensualidades[] arraycAlumnoMensualidades = null;
            int i = 0;
            SqlDataAdapter da;
            DataTable dt = new DataTable("AlumnoMensualidades");
            string s = "SELECT * FROM AlumnoMensualidades WHERE (idPersona = " + idPersona_.ToString() + ")";
            da = new SqlDataAdapter(s, uConexion.cadena_conexion);
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                arraycAlumnoMensualidades = new cAlumnoMensualidades[dt.Rows.Count];
                foreach (DataRow r in dt.Rows)
                {
                    arraycAlumnoMensualidades[i] = row2cAlumnoMensualidades(r);
                    ++i;
                }
                return arraycAlumnoMensualidades;
            }
            else return null;
        }

        /// <summary>
        /// Same query and conversion as BuscarMuchos but returns a List. It also returns null, not
        /// an empty list, when no row matches.
        /// </summary>
        public static List<cAlumnoMensualidades> BuscarMuchosList(Int64 idPersona_)
        {
            List<cAlumnoMensualidades> listacAlumnoMensualidades = null;
            SqlDataAdapter da;
            DataTable dt = new DataTable("AlumnoMensualidades");
            string s = "SELECT * FROM AlumnoMensualidades WHERE (idPersona = " + idPersona_.ToString() + ")";
            da = new SqlDataAdapter(s, uConexion.cadena_conexion);
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                listacAlumnoMensualidades = new List<cAlumnoMensualidades>();
                foreach (DataRow r in dt.Rows)
                {
                    listacAlumnoMensualidades.Add(row2cAlumnoMensualidades(r));
                }
                return listacAlumnoMensualidades;
            }
            else return null;
        }

        /// <summary>
        /// Runs the caller's whole SELECT text as given. Each result row is converted by
        /// row2cAlumnoMensualidades, so a missing idPersona, idMensualidad or pagado column is
        /// reported once per row and left at its default.
        /// </summary>
        public static cAlumnoMensualidades[] BuscarMuchosSQL(string sel)
        {
            cAlumnoMensualidades[] arraycAlumnoMensualidades = null;
            int i = 0;
            SqlDataAdapter da;
            DataTable dt = new DataTable("AlumnoMensualidades");
            da = new SqlDataAdapter(sel, uConexion.cadena_conexion);
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                arraycAlumnoMensualidades = new cAlumnoMensualidades[dt.Rows.Count];
                foreach (DataRow r in dt.Rows)
                {
                    arraycAlumnoMensualidades[i] = row2cAlumnoMensualidades(r);
                    ++i;
                }
                return arraycAlumnoMensualidades;
            }
            else return null;
        }



        /// <summary>
        /// Loads every row of the table; returns null when the table is empty.
        /// </summary>
        public static cAlumnoMensualidades[] BuscarTodos()
        {
            cAlumnoMensualidades[] arraycAlumnoMensualidades = null;
            int i = 0;
            SqlDataAdapter da;
            DataTable dt = new DataTable("AlumnoMensualidades");
            string s = "SELECT * FROM AlumnoMensualidades";
            da = new SqlDataAdapter(s, uConexion.cadena_conexion);
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                arraycAlumnoMensualidades = new cAlumnoMensualidades[dt.Rows.Count];
                foreach (DataRow r in dt.Rows)
                {
                    arraycAlumnoMensualidades[i] = row2cAlumnoMensualidades(r);
                    ++i;
                }

                return arraycAlumnoMensualidades;
            }
            else return null;
        }




        /// <summary>
        /// Only HasRows is checked, so the query answers whether at least one row exists for the
        /// person without reading any row.
        /// </summary>
        public static bool existe(Int64 idPersona_)
        {
            bool existe = false;

            SqlConnection con = new SqlConnection(uConexion.cadena_conexion);
            string sel;

            sel = "SELECT * FROM AlumnoMensualidades WHERE (idPersona = " + idPersona_.ToString() + ")";

            // The connection is opened before the try, so a failure to open propagates to the
            // caller instead of being caught here.
            con.Open();
            try
            {
                SqlCommand com = new SqlCommand(sel, con);
                SqlDataReader dr = com.ExecuteReader();

                existe = dr.HasRows;
            }
            finally
            {
                con.Close();
            }

            return existe;
        }

        /// <summary>
        /// Acts as an upsert keyed on idPersona: the person's row is updated when one exists, and
        /// otherwise the call is handed to CrearDA.
        /// </summary>
        public static uRetorno CrearModificarDA(ref cAlumnoMensualidades cAlumnoMensualidades_)
        {
            string update;
            string select;

            uRetorno oRetorno = new uRetorno();
            SqlConnection con;
            SqlDataAdapter da;
            DataTable dt = new DataTable("TablecAlumnoMensualidades");
            con = new SqlConnection(uConexion.cadena_conexion);
            // top 1 loads a single row, and dt.Rows[0] is the row whose change triggers the
            // update.
            select = "SELECT top 1 * FROM AlumnoMensualidades WHERE (idPersona = " + cAlumnoMensualidades_.idPersona.ToString() + ")";

            da = new SqlDataAdapter(select, con);
            // AddWithKey also loads the table's key information into dt's schema, not just its
            // columns.
            da.MissingSchemaAction = MissingSchemaAction.AddWithKey;

            update = ""
            + " UPDATE AlumnoMensualidades"
            + " SET "
            + "  idPersona = @idPersona"
            + " , idMensualidad = @idMensualidad"
            + " , pagado = @pagado"
            + " WHERE (idPersona = @idPersona)"
            ;
            // The WHERE clause matches on idPersona, so the single UPDATE statement changes every
            // row that has this person id, not only the row that was loaded. Because SET writes
            // idPersona to its own value, the key cannot change here.
            da.UpdateCommand = new SqlCommand(update, con);

            // The parameters hold fixed values taken from the object when the call starts, not
            // values mapped from the DataTable row, so the statement writes the object's values.
            da.UpdateCommand.Parameters.AddWithValue("@idPersona", cAlumnoMensualidades_.idPersona);
            da.UpdateCommand.Parameters.AddWithValue("@idMensualidad", cAlumnoMensualidades_.idMensualidad);
            da.UpdateCommand.Parameters.AddWithValue("@pagado", cAlumnoMensualidades_.pagado);

            try
            {
                // Fill opens and closes con itself. A failure, for example a bad connection,
                // returns Correcto false before any write.
                da.Fill(dt);
            }
            catch (Exception E)
            {
                oRetorno.Correcto = false;
                oRetorno.Mensaje = "ERROR: " + E.Message;
                return oRetorno;
            }

            if (dt.Rows.Count == 0)
            {
                // CrearDA builds its own connection and its own adapter, so nothing from this
                // method is reused for the insert.
                return CrearDA(ref cAlumnoMensualidades_);
            }
            else
            {
                //se modifica el row en cuestion
                //Actualizamos la fija
                cAlumnoMensualidades2row(cAlumnoMensualidades_, dt.Rows[0]);
                try
                {
                    // Update runs UpdateCommand for the row changed above. Any database error
                    // lands in the catch and is returned as Correcto false with the exception
                    // message.
                    da.Update(dt);
                    dt.AcceptChanges();
                    oRetorno.Correcto = true;
                    oRetorno.Mensaje = "Actualizado correctamente cAlumnoMensualidades";
                    return oRetorno;
                }
                catch (Exception E)
                {
                    oRetorno.Correcto = false;
                    oRetorno.Mensaje = "ERROR cAlumnoMensualidades level: " + E.Message;
                    return oRetorno;
                }
                finally
                {
                    // Closing runs on both the success path and the error path.
                    con.Close();
                }
            }
        } // FIN DE ACTUALIZAR cAlumnoMensualidades

        /// <summary>
        /// Same load-and-update steps as CrearModificarDA, except that a person with no row is
        /// reported as an error instead of being inserted.
        /// </summary>
        public static uRetorno ModificarDA(ref cAlumnoMensualidades cAlumnoMensualidades_)
        {
            string update;
            string select;

            uRetorno oRetorno = new uRetorno();
            SqlConnection con;
            SqlDataAdapter da;
            DataTable dt = new DataTable("TablecAlumnoMensualidades");
            con = new SqlConnection(uConexion.cadena_conexion);
            select = "SELECT top 1 * FROM AlumnoMensualidades WHERE (idPersona = " + cAlumnoMensualidades_.idPersona.ToString() + ")";

            da = new SqlDataAdapter(select, con);
            da.MissingSchemaAction = MissingSchemaAction.AddWithKey;

            update = ""
            + " UPDATE AlumnoMensualidades"
            + " SET "
            + "  idPersona = @idPersona"
            + " , idMensualidad = @idMensualidad"
            + " , pagado = @pagado"
            + " WHERE (idPersona = @idPersona)"
            ;
            da.UpdateCommand = new SqlCommand(update, con);

            da.UpdateCommand.Parameters.AddWithValue("@idPersona", cAlumnoMensualidades_.idPersona);
            da.UpdateCommand.Parameters.AddWithValue("@idMensualidad", cAlumnoMensualidades_.idMensualidad);
            da.UpdateCommand.Parameters.AddWithValue("@pagado", cAlumnoMensualidades_.pagado);

            try
            {
                da.Fill(dt);
            }
            catch (Exception E)
            {
                oRetorno.Correcto = false;
                oRetorno.Mensaje = "ERROR: " + E.Message;
                return oRetorno;
            }

            // This is the only difference from CrearModificarDA: no matching row returns Correcto
            // false with a "does not exist" message.
            if (dt.Rows.Count == 0)
            {
                oRetorno.Correcto = false;
                oRetorno.Mensaje = "ERROR: El Registro No Existe ";
                return oRetorno;
            }
            else
            {
                //se modifica el row en cuestion
                //Actualizamos la fija
                cAlumnoMensualidades2row(cAlumnoMensualidades_, dt.Rows[0]);

                try
                {
                    da.Update(dt);
                    dt.AcceptChanges();
                    oRetorno.Correcto = true;
                    oRetorno.Mensaje = "Actualizado correctamente cAlumnoMensualidades";
                    return oRetorno;
                }
                catch (Exception E)
                {
                    oRetorno.Correcto = false;
                    oRetorno.Mensaje = "ERROR cAlumnoMensualidades level: " + E.Message;
                    return oRetorno;
                }
                finally
                {
                    con.Close();
                }
            }
        } // FIN DE ACTUALIZAR cAlumnoMensualidades

        /// <summary>
        /// Inserts the object as a new row. No existence check is made first, so a failure of the
        /// INSERT, such as a key constraint violation, is returned as Correcto false with the
        /// database message.
        /// </summary>
        public static uRetorno CrearDA(ref cAlumnoMensualidades cAlumnoMensualidades_)
        {
            string insert;
            string select;

            uRetorno oRetorno = new uRetorno();
            SqlConnection con;
            SqlDataAdapter da;
            DataTable dt = new DataTable("TableAlumnoMensualidades");
            con = new SqlConnection(uConexion.cadena_conexion);
            // top 0 returns no rows, only the schema, so dt gets the table's columns and key and a
            // new row can be built to match.
            select = "SELECT top 0 * FROM AlumnoMensualidades WHERE (idPersona = " + cAlumnoMensualidades_.idPersona.ToString() + ")";
            da = new SqlDataAdapter(select, con);
            da.MissingSchemaAction = MissingSchemaAction.AddWithKey;

            insert = ""
            + "INSERT INTO AlumnoMensualidades"
            + "("
            + " idPersona"
            + ", idMensualidad"
            + ", pagado"
            + ")"
            + " VALUES"
            + "("
            + " @idPersona"
            + ", @idMensualidad"
            + ", @pagado"
            + ");"
            ;
            // INSERT parameters take their values from the object, just as the UPDATE parameters
            // do in the modify methods.
            da.InsertCommand = new SqlCommand(insert, con);

            da.InsertCommand.Parameters.AddWithValue("@idPersona", cAlumnoMensualidades_.idPersona);
            da.InsertCommand.Parameters.AddWithValue("@idMensualidad", cAlumnoMensualidades_.idMensualidad);
            da.InsertCommand.Parameters.AddWithValue("@pagado", cAlumnoMensualidades_.pagado);

            try
            {
                da.Fill(dt);
            }
            catch (Exception E)
            {
                oRetorno.Correcto = false;
                oRetorno.Mensaje = "ERROR: " + E.Message;
                return oRetorno;
            }

            //se crea un nuevo row
            DataRow dr;
            // NewRow creates a detached row with the table's columns. Adding it to dt marks it
            // Added, which makes Update run InsertCommand.
            dr = dt.NewRow();
            cAlumnoMensualidades2row(cAlumnoMensualidades_, dr);

            //se aniade el nuevo row a la tabla
            dt.Rows.Add(dr);

            try
            {
                da.Update(dt);
                dt.AcceptChanges();
                oRetorno.Correcto = true;
                oRetorno.Mensaje = "Creado correctamente cAlumnoMensualidades";
                return oRetorno;
            }
            catch (Exception E)
            {
                oRetorno.Correcto = false;
                oRetorno.Mensaje = "ERROR cAlumnoMensualidades level: " + E.Message;
                return oRetorno;
            }
            finally
            {
                con.Close();
            }
        } // FIN DE CREAR cAlumnoMensualidades

        /// <summary>
        /// Loads the person's row so that the adapter can issue the delete. The DELETE statement
        /// matches on idPersona, so every row that has this person id is removed.
        /// </summary>
        public static uRetorno Borrar(ref cAlumnoMensualidades cAlumnoMensualidades_)
        {
            string delete;
            string select;

            uRetorno oRetorno = new uRetorno();
            SqlConnection con;
            SqlDataAdapter da;
            DataTable dt = new DataTable("TablecAlumnoMensualidades");
            con = new SqlConnection(uConexion.cadena_conexion);
            select = "SELECT top 1 * FROM AlumnoMensualidades WHERE (idPersona = " + cAlumnoMensualidades_.idPersona.ToString() + ")" ;

            da = new SqlDataAdapter(select, con);
            da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            delete = ""
            + "DELETE From AlumnoMensualidades "
              + " WHERE (idPersona = @idPersona)"
            ;
            da.DeleteCommand = new SqlCommand(delete, con);
            
            // This parameter is bound to the source column idPersona, so its value comes from the
            // deleted row rather than from the object. For example, a loaded row with idPersona 42
            // produces DELETE ... WHERE idPersona = 42.
            da.DeleteCommand.Parameters.Add("@idPersona", SqlDbType.BigInt, 8, "idPersona");

            try
            {
                da.Fill(dt);

                // This return inside the try skips Update entirely, so no statement is sent when
                // the person has no row.
                if (dt.Rows.Count == 0)
                {
                    oRetorno.Correcto = false;
                    oRetorno.Mensaje = "ERROR El Registro no Existe ";
                    return oRetorno;
                }
                // Delete only marks the row as Deleted. The DeleteCommand runs later, inside
                // da.Update.
                dt.Rows[0].Delete();
            }
            catch (Exception E)
            {
                oRetorno.Correcto = false;
                oRetorno.Mensaje = "ERROR: " + E.Message;
                return oRetorno;
            }

            try
            {
                da.Update(dt);
                dt.AcceptChanges();
                oRetorno.Correcto = true;
                oRetorno.Mensaje = "Registro cAlumnoMensualidades eliminado correctamente";
                return oRetorno;
            }
            catch (Exception E)
            {
                oRetorno.Correcto = false;
                oRetorno.Mensaje = "ERROR cAlumnoMensualidades level: " + E.Message;
                return oRetorno;
            }
            finally
            {
                con.Close();
            }
        }// FIN DE  cAlumnoMensualidades

        /// <summary>
        /// The highest idPersona of the table plus one, or 1 when the table is empty; idPersona_ is
        /// not part of the query.
        /// </summary>
        public static Int64 devolverNuevoIdcAlumnoMensualidades(Int64 idPersona_)
        {
            // Stays 1 when the table has no rows.
            Int64 idPersona = 1;

            using (SqlConnection conexion = new SqlConnection(uConexion.cadena_conexion))
            {
                // Descending order with top 1 reads the largest idPersona. For example, if the
                // largest value is 41, the method returns 42.
                string sel = "SELECT top 1 idPersona FROM AlumnoMensualidades order by idPersona desc ";

                conexion.Open();
                SqlCommand com = new SqlCommand(sel, conexion);

                SqlDataReader dr = com.ExecuteReader();
                if (dr.HasRows)
                {
                    dr.Read();
                    idPersona = Convert.ToInt64(dr["idPersona"]) + 1;
                }
                else idPersona = 1;
                conexion.Close();
            }

            return idPersona;


        }// FIN DE devolverNuevoIdcAlumnoMensualidades

        /// <summary>
        /// WPF ComboBox and ListBox show an item's ToString() when no template or display path is
        /// set. Items added by the loaders below therefore appear as their idPersona.
        /// </summary>
        public override string ToString()
        {
            return _idPersona.ToString();
        }


        /// <summary>
        /// DBNull columns become 0 or false. The first row that fails conversion stops the loop:
        /// items already added stay in the combo, the error is passed to uComun.mensaje_error, and
        /// the method returns false.
        /// </summary>
        public static bool cargar_Combo_from_DataROW(ref ComboBox combo, DataRow[] datarows)
        {
            try
            {
                foreach (DataRow r in datarows)
                {
                    combo.Items.Add(new cAlumnoMensualidades((r["idPersona"] is DBNull ? 0 : Convert.ToInt64(r["idPersona"])),
                    (r["idMensualidad"] is DBNull ? 0 : Convert.ToInt32(r["idMensualidad"])),
                    (r["pagado"] is DBNull ? false : Convert.ToBoolean(r["pagado"])))
                    );
                }
            }
            catch (Exception e)
            {
                uComun.mensaje_error(e, cComun.enumClase.cAlumnoMensualidades, xCore.xComun.enum_errores.PROPIEDAD, "cargar_Combo_from_DataROW");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null array adds nothing; otherwise each object is added as it is, in array order.
        /// </summary>
        public static void cargar_Combo_from_ARRAY(ref ComboBox combo, cAlumnoMensualidades[] array_)
        {
            if (array_ != null)
            {
                foreach (cAlumnoMensualidades o in array_)
                {
                    combo.Items.Add(o);
                }
            }
        }


        /// <summary>
        /// ListBox overload with the same name as the ComboBox loader. It has no DBNull handling,
        /// so a DBNull value makes Convert throw. The method then returns false without reporting
        /// anything, and items added before the failure stay in the list.
        /// </summary>
        public static bool cargar_Combo_from_DataROW(ref ListBox lista, DataRow[] datarows)
        {
            try
            {
                foreach (DataRow r in datarows)
                {
                    lista.Items.Add(new cAlumnoMensualidades(Convert.ToInt64(r["idPersona"]),
                    Convert.ToInt32(r["idMensualidad"]),
                    Convert.ToBoolean(r["pagado"]))
                    );
                }

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike cargar_Combo_from_ARRAY, this has no null check, so array_ must not be null or
        /// foreach throws NullReferenceException.
        /// </summary>
        public static void cargar_Lista_from_ARRAY(ref ListBox lista, cAlumnoMensualidades[] array_)
        {
            foreach (cAlumnoMensualidades o in array_)
            {
                lista.Items.Add(o);
            }
        }

        /// <summary>
        /// Linear search that returns the index of the first item with this idPersona, or -1. Every
        /// item must be a cAlumnoMensualidades, or the cast throws InvalidCastException.
        /// </summary>
        public static int DevolverComboLISTindex(ref ComboBox combo, Int64 idPersona_)
        {
            cAlumnoMensualidades ocAlumnoMensualidades;

            for (int i = 0; i < combo.Items.Count; i++)
            {
                ocAlumnoMensualidades = (cAlumnoMensualidades)combo.Items[i];
                if (ocAlumnoMensualidades.idPersona == idPersona_) return i;
            }
            return -1;
        }


        /// <summary>
        /// Same search as DevolverComboLISTindex over a ListBox, with the same rule that every item
        /// must be a cAlumnoMensualidades.
        /// </summary>
        public static int DevolverListLISTindex(ref ListBox lista, Int64 idPersona_)
        {
            cAlumnoMensualidades ocAlumnoMensualidades;

            for (int i = 0; i < lista.Items.Count; i++)
            {
                ocAlumnoMensualidades = (cAlumnoMensualidades)lista.Items[i];
                if (ocAlumnoMensualidades.idPersona == idPersona_) return i;
            }
            return -1;
        }

        /// <summary>
        /// Column widths scale with factor. For example, factor 10 gives 80 for idPersona and 40
        /// for idMensualidad, while the checkbox column stays at 25. The bindings use property
        /// names, so the grid's items must be cAlumnoMensualidades objects.
        /// </summary>
        public static void gridAdjust(ref DataGrid grid, int factor)
        {
            DataGridTextColumn column;
            DataGridCheckBoxColumn column_ch;

            column = new DataGridTextColumn();
            column.Header = "idPersona";
            column.Width = factor * 8;
            // Only the key column is read-only; idMensualidad and pagado can be edited in the grid
            // through their bindings.
            column.IsReadOnly = true;
            column.Binding = new Binding("idPersona");
            grid.Columns.Add(column);

            column = new DataGridTextColumn();
            column.Header = "idMensualidad";
            column.Width = factor * 4;
            column.Binding = new Binding("idMensualidad");
            grid.Columns.Add(column);

            column_ch = new DataGridCheckBoxColumn();
            column_ch.Header = "pagado";
            column_ch.Width = 25;
            column_ch.Binding = new Binding("pagado");
            grid.Columns.Add(column_ch);
        }

        public static cAlumnoMensualidades gridRowTOcAlumnoMensualidades(DataGridRow row)
        {
            // The cast throws InvalidCastException if the row is bound to any other type.
            return (cAlumnoMensualidades)row.Item;
        }

        public static object[] cAlumnoMensualidadesTOparamList(ref cAlumnoMensualidades icAlumnoMensualidades)
        {
            // The array order matches the integer indexer: 0 is idPersona, 1 is idMensualidad and
            // 2 is pagado.
            object[] paramList = new object[3];
            paramList[0] = icAlumnoMensualidades.idPersona;
            paramList[1] = icAlumnoMensualidades.idMensualidad;
            paramList[2] = icAlumnoMensualidades.pagado;

            return paramList;
        }

        public Boolean existePropiedad(string nombrePropiedad_)
        {
            // GetProperties returns the public properties, including the two indexers, which
            // reflection names "Item". So "Item" also returns true. The comparison is
            // case-sensitive.
            if (Array.Exists(this.GetType().GetProperties(), p => p.Name == nombrePropiedad_)) return true;
            else return false;
        }

        #endregion
    }
}
