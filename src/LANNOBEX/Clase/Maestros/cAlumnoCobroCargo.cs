/*
 * Maps entries of the AlumnoCobroCargo table to objects keyed by mandt and idCobroCargo, and
 * computes a person's pending debt from them. Reads fill a DataTable through a SqlDataAdapter and
 * convert each row with row2cAlumnoCobroCargo. Writes take one of two routes, and each reports its
 * outcome in a uRetorno. The first loads the target row, copies the object into it with
 * cAlumnoCobroCargo2row and lets the adapter run its UPDATE, INSERT or DELETE command; the second
 * runs a parameterized command inside a serializable transaction. Other static helpers fill WPF
 * ComboBox, ListBox and DataGrid controls with these objects. The debt methods first load the
 * dependent into a private field, then subtract the stored balance from TotalAcumulado from the
 * sum of monthly charges that calcularCargosVirtuales builds in memory, so the instance methods
 * that read that field need it set beforehand.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Controls;

using xCore;
using System.Collections.Generic;
using System.Linq;
using ERP.Clase.Maestros;

namespace ERP.LANNOBEX.Clase.Maestros
{
	/// <summary>
	/// Each instance is one entry of the AlumnoCobroCargo table. Besides the stored columns it
	/// caches two cuAlumno lookups that the name getters and the debt methods read, so an instance
	/// used for debt work must first pass through one of the methods that load them.
	/// </summary>
	public class cAlumnoCobroCargo
    {
//----------------------------------------------------------------------------------INICIO declaracion variables
		#region Variables
		private short _mandt;
		/// <summary>
		/// Second half of the key. The database assigns it as an identity on insert; CrearID reads
		/// the new value back into the object, while CrearDA leaves it as it was. Charges built in
		/// memory by calcularCargosVirtuales carry -1 here.
		/// </summary>
		private long _idCobroCargo;
		private DateTime _fechaCobroCargo;
		/// <summary>
		/// Person the entry belongs to. TotalAcumulado and BuscarMuchosListByIdPersona select by
		/// this column without filtering on mandt.
		/// </summary>
		private long _idPersona;
		/// <summary>
		/// Person who pays. construirCargoAlumnoVacio and calcularTotalPendienteDeCobro fill it
		/// from the dependent's getIdPagador, and getNombrePagador looks it up when _pagador is not
		/// loaded.
		/// </summary>
		private long _idPagador;
		/// <summary>
		/// Passed to ajuste_String2Row with length 1 when copied into a DataRow; generated charges
		/// set it to "C".
		/// </summary>
		private string _tipoCobroCargo;
		/// <summary>
		/// TotalAcumulado adds this amount (importeHaber minus importeDebe).
		/// calcularTotalPendienteDeCobro stores the computed debt here.
		/// </summary>
		private decimal _importeHaber;
		/// <summary>
		/// TotalAcumulado subtracts this amount. Generated monthly charges put the tariff here and
		/// leave importeHaber at 0, so their importeDebe minus importeHaber equals the tariff.
		/// </summary>
		private decimal _importeDebe;
		/// <summary>
		/// Passed to ajuste_String2Row with 35 when copied into a DataRow, the same multiple that
		/// gridAdjust uses for this column's width.
		/// </summary>
		private string _concepto;
		/// <summary>
		/// Free text. Unlike the other string columns, it is copied into a DataRow without going
		/// through ajuste_String2Row.
		/// </summary>
		private string _observaciones;
		/// <summary>
		/// The charge-building methods copy this from the payer's bank account; it is passed to
		/// ajuste_String2Row with 34 when written to a row.
		/// </summary>
		private string _IBAN;

        /// <summary>
        /// Dependent loaded by calcularMontoDeudaActual(idPersona_...), construirCargoAlumnoVacio
        /// and both calcularTotalPendienteDeCobro overloads. TotalAcumulado and the instance
        /// calcularCargosVirtuales overloads dereference it, so it must be set before they run. It
        /// is never written to the table.
        /// </summary>
        private cuAlumno _dependiente;
        /// <summary>
        /// Payer, loaded through the dependent's getIdPagador. When it has a Persona,
        /// getNombrePagador reads the name from it instead of querying. It is never written to the
        /// table.
        /// </summary>
        private cuAlumno _pagador;

        /// <summary>
        /// Plain pass-through properties. The string indexer setter writes the same backing fields,
        /// so both paths see one value.
        /// </summary>
        public short mandt { get => _mandt; set => _mandt = value; }
        public long idCobroCargo { get => _idCobroCargo; set => _idCobroCargo = value; }
        public DateTime fechaCobroCargo { get => _fechaCobroCargo; set => _fechaCobroCargo = value; }
        public long idPersona { get => _idPersona; set => _idPersona = value; }
        public long idPagador { get => _idPagador; set => _idPagador = value; }
        public string tipoCobroCargo { get => _tipoCobroCargo; set => _tipoCobroCargo = value; }
        public decimal importeHaber { get => _importeHaber; set => _importeHaber = value; }
        public decimal importeDebe { get => _importeDebe; set => _importeDebe = value; }
        public string concepto { get => _concepto; set => _concepto = value; }
        public string observaciones { get => _observaciones; set => _observaciones = value; }
        public string IBAN { get => _IBAN; set => _IBAN = value; }

        #endregion
//----------------------------------------------------------------------------------FIN declaracion variables


//----------------------------------------------------------------------------------INICIO propiedades
		#region Indice
        public string this[int index]
        {
            get
            {
				// Positional access in the same order as the constructor and
				// cAlumnoCobroCargoTOparamList. Out-of-range indexes and null string fields give an
				// empty string.
				if(index == 0) { return mandt.ToString(); }
				else if(index == 1) { return idCobroCargo.ToString(); }
				else if(index == 2) { return fechaCobroCargo.ToString(); }
				else if(index == 3) { return idPersona.ToString(); }
				else if(index == 4) { return idPagador.ToString(); }
				else if(index == 5) { return tipoCobroCargo == null ? "" : tipoCobroCargo; }
				else if(index == 6) { return importeHaber.ToString(); }
				else if(index == 7) { return importeDebe.ToString(); }
				else if(index == 8) { return concepto == null ? "" : concepto; }
				else if(index == 9) { return observaciones == null ? "" : observaciones; }
				else if(index == 10){ return IBAN == null ? "" : IBAN; }
                else return "";
            }
        }
        /// <summary>
        /// Looks a value up by exact, case-sensitive property name and returns it boxed. A string
        /// field holding null returns null, while an unknown name returns an empty string, so
        /// callers can tell the two apart.
        /// </summary>
        public object this[string index]
        {
            get
            {
				if(index == "mandt"){ return mandt; }
				else if(index == "idCobroCargo"){ return idCobroCargo; }
				else if(index == "fechaCobroCargo"){ return fechaCobroCargo; }
				else if(index == "idPersona"){ return idPersona; }
				else if(index == "idPagador"){ return idPagador; }
				else if(index == "tipoCobroCargo"){ return tipoCobroCargo; }
				else if(index == "importeHaber"){ return importeHaber; }
				else if(index == "importeDebe"){ return importeDebe; }
				else if(index == "concepto"){ return concepto; }
				else if(index == "observaciones"){ return observaciones; }
				else if(index == "IBAN"){ return IBAN; }
                else return "";
            }
            // The casts unbox, so the boxed type must match exactly. Assigning a boxed int to
            // "idPersona" throws InvalidCastException while 5L works; the same holds for short
            // with "mandt" and decimal with the amounts. Unknown names are ignored without error.
            set
            {
				if(index == "mandt"){ _mandt = (short)value; }
				else if(index == "idCobroCargo"){ _idCobroCargo = (long)value; }
				else if(index == "fechaCobroCargo"){ _fechaCobroCargo = (DateTime)value; }
				else if(index == "idPersona"){ _idPersona = (long)value; }
				else if(index == "idPagador"){ _idPagador = (long)value; }
				else if(index == "tipoCobroCargo"){ _tipoCobroCargo = (string)value; }
				else if(index == "importeHaber"){ _importeHaber = (decimal)value; }
				else if(index == "importeDebe"){ _importeDebe = (decimal)value; }
				else if(index == "concepto"){ _concepto = (string)value; }
				else if(index == "observaciones"){ _observaciones = (string)value; }
				else if(index == "IBAN"){ _IBAN = (string)value; }
            }
        }
		#endregion
//----------------------------------------------------------------------------------FIN propiedades

//----------------------------------------------------------------------------------INICIO constructores
		#region Constructores
		public cAlumnoCobroCargo()
        {
			// Only mandt is set, from the configured value. The other fields keep their defaults:
			// 0, DateTime.MinValue or null.
			_mandt = uSistema.coreConfig.Mandt;
		}
		/// <summary>
		/// Key-only form; calcularCargosVirtuales passes -1 to mark charges that exist only in
		/// memory.
		/// </summary>
		public cAlumnoCobroCargo(short mandt_,long idCobroCargo_)
        {
			_mandt = mandt_;
			_idCobroCargo = idCobroCargo_;
		}
		/// <summary>
		/// Argument order matches the int indexer and cAlumnoCobroCargoTOparamList;
		/// cargar_Combo_from_DataROW passes row columns in this order.
		/// </summary>
		public cAlumnoCobroCargo(
		short mandt_,long idCobroCargo_,DateTime fechaCobroCargo_,long idPersona_,long idPagador_,string tipoCobroCargo_,decimal importeHaber_,decimal importeDebe_,string concepto_,string observaciones_,string IBAN_)
        {
			_mandt = mandt_;
			_idCobroCargo = idCobroCargo_;
			_fechaCobroCargo = fechaCobroCargo_;
			_idPersona = idPersona_;
			_idPagador = idPagador_;
			_tipoCobroCargo = tipoCobroCargo_;
			_importeHaber = importeHaber_;
			_importeDebe = importeDebe_;
			_concepto = concepto_;
			_observaciones = observaciones_;
			_IBAN = IBAN_;
		}
		#endregion
//----------------------------------------------------------------------------------FIN constructores

//----------------------------------------------------------------------------------INICIO Metodos Privados
		#region Metodos Privados

        /// <summary>
        /// Lee DataRow y lo pasa a cAlumnoCobroCargo
        /// </summary>
        /// <param name="r">DataRow</param>
        /// <returns></returns>
		private static cAlumnoCobroCargo row2cAlumnoCobroCargo(DataRow r)
        {
            // Starting from the parameterless constructor means a DBNull column leaves its field
            // at the default, and a null mandt keeps the configured value.
            cAlumnoCobroCargo o = new cAlumnoCobroCargo();

			// Each column is read in its own try block. A missing column makes the DataRow indexer
			// throw ArgumentException, and a bad value makes the conversion fail; either is
			// reported through uComun.mensaje_error with the column name and the field keeps its
			// default. The remaining columns are still read, so an object comes back even for a
			// row with none of these columns.
			try
			{
			      if(r["mandt"] != System.DBNull.Value) o.mandt = Convert.ToInt16(r["mandt"]);
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"mandt");
			}

			try
			{
			      if(r["idCobroCargo"] != System.DBNull.Value) o.idCobroCargo = Convert.ToInt64(r["idCobroCargo"]);
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"idCobroCargo");
			}

			try
			{
			      if(r["fechaCobroCargo"] != System.DBNull.Value) o.fechaCobroCargo = Convert.ToDateTime(r["fechaCobroCargo"]);
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"fechaCobroCargo");
			}

			try
			{
			      if(r["idPersona"] != System.DBNull.Value) o.idPersona = Convert.ToInt64(r["idPersona"]);
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"idPersona");
			}

			try
			{
			      if(r["idPagador"] != System.DBNull.Value) o.idPagador = Convert.ToInt64(r["idPagador"]);
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"idPagador");
			}

			try
			{
			      // Strings are trimmed on read, so padded values come back without surrounding
			      // spaces. DBNull leaves null, which the write paths turn back into DBNull.
			      if(r["tipoCobroCargo"] != System.DBNull.Value) o.tipoCobroCargo = Convert.ToString(r["tipoCobroCargo"]).Trim();
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"tipoCobroCargo");
			}

			try
			{
			      if(r["importeHaber"] != System.DBNull.Value) o.importeHaber = Convert.ToDecimal(r["importeHaber"]);
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"importeHaber");
			}

			try
			{
			      if(r["importeDebe"] != System.DBNull.Value) o.importeDebe = Convert.ToDecimal(r["importeDebe"]);
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"importeDebe");
			}

			try
			{
			      if(r["concepto"] != System.DBNull.Value) o.concepto = Convert.ToString(r["concepto"]).Trim();
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"concepto");
			}

			try
			{
			      if(r["observaciones"] != System.DBNull.Value) o.observaciones = Convert.ToString(r["observaciones"]).Trim();
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"observaciones");
			}

			try
			{
			      if(r["IBAN"] != System.DBNull.Value) o.IBAN = Convert.ToString(r["IBAN"]).Trim();
			}
			catch(Exception ex)
			{
			      uComun.mensaje_error(ex.ToString(), cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"IBAN");
			}

			return o;
		}
        /// <summary>
		/// Lee cAlumnoCobroCargo y la pasa a DataRow
		/// </summary>
		/// <param name="ocAlumnoCobroCargo">AlumnoCobroCargo</param>
		/// <param name="r">DataRow</param>
		/// <returns></returns>
		private static void cAlumnoCobroCargo2row(cAlumnoCobroCargo ocAlumnoCobroCargo, DataRow r)
        {
			// Overwrites every column of the row, key columns included. Three string columns go
			// through xComun.ajuste_String2Row with lengths 1, 35 and 34; observaciones and the
			// non-string values are assigned unchanged.
			r["mandt"] = ocAlumnoCobroCargo.mandt;
			r["idCobroCargo"] = ocAlumnoCobroCargo.idCobroCargo;
			r["fechaCobroCargo"] = ocAlumnoCobroCargo.fechaCobroCargo;
			r["idPersona"] = ocAlumnoCobroCargo.idPersona;
			r["idPagador"] = ocAlumnoCobroCargo.idPagador;
			r["tipoCobroCargo"] = xComun.ajuste_String2Row(ocAlumnoCobroCargo.tipoCobroCargo,1);
			r["importeHaber"] = ocAlumnoCobroCargo.importeHaber;
			r["importeDebe"] = ocAlumnoCobroCargo.importeDebe;
			r["concepto"] = xComun.ajuste_String2Row(ocAlumnoCobroCargo.concepto,35);
			r["observaciones"] = ocAlumnoCobroCargo.observaciones;
			r["IBAN"] = xComun.ajuste_String2Row(ocAlumnoCobroCargo.IBAN,34);
		}
		#endregion
//----------------------------------------------------------------------------------FIN Metodos Privados

//----------------------------------------------------------------------------------INICIO Metodos de busqueda y comprobación de existencia
		#region Metodos instancia clase

        /// <summary>
        /// Busca en la BBDD el cAlumnoCobroCargo con los campos de la PK
        /// </summary>
        /// <param name="mandt_"></param>
        /// <param name="idCobroCargo_"></param>
        /// <returns>cAlumnoCobroCargo</returns>
		public static cAlumnoCobroCargo Buscar(short mandt_,long idCobroCargo_)
		{
			// Returns null when the key has no row; otherwise returns the object built from the
			// first row.
			cAlumnoCobroCargo o = null;

			SqlDataAdapter da;
			DataTable dataTable = new DataTable("AlumnoCobroCargo");
			// Both key values are numeric and are written into the SQL text with ToString.
			string select = "SELECT * FROM AlumnoCobroCargo WHERE (mandt = " + mandt_.ToString() + " and idCobroCargo = " + idCobroCargo_.ToString() + ")";
			da = new SqlDataAdapter(select, uConexion.cadena_conexion);
			da.Fill(dataTable); 
			//-----------------------------------
			if (dataTable.Rows.Count > 0)
			{
				o = row2cAlumnoCobroCargo(dataTable.Rows[0]);
			}
			return o;
		}

		/// <summary>
		/// Selects by idCobroCargo alone, so rows of any mandt can match, and only the first row
		/// the server returns is used.
		/// </summary>
		public static cAlumnoCobroCargo Buscar(long idCobroCargo_)
		{
			cAlumnoCobroCargo o = null;

			SqlDataAdapter da;
			DataTable dataTable = new DataTable("AlumnoCobroCargo");
			string select = "SELECT * FROM AlumnoCobroCargo WHERE ( idCobroCargo = " + idCobroCargo_.ToString() + " )";
			da = new SqlDataAdapter(select, uConexion.cadena_conexion);
			da.Fill(dataTable);
			//-----------------------------------
			if (dataTable.Rows.Count > 0)
			{
				o = row2cAlumnoCobroCargo(dataTable.Rows[0]);
			}
			return o;
		}

		/// <summary>
		/// Same filter as Buscar, but every matching row is returned. An empty result gives null
		/// rather than an empty array, so callers must test for null before iterating.
		/// </summary>
		public static cAlumnoCobroCargo[] BuscarMuchos(short mandt_,long idCobroCargo_)
		{
			cAlumnoCobroCargo[] array = null;
			int i = 0;

			SqlDataAdapter da;
			DataTable dataTable = new DataTable("AlumnoCobroCargo");
			string select = "SELECT * FROM AlumnoCobroCargo WHERE (mandt = " + mandt_.ToString() + " and idCobroCargo = " + idCobroCargo_.ToString() + ")";
			da = new SqlDataAdapter(select, uConexion.cadena_conexion);
			da.Fill(dataTable);
			//-----------------------------------
			if (dataTable.Rows.Count > 0)
			{
				// The array is sized to the row count, and i tracks the next free slot.
				array = new cAlumnoCobroCargo[dataTable.Rows.Count]; 
				foreach(DataRow r in dataTable.Rows)
				{ 
					array[i] = row2cAlumnoCobroCargo(r);
					i++;
				} 
				return array;
			}
			else return null;
		}

		/// <summary>
		/// List form of BuscarMuchos; it also returns null, not an empty list, when nothing
		/// matches.
		/// </summary>
		public static List<cAlumnoCobroCargo> BuscarMuchosList(short mandt_,long idCobroCargo_)
		{
			List<cAlumnoCobroCargo> l = null;

			SqlDataAdapter da;
			DataTable dataTable = new DataTable("AlumnoCobroCargo");
			string select = "SELECT * FROM AlumnoCobroCargo WHERE (mandt = " + mandt_.ToString() + " and idCobroCargo = " + idCobroCargo_.ToString() + ")";
			da = new SqlDataAdapter(select, uConexion.cadena_conexion);
			da.Fill(dataTable);
			//-----------------------------------
			if (dataTable.Rows.Count > 0)
			{
				l = new List<cAlumnoCobroCargo>();
				foreach(DataRow r in dataTable.Rows)
				{
					l.Add(row2cAlumnoCobroCargo(r));
				}
				return l;
			}
			else return null;
		}
		
		/// <summary>
		/// Runs the caller's SQL text as given. Any column that row2cAlumnoCobroCargo expects but
		/// the query leaves out is reported once per row and left at its default. Returns null when
		/// there are no rows.
		/// </summary>
		public static cAlumnoCobroCargo[] BuscarMuchosSQL(string sel)
		{
			cAlumnoCobroCargo[] array = null;
			int i = 0;

			SqlDataAdapter da;
			DataTable dataTable = new DataTable("AlumnoCobroCargo");
			da = new SqlDataAdapter(sel, uConexion.cadena_conexion);
			da.Fill(dataTable);
			//-----------------------------------
			if (dataTable.Rows.Count > 0)
			{
				array = new cAlumnoCobroCargo[dataTable.Rows.Count]; 
				foreach(DataRow r in dataTable.Rows)
				{ 
					array[i] = row2cAlumnoCobroCargo(r);
					i++;
				} 
				return array;
			}
			else return null;
		}

		/// <summary>
		/// Reads the whole table across every mandt; null when it is empty.
		/// </summary>
		public static cAlumnoCobroCargo[] BuscarTodos()
		{
			cAlumnoCobroCargo[] array = null;
			int i = 0;

			SqlDataAdapter da;
			DataTable dataTable = new DataTable("AlumnoCobroCargo");
			string select = "SELECT * FROM AlumnoCobroCargo";
			da = new SqlDataAdapter(select, uConexion.cadena_conexion);
			da.Fill(dataTable);
			//-----------------------------------
			if (dataTable.Rows.Count > 0)
			{
				array = new cAlumnoCobroCargo[dataTable.Rows.Count]; 
				foreach(DataRow r in dataTable.Rows)
				{ 
					array[i] = row2cAlumnoCobroCargo(r);
					i++;
				} 
				return array;
			}
			else return null;
		}

		/// <summary>
		/// Only HasRows is checked; no row is turned into an object.
		/// </summary>
		public static bool existe(short mandt_,long idCobroCargo_)
		{
			bool b = false;
			SqlConnection dataConnection = new SqlConnection(uConexion.cadena_conexion);

			string select = "SELECT * FROM AlumnoCobroCargo WHERE (mandt = " + mandt_.ToString() + " and idCobroCargo = " + idCobroCargo_.ToString() + ")";
			// Open is outside the try, so a failed Open propagates without reaching Close. Once
			// the connection is open, the finally closes it even if the command throws.
			dataConnection.Open();
			try
			{
				SqlCommand dataCommand = new SqlCommand(select, dataConnection);
				SqlDataReader dataReader = dataCommand.ExecuteReader();
				b=dataReader.HasRows;
			}
			finally
			{
				dataConnection.Close();
			}

			return b;
		}
		#endregion
		#region Metodos de clase

        /// <summary>
        /// Salva si existe hace el update y sino hace un insert
        /// </summary>
        /// <param name="cAlumnoCobroCargo_"></param>
        /// <returns></returns>
		public static uRetorno CrearModificarDA(ref cAlumnoCobroCargo cAlumnoCobroCargo_)
		{
			// Updates or inserts through a DataAdapter. It loads the row for the object's key,
			// hands over to CrearDA when there is none, and otherwise copies the object into the
			// loaded row so that Update runs the UPDATE built below. The update parameters take
			// their values from the object now, with no SourceColumn mapping, so the statement
			// sends the object's values rather than the row's.
			string updateSql;
			string strsel;
			
			uRetorno result = new uRetorno();
		
			//-----------------------------------
			SqlConnection dataConnection;
			SqlDataAdapter da;
			DataTable dataTable = new DataTable("TablecAlumnoCobroCargo");
			dataConnection = new SqlConnection(uConexion.cadena_conexion);
			// top 1 limits the load to one row. AddWithKey brings in the primary-key schema so the
			// loaded row can be tracked for the update.
			strsel = "SELECT top 1 * FROM AlumnoCobroCargo WHERE (mandt = " + cAlumnoCobroCargo_.mandt.ToString() + " and idCobroCargo = " + cAlumnoCobroCargo_.idCobroCargo.ToString() + ")";
			da = new SqlDataAdapter(strsel, dataConnection);
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			//======================================================================================= UPDATE
			updateSql = "UPDATE AlumnoCobroCargo SET ";
			updateSql += " mandt = @mandt,";
            updateSql += " idCobroCargo = @idCobroCargo,";
			updateSql += " fechaCobroCargo = @fechaCobroCargo,";
            updateSql += " idPersona = @idPersona,";
            updateSql += " idPagador = @idPagador,";
            updateSql += " tipoCobroCargo = @tipoCobroCargo,";
            updateSql += " importeHaber = @importeHaber,";
            updateSql += " importeDebe = @importeDebe,";
            updateSql += " concepto = @concepto,";
            updateSql += " observaciones = @observaciones,";
            updateSql += " IBAN = @IBAN";
			// The WHERE uses the same @mandt and @idCobroCargo as the SET list, so the key columns
			// are rewritten with their own values.
			updateSql += " WHERE (mandt = @mandt and idCobroCargo = @idCobroCargo)";
			da.UpdateCommand = new SqlCommand(updateSql, dataConnection);
			// AddWithValue infers each SQL type from the .NET value: short as smallint, long as
			// bigint, DateTime as datetime, decimal as decimal.
			da.UpdateCommand.Parameters.AddWithValue("@mandt", cAlumnoCobroCargo_.mandt);
            da.UpdateCommand.Parameters.AddWithValue("@idCobroCargo", cAlumnoCobroCargo_.idCobroCargo);
			da.UpdateCommand.Parameters.AddWithValue("@fechaCobroCargo", cAlumnoCobroCargo_.fechaCobroCargo);
            da.UpdateCommand.Parameters.AddWithValue("@idPersona", cAlumnoCobroCargo_.idPersona);
            da.UpdateCommand.Parameters.AddWithValue("@idPagador", cAlumnoCobroCargo_.idPagador);
            if(cAlumnoCobroCargo_.tipoCobroCargo == null) da.UpdateCommand.Parameters.AddWithValue("@tipoCobroCargo", System.DBNull.Value);
            else da.UpdateCommand.Parameters.AddWithValue("@tipoCobroCargo", cAlumnoCobroCargo_.tipoCobroCargo);
            da.UpdateCommand.Parameters.AddWithValue("@importeHaber", cAlumnoCobroCargo_.importeHaber);
            da.UpdateCommand.Parameters.AddWithValue("@importeDebe", cAlumnoCobroCargo_.importeDebe);
            if(cAlumnoCobroCargo_.concepto == null) da.UpdateCommand.Parameters.AddWithValue("@concepto", System.DBNull.Value);
            else da.UpdateCommand.Parameters.AddWithValue("@concepto", cAlumnoCobroCargo_.concepto);
            if(cAlumnoCobroCargo_.observaciones == null) da.UpdateCommand.Parameters.AddWithValue("@observaciones", System.DBNull.Value);
            else da.UpdateCommand.Parameters.AddWithValue("@observaciones", cAlumnoCobroCargo_.observaciones);
            if(cAlumnoCobroCargo_.IBAN == null) da.UpdateCommand.Parameters.AddWithValue("@IBAN", System.DBNull.Value);
            else da.UpdateCommand.Parameters.AddWithValue("@IBAN", cAlumnoCobroCargo_.IBAN);
            //======================================================================================= FIN
			try
			{
				// Fill opens and closes the connection itself when it is closed. A failure here
				// returns an error result before anything is written.
				da.Fill(dataTable);
			}
			catch(Exception ex)
			{
				result.Correcto = false;
				result.Mensaje = "ERROR: " + ex.Message;
				return result;
			}
			// No row for this key: CrearDA inserts the entry with its own adapter and connection,
			// and its uRetorno is returned as this method's result.
			if(dataTable.Rows.Count == 0)
			{
				return CrearDA(ref cAlumnoCobroCargo_);
			}
			//-----------------------------------
			cAlumnoCobroCargo2row(cAlumnoCobroCargo_, dataTable.Rows[0]);
			// Copying the object into the row marks it Modified, which is what makes Update issue
			// the UpdateCommand for it.
			try
			{
				da.Update(dataTable);
				dataTable.AcceptChanges();
				result.Correcto = true;
				result.Mensaje = "Actualizado correctamente cAlumnoCobroCargo";
				return result;
			}
			catch(Exception ex)
			{
				result.Correcto = false;
				result.Mensaje = "ERROR cAlumnoCobroCargo level: " + ex.Message;
				return result;
			}
			finally
			{
				// The finally closes the connection after both the success return and the error
				// return.
				dataConnection.Close();
			}
		}

		/// <summary>
		/// Modifica en la BBDD el cAlumnoCobroCargo
		/// </summary>
		/// <param name="cAlumnoCobroCargo_">cAlumnoCobroCargo</param>
		/// <returns></returns>
		public static uRetorno ModificarDA(ref cAlumnoCobroCargo cAlumnoCobroCargo_)
		{
			// Same steps as CrearModificarDA, except that a missing row gives Correcto false with
			// "El Registro No Existe" instead of an insert.
			string updateSql;
			string strsel;
			
			uRetorno result = new uRetorno();
		
			//-----------------------------------
			SqlConnection dataConnection;
			SqlDataAdapter da;
			DataTable dataTable = new DataTable("TablecAlumnoCobroCargo");
			dataConnection = new SqlConnection(uConexion.cadena_conexion);
			strsel = "SELECT top 1 * FROM AlumnoCobroCargo WHERE (mandt = " + cAlumnoCobroCargo_.mandt.ToString() + " and idCobroCargo = " + cAlumnoCobroCargo_.idCobroCargo.ToString() + ")";
			da = new SqlDataAdapter(strsel, dataConnection);
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			//======================================================================================= UPDATE
			updateSql = "UPDATE AlumnoCobroCargo SET ";
			updateSql += " mandt = @mandt,";
            updateSql += " idCobroCargo = @idCobroCargo,";
            updateSql += " fechaCobroCargo = @fechaCobroCargo,";
            updateSql += " idPersona = @idPersona,";
            updateSql += " idPagador = @idPagador,";
            updateSql += " tipoCobroCargo = @tipoCobroCargo,";
            updateSql += " importeHaber = @importeHaber,";
            updateSql += " importeDebe = @importeDebe,";
            updateSql += " concepto = @concepto,";
            updateSql += " observaciones = @observaciones,";
            updateSql += " IBAN = @IBAN";
            updateSql += " WHERE (mandt = @mandt and idCobroCargo = @idCobroCargo)";
            da.UpdateCommand = new SqlCommand(updateSql, dataConnection);
			da.UpdateCommand.Parameters.AddWithValue("@mandt", cAlumnoCobroCargo_.mandt);
            da.UpdateCommand.Parameters.AddWithValue("@idCobroCargo", cAlumnoCobroCargo_.idCobroCargo);
			da.UpdateCommand.Parameters.AddWithValue("@fechaCobroCargo", cAlumnoCobroCargo_.fechaCobroCargo);
            da.UpdateCommand.Parameters.AddWithValue("@idPersona", cAlumnoCobroCargo_.idPersona);
            da.UpdateCommand.Parameters.AddWithValue("@idPagador", cAlumnoCobroCargo_.idPagador);
            if(cAlumnoCobroCargo_.tipoCobroCargo == null) da.UpdateCommand.Parameters.AddWithValue("@tipoCobroCargo", System.DBNull.Value);
            else da.UpdateCommand.Parameters.AddWithValue("@tipoCobroCargo", cAlumnoCobroCargo_.tipoCobroCargo);
            da.UpdateCommand.Parameters.AddWithValue("@importeHaber", cAlumnoCobroCargo_.importeHaber);
            da.UpdateCommand.Parameters.AddWithValue("@importeDebe", cAlumnoCobroCargo_.importeDebe);
            if(cAlumnoCobroCargo_.concepto == null) da.UpdateCommand.Parameters.AddWithValue("@concepto", System.DBNull.Value);
            else da.UpdateCommand.Parameters.AddWithValue("@concepto", cAlumnoCobroCargo_.concepto);
            if(cAlumnoCobroCargo_.observaciones == null) da.UpdateCommand.Parameters.AddWithValue("@observaciones", System.DBNull.Value);
            else da.UpdateCommand.Parameters.AddWithValue("@observaciones", cAlumnoCobroCargo_.observaciones);
            if(cAlumnoCobroCargo_.IBAN == null) da.UpdateCommand.Parameters.AddWithValue("@IBAN", System.DBNull.Value);
            else da.UpdateCommand.Parameters.AddWithValue("@IBAN", cAlumnoCobroCargo_.IBAN);
            //======================================================================================= FIN
			try
			{
				da.Fill(dataTable);
			}
			catch(Exception ex)
			{
				result.Correcto = false;
				result.Mensaje = "ERROR: " + ex.Message;
				return result;
			}
			if(dataTable.Rows.Count == 0)
			{
				result.Correcto = false;
				result.Mensaje = "ERROR: El Registro No Existe ";
				return result;
			}
			//-----------------------------------
			cAlumnoCobroCargo2row(cAlumnoCobroCargo_, dataTable.Rows[0]);
			try
			{
				da.Update(dataTable);
				dataTable.AcceptChanges();
				result.Correcto = true;
				result.Mensaje = "Actualizado correctamente cAlumnoCobroCargo";
				return result;
			}
			catch(Exception ex)
			{
				result.Correcto = false;
				result.Mensaje = "ERROR cAlumnoCobroCargo level: " + ex.Message;
				return result;
			}
			finally
			{
				dataConnection.Close();
			}
		}

        /// <summary>
        /// Inserta en la BBDD el cAlumnoCobroCargo
        /// </summary>
        /// <param name="cAlumnoCobroCargo_">cAlumnoCobroCargo por referencia</param>
        /// <returns></returns>
		public static uRetorno CrearID(ref cAlumnoCobroCargo cAlumnoCobroCargo_)
		{
			// Inserts directly with a command inside a serializable transaction. The batch ends
			// with SELECT SCOPE_IDENTITY(), so one ExecuteScalar both inserts and returns the
			// identity created by this INSERT, which is stored in the object's idCobroCargo.
			string strsql;
			uRetorno result = new uRetorno();
			//-----------------------------------
		
			if(cAlumnoCobroCargo_.existePropiedad("fechaCreacion")) cAlumnoCobroCargo_["fechaCreacion"] = uSistema.FechaActual();
			// Each of these runs only when existePropiedad finds a public property with that exact
			// name. The value is then assigned through the string indexer setter.
			if(cAlumnoCobroCargo_.existePropiedad("fechaModificacion")) cAlumnoCobroCargo_["fechaModificacion"] = uSistema.FechaCERO;
			if(cAlumnoCobroCargo_.existePropiedad("idUsuarioCreo")) cAlumnoCobroCargo_["idUsuarioCreo"] = uSistema.userDataAndPrivileges.Usuario.idUsuario;

			SqlConnection dataConnection = new SqlConnection(uConexion.cadena_conexion);
			dataConnection.Open();
			// Because a local transaction is pending on the connection, the command must be
			// created with it, which is why sqlTran is passed as its third argument.
			SqlTransaction sqlTran = dataConnection.BeginTransaction(System.Data.IsolationLevel.Serializable);
		
			strsql = "INSERT INTO AlumnoCobroCargo(mandt, fechaCobroCargo, idPersona, idPagador, tipoCobroCargo, importeHaber, importeDebe, concepto, observaciones, IBAN) VALUES (@mandt, @fechaCobroCargo, @idPersona, @idPagador, @tipoCobroCargo, @importeHaber, @importeDebe, @concepto, @observaciones, @IBAN); SELECT SCOPE_IDENTITY();";
			SqlCommand dataCommand = new SqlCommand(strsql, dataConnection, sqlTran);
			dataCommand.Parameters.AddWithValue("@mandt", cAlumnoCobroCargo_.mandt);
            dataCommand.Parameters.AddWithValue("@idCobroCargo", cAlumnoCobroCargo_.idCobroCargo);
			dataCommand.Parameters.AddWithValue("@fechaCobroCargo", cAlumnoCobroCargo_.fechaCobroCargo);
            dataCommand.Parameters.AddWithValue("@idPersona", cAlumnoCobroCargo_.idPersona);
            dataCommand.Parameters.AddWithValue("@idPagador", cAlumnoCobroCargo_.idPagador);
            if(cAlumnoCobroCargo_.tipoCobroCargo == null) dataCommand.Parameters.AddWithValue("@tipoCobroCargo", System.DBNull.Value);
            else dataCommand.Parameters.AddWithValue("@tipoCobroCargo", cAlumnoCobroCargo_.tipoCobroCargo);
            dataCommand.Parameters.AddWithValue("@importeHaber", cAlumnoCobroCargo_.importeHaber);
            dataCommand.Parameters.AddWithValue("@importeDebe", cAlumnoCobroCargo_.importeDebe);
            if(cAlumnoCobroCargo_.concepto == null) dataCommand.Parameters.AddWithValue("@concepto", System.DBNull.Value);
            else dataCommand.Parameters.AddWithValue("@concepto", cAlumnoCobroCargo_.concepto);
            if(cAlumnoCobroCargo_.observaciones == null) dataCommand.Parameters.AddWithValue("@observaciones", System.DBNull.Value);
            else dataCommand.Parameters.AddWithValue("@observaciones", cAlumnoCobroCargo_.observaciones);
            if(cAlumnoCobroCargo_.IBAN == null) dataCommand.Parameters.AddWithValue("@IBAN", System.DBNull.Value);
            else dataCommand.Parameters.AddWithValue("@IBAN", cAlumnoCobroCargo_.IBAN);
            try
			{
				// Convert.ToInt64 turns the numeric SCOPE_IDENTITY result into a long; a DBNull
				// result makes the conversion throw, and the catch rolls back. A result of 0 also
				// counts as failure: the transaction is rolled back and an error is returned.
				cAlumnoCobroCargo_.idCobroCargo = Convert.ToInt64(dataCommand.ExecuteScalar());
				if(cAlumnoCobroCargo_.idCobroCargo == 0)
				{
					result.Correcto = false;
					result.Mensaje = "ERROR: no se ha creado Correctamente... Modulo CreadID, id Return a Zero Value";
					sqlTran.Rollback();
					return result;
				}
				sqlTran.Commit();
				result.Mensaje = "Creado correctamente cAlumnoCobroCargo";
				result.Correcto = true;
			}
			catch (Exception ex)
			{
				// Any error during execution or commit rolls back and reports ex.Message; the
				// finally closes the connection either way.
				result.Correcto = false;
				sqlTran.Rollback();
				result.Mensaje = "ERROR: " + ex.Message;
			}
			finally
			{
				dataConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Updates or inserts with direct commands. A key of 0 skips the UPDATE and goes straight
		/// to CrearID. Otherwise the UPDATE is committed, and CrearID inserts a new entry if it
		/// touched no row. Example: idCobroCargo 57 absent from the table gives 0 affected rows and
		/// b false, and the new row gets an identity chosen by the database, not 57.
		/// </summary>
		public static uRetorno CrearModificarID(ref cAlumnoCobroCargo cAlumnoCobroCargo_)
		{
			string strsql;
			uRetorno result = new uRetorno();
			//-----------------------------------
			SqlConnection dataConnection;
			SqlTransaction sqlTran;
			SqlCommand dataCommand;
			bool b = false;

			// As in CrearID, these run only when a property of that name exists.
			if(cAlumnoCobroCargo_.existePropiedad("fechaModificacion")) cAlumnoCobroCargo_["fechaModificacion"] = uSistema.FechaActual();
			if(cAlumnoCobroCargo_.existePropiedad("idUsuarioModifico")) cAlumnoCobroCargo_["idUsuarioModifico"] = uSistema.userDataAndPrivileges.Usuario.idUsuario;

			dataConnection = new SqlConnection(uConexion.cadena_conexion);
			dataConnection.Open();
			sqlTran = dataConnection.BeginTransaction(System.Data.IsolationLevel.Serializable);
			
			strsql = "UPDATE AlumnoCobroCargo SET";
            strsql += " fechaCobroCargo = @fechaCobroCargo, idPersona = @idPersona, idPagador = @idPagador, tipoCobroCargo = @tipoCobroCargo, importeHaber = @importeHaber, importeDebe = @importeDebe, concepto = @concepto, observaciones = @observaciones, IBAN = @IBAN";
			// The trailing SELECT is not read. ExecuteNonQuery returns the rows affected by the
			// UPDATE, and Convert.ToBoolean turns 0 into false and any other count into true.
			strsql += " WHERE (mandt = @mandt and idCobroCargo = @idCobroCargo) SELECT SCOPE_IDENTITY();";
			dataCommand = new SqlCommand(strsql, dataConnection, sqlTran);

            dataCommand.Parameters.AddWithValue("@mandt", cAlumnoCobroCargo_.mandt);
            dataCommand.Parameters.AddWithValue("@idCobroCargo", cAlumnoCobroCargo_.idCobroCargo);
            dataCommand.Parameters.AddWithValue("@fechaCobroCargo", cAlumnoCobroCargo_.fechaCobroCargo);
            dataCommand.Parameters.AddWithValue("@idPersona", cAlumnoCobroCargo_.idPersona);
            dataCommand.Parameters.AddWithValue("@idPagador", cAlumnoCobroCargo_.idPagador);
            if(cAlumnoCobroCargo_.tipoCobroCargo == null) dataCommand.Parameters.AddWithValue("@tipoCobroCargo", System.DBNull.Value);
            else dataCommand.Parameters.AddWithValue("@tipoCobroCargo", cAlumnoCobroCargo_.tipoCobroCargo);
            dataCommand.Parameters.AddWithValue("@importeHaber", cAlumnoCobroCargo_.importeHaber);
            dataCommand.Parameters.AddWithValue("@importeDebe", cAlumnoCobroCargo_.importeDebe);
            if(cAlumnoCobroCargo_.concepto == null) dataCommand.Parameters.AddWithValue("@concepto", System.DBNull.Value);
            else dataCommand.Parameters.AddWithValue("@concepto", cAlumnoCobroCargo_.concepto);
            if(cAlumnoCobroCargo_.observaciones == null) dataCommand.Parameters.AddWithValue("@observaciones", System.DBNull.Value);
            else dataCommand.Parameters.AddWithValue("@observaciones", cAlumnoCobroCargo_.observaciones);
            if(cAlumnoCobroCargo_.IBAN == null) dataCommand.Parameters.AddWithValue("@IBAN", System.DBNull.Value);
            else dataCommand.Parameters.AddWithValue("@IBAN", cAlumnoCobroCargo_.IBAN);
            try
			{
				// For key 0 the transaction is rolled back without running anything, which leaves
				// b false.
				if(cAlumnoCobroCargo_.idCobroCargo != 0)
				{
					b = Convert.ToBoolean(dataCommand.ExecuteNonQuery());
					sqlTran.Commit();
				}
				else sqlTran.Rollback();
					
				if(b)
				{
					result.Mensaje = "Actualizado correctamente cAlumnoCobroCargo";
					result.Correcto = true;
				}
				else
				{
					// CrearID opens its own connection and transaction. This method's connection
					// is closed by the finally after that call returns.
					if (!b) return CrearID(ref cAlumnoCobroCargo_);
				}
			}
			catch (Exception ex)
			{
				result.Correcto = false;
				sqlTran.Rollback();
				result.Mensaje = "ERROR: " + ex.Message;
			}
			finally
			{
				dataConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Inserts through a DataAdapter. The top 0 select returns only the schema, so the table
		/// starts empty but NewRow has every column, and the added row makes Update run the
		/// InsertCommand. The new identity is not read back, so the object's idCobroCargo is
		/// unchanged.
		/// </summary>
		public static uRetorno CrearDA(ref cAlumnoCobroCargo cAlumnoCobroCargo_)
		{
			string insertSql;
			string strsel;
			
			uRetorno result = new uRetorno();
		
			//-----------------------------------
			SqlConnection dataConnection;
			SqlDataAdapter da;
			DataTable dataTable = new DataTable("TableAlumnoCobroCargo");
			dataConnection = new SqlConnection(uConexion.cadena_conexion);
			strsel = "SELECT top 0 * FROM AlumnoCobroCargo WHERE (mandt = " + cAlumnoCobroCargo_.mandt.ToString() + " and idCobroCargo = " + cAlumnoCobroCargo_.idCobroCargo.ToString() + ")";
			da = new SqlDataAdapter(strsel, dataConnection);
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			//======================================================================================= INSERT

            // idCobroCargo is an identity column, so the database assigns it.
            insertSql = "INSERT INTO AlumnoCobroCargo(mandt, fechaCobroCargo, idPersona, idPagador, tipoCobroCargo, importeHaber, importeDebe, concepto, observaciones, IBAN) VALUES (@mandt, @fechaCobroCargo, @idPersona, @idPagador, @tipoCobroCargo, @importeHaber, @importeDebe, @concepto, @observaciones, @IBAN);";

            da.InsertCommand = new SqlCommand(insertSql, dataConnection);
			da.InsertCommand.Parameters.AddWithValue("@mandt", cAlumnoCobroCargo_.mandt);
            da.InsertCommand.Parameters.AddWithValue("@idCobroCargo", cAlumnoCobroCargo_.idCobroCargo);
            da.InsertCommand.Parameters.AddWithValue("@fechaCobroCargo", cAlumnoCobroCargo_.fechaCobroCargo);
            da.InsertCommand.Parameters.AddWithValue("@idPersona", cAlumnoCobroCargo_.idPersona);
            da.InsertCommand.Parameters.AddWithValue("@idPagador", cAlumnoCobroCargo_.idPagador);
            if(cAlumnoCobroCargo_.tipoCobroCargo == null) da.InsertCommand.Parameters.AddWithValue("@tipoCobroCargo", System.DBNull.Value);
            else da.InsertCommand.Parameters.AddWithValue("@tipoCobroCargo", cAlumnoCobroCargo_.tipoCobroCargo);
            da.InsertCommand.Parameters.AddWithValue("@importeHaber", cAlumnoCobroCargo_.importeHaber);
            da.InsertCommand.Parameters.AddWithValue("@importeDebe", cAlumnoCobroCargo_.importeDebe);
            if(cAlumnoCobroCargo_.concepto == null) da.InsertCommand.Parameters.AddWithValue("@concepto", System.DBNull.Value);
            else da.InsertCommand.Parameters.AddWithValue("@concepto", cAlumnoCobroCargo_.concepto);
            if(cAlumnoCobroCargo_.observaciones == null) da.InsertCommand.Parameters.AddWithValue("@observaciones", System.DBNull.Value);
            else da.InsertCommand.Parameters.AddWithValue("@observaciones", cAlumnoCobroCargo_.observaciones);
            if(cAlumnoCobroCargo_.IBAN == null) da.InsertCommand.Parameters.AddWithValue("@IBAN", System.DBNull.Value);
            else da.InsertCommand.Parameters.AddWithValue("@IBAN", cAlumnoCobroCargo_.IBAN);

            //======================================================================================= FIN
            try
			{
				// With top 0 no rows arrive; Fill only builds the columns, including key
				// information because of AddWithKey.
				da.Fill(dataTable);
			}
			catch(Exception ex)
			{
				result.Correcto = false;
				result.Mensaje = "ERROR: " + ex.Message;
				return result;
			}
			//-----------------------------------
			DataRow fila = dataTable.NewRow();
			// The row becomes Added once it is placed in the table. The insert parameters were
			// bound to the object above, so they, not the row's own values, supply what the INSERT
			// sends.
			cAlumnoCobroCargo2row(cAlumnoCobroCargo_, fila);
			dataTable.Rows.Add(fila);
			try
			{
				da.Update(dataTable);
				dataTable.AcceptChanges();
				result.Correcto = true;
				result.Mensaje = "Creado correctamente cAlumnoCobroCargo";
				return result;
			}
			catch(Exception ex)
			{
				// An error from the INSERT, such as a constraint violation, comes back as Correcto
				// false with the server's message; the finally still closes the connection.
				result.Correcto = false;
				result.Mensaje = "ERROR cAlumnoCobroCargo level: " + ex.Message;
				return result;
			}
			finally
			{
				dataConnection.Close();
			}
		}

        /// <summary>
		/// Borra en la BBDD el cAlumnoCobroCargo
		/// </summary>
		/// <param name="cAlumnoCobroCargo_">cAlumnoCobroCargo</param>
		/// <returns></returns>
		public static uRetorno Borrar(ref cAlumnoCobroCargo cAlumnoCobroCargo_)
		{
			// Deletes by key through a DataAdapter. The row is loaded to confirm it exists and
			// marked Deleted; Update then runs the DELETE bound to the object's key.
			string deleteSql;
			string strsel;
			
			uRetorno result = new uRetorno();
		
			//-----------------------------------
			SqlConnection dataConnection;
			SqlDataAdapter da;
			DataTable dataTable = new DataTable("TablecAlumnoCobroCargo");
			dataConnection = new SqlConnection(uConexion.cadena_conexion);
			strsel = "SELECT top 1 * FROM AlumnoCobroCargo WHERE (mandt = " + cAlumnoCobroCargo_.mandt.ToString() + " and idCobroCargo = " + cAlumnoCobroCargo_.idCobroCargo.ToString() + ")";
			da = new SqlDataAdapter(strsel, dataConnection);
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			//======================================================================================= DELETE
			deleteSql = "DELETE From AlumnoCobroCargo WHERE (mandt = @mandt and idCobroCargo = @idCobroCargo)";
			da.DeleteCommand = new SqlCommand(deleteSql, dataConnection);
			da.DeleteCommand.Parameters.AddWithValue("@mandt", cAlumnoCobroCargo_.mandt);
            da.DeleteCommand.Parameters.AddWithValue("@idCobroCargo", cAlumnoCobroCargo_.idCobroCargo);
            //======================================================================================= FIN
            try
			{
				da.Fill(dataTable);
				// The existence check and the Delete mark happen inside this try, so a missing row
				// returns an error before any statement runs.
				if(dataTable.Rows.Count == 0)
				{
					result.Correcto = false;
					result.Mensaje = "ERROR El Registro no Existe ";
					return result;
				}
				//-----------------------------------
				dataTable.Rows[0].Delete();
			}
			catch(Exception ex)
			{
				result.Correcto = false;
				result.Mensaje = "ERROR: " + ex.Message;
				return result;
			}
			try
			{
				da.Update(dataTable);
				dataTable.AcceptChanges();
				result.Correcto = true;
				result.Mensaje = "Registro cAlumnoCobroCargo eliminado correctamente";
				return result;
			}
			catch(Exception ex)
			{
				result.Correcto = false;
				result.Mensaje = "ERROR cAlumnoCobroCargo level: " + ex.Message;
				return result;
			}
			finally
			{
				dataConnection.Close();
			}
		}

        /// <summary>
        /// A partir del array Selected_ borra de la BBDD el resto de cAlumnoCobroCargo
        /// </summary>
        /// <param name="cAlumnoCobroCargo_">Array de seleccionados</param>
        /// <param name="mandt_">PK</param>
        /// <param name="idCobroCargo_">PK</param>
        /// <returns>true si éxito</returns>
		public static uRetorno BorrarIdentityNotIN(ref cAlumnoCobroCargo[] cAlumnoCobroCargo_, short mandt_,long idCobroCargo_)
		{
			
			// Removes every entry of mandt_ whose idCobroCargo is not among the given objects; a
			// null array removes them all. Example: if mandt 1 holds ids 4, 5 and 6 and the array
			// holds one object with id 5, the batch deletes 4 and 6. When nothing is deleted,
			// Correcto is true and Mensaje stays unset.
			long _idCobroCargo;

			string strdel = "";

			string strsel;
		
			
			uRetorno result = new uRetorno();
			//-----------------------------------
			SqlConnection dataConnection;
			SqlTransaction sqlTran = null;
			dataConnection = new SqlConnection(uConexion.cadena_conexion);
            dataConnection.Open();
            // Every entry of mandt_ is read; idCobroCargo_ is not part of the query.
            strsel = "SELECT * FROM AlumnoCobroCargo WHERE (mandt = " + mandt_.ToString() + ")";
			try
			{
                SqlCommand dataCommand = new SqlCommand(strsel, dataConnection);
                SqlDataReader dataReader = dataCommand.ExecuteReader();
                while (dataReader.Read())
                {

                    _idCobroCargo = Convert.ToInt64(dataReader["idCobroCargo"]);

                    // Compares with the private field of each array element, scanning the whole
                    // array once per table row. The generated DELETE filters on idCobroCargo only.
                    if (cAlumnoCobroCargo_ == null || cAlumnoCobroCargo_.Count(x => x._idCobroCargo == _idCobroCargo) == 0)
                        strdel = strdel + "Delete from AlumnoCobroCargo WHERE (idCobroCargo=" + _idCobroCargo.ToString() + ");";
                }

                // The reader is closed first because the connection cannot run the delete batch
                // while a reader is still open on it.
                dataReader.Close();
                if (strdel != "")
				{
					// The transaction starts only when there is something to delete. If the read
					// fails, sqlTran is still null and the catch skips Rollback.
					sqlTran = dataConnection.BeginTransaction(System.Data.IsolationLevel.Serializable);
					dataCommand = new SqlCommand(strdel, dataConnection, sqlTran);
					dataCommand.ExecuteNonQuery();
					sqlTran.Commit();	
					result.Mensaje = "Eliminados correctamente cAlumnoCobroCargo";
				}
				result.Correcto = true;
				
			}
			catch (Exception ex)
			{
				result.Correcto = false;
                if (sqlTran != null) sqlTran.Rollback();
                result.Mensaje = "ERROR: " + ex.Message;
			}
			finally
			{
				dataConnection.Close();
			}



			return result;
		}

		/// <summary>
		/// Devuelve un nuevo id para insertar AlumnoCobroCargo
		/// </summary>
		/// <param name="mandt_">mandt de cAlumnoCobroCargo</param>
		/// <param name="idCobroCargo_">idCobroCargo de cAlumnoCobroCargo</param>
		/// <returns>id</returns>
		public static long devolverNuevoIdcAlumnoCobroCargo(short mandt_,long idCobroCargo_)
		{
			long id = 1;
			// The using block disposes the connection even if the query throws.
			using (SqlConnection dataConnection= new SqlConnection(uConexion.cadena_conexion))
			{
				// The highest idCobroCargo of the mandt plus one, or 1 when the mandt has no rows.
				string select = "SELECT top 1 idCobroCargo FROM AlumnoCobroCargo WHERE (mandt = " + mandt_.ToString() + ") order by idCobroCargo desc ";
				dataConnection.Open();
				SqlCommand dataCommand = new SqlCommand(select, dataConnection);

				SqlDataReader dataReader = dataCommand.ExecuteReader();
				if(dataReader.HasRows)
				{
					dataReader.Read();
					// Example: existing ids 3, 17 and 41 for the mandt give 42.
					id = Convert.ToInt64(dataReader["idCobroCargo"]) + 1;
				}
				else id = 1;

				dataConnection.Close();
			}

			return id;
		}
		#endregion
		#region Metodos generales
		public override string ToString()
		{
			// Example: mandt 1 and id 42 give "1 - 42". Items added to a ComboBox or ListBox as
			// objects show this text when no template or display path is set.
			return (_mandt +" - "+ _idCobroCargo );
		}
		#endregion
//----------------------------------------------------------------------------------FIN Metodos de busqueda y comprobación de existencia

//----------------------------------------------------------------------------------INICIO Metodos ComboBox y ListBox
		#region Metodos ComboBox y ListBox
		
		
		/// <summary>
        /// Inserta en ComboBox_ el cAlumnoCobroCargo con los campos de la cadena (Forma 1 de cargar el Combobox)
        /// Los datos están en la cadena p.e. cadena ItemsSource="{Binding Format={}{0}-{1}}"
        /// </summary>
        /// <param name="combo">ComboBox</param>
        /// <param name="datarows">cAlumnoCobroCargo.BuscarMuchos()</param>
        /// <returns>true si sucess</returns>
        public static bool cargar_Combo_from_DataROW(ref ComboBox combo, DataRow[] datarows)
		{
			try
			{
				foreach(DataRow r in datarows)
				{
					// Builds one object per row from every column. DBNull becomes 0,
					// uSistema.FechaCERO or null, and strings are not trimmed, unlike in
					// row2cAlumnoCobroCargo. An exception is reported and returns false, but items
					// added before the failing row stay in the combo.
					combo.Items.Add(new cAlumnoCobroCargo(r["mandt"] == System.DBNull.Value ? (short)0 : Convert.ToInt16(r["mandt"]),r["idCobroCargo"] == System.DBNull.Value ? (long)0 : Convert.ToInt64(r["idCobroCargo"]),r["fechaCobroCargo"] == System.DBNull.Value ? uSistema.FechaCERO : Convert.ToDateTime(r["fechaCobroCargo"]),r["idPersona"] == System.DBNull.Value ? (long)0 : Convert.ToInt64(r["idPersona"]),r["idPagador"] == System.DBNull.Value ? (long)0 : Convert.ToInt64(r["idPagador"]),r["tipoCobroCargo"] == System.DBNull.Value ? null : Convert.ToString(r["tipoCobroCargo"]),r["importeHaber"] == System.DBNull.Value ? 0 : Convert.ToDecimal(r["importeHaber"]),r["importeDebe"] == System.DBNull.Value ? 0 : Convert.ToDecimal(r["importeDebe"]),r["concepto"] == System.DBNull.Value ? null : Convert.ToString(r["concepto"]),r["observaciones"] == System.DBNull.Value ? null : Convert.ToString(r["observaciones"]),r["IBAN"] == System.DBNull.Value ? null : Convert.ToString(r["IBAN"])));
				}
			}
			catch(Exception ex)
			{
				uComun.mensaje_error(ex,cComun.enumClase.clase,xComun.enum_errores.noexisteregistro,"cargar_Combo_from_DataROW");
				return false;
			}
			return true;
		}
	
		/// <summary>
        /// Inserta en ComboBox_ el cAlumnoCobroCargo con los campos de la cadena (Forma 2 de cargar el Combobox)
        /// Los datos están en el array
        /// </summary>
        /// <param name="combo">ComboBox</param>
        /// <param name="array_">array</param>
		public static void cargar_Combo_from_ARRAY(ref ComboBox combo, cAlumnoCobroCargo[] array_)
		{
            // A null array adds nothing.
            if (array_ != null)
            {
                foreach (cAlumnoCobroCargo o in array_)
                {
                    combo.Items.Add(o);
                }
            }
		}



        /// <summary>
        /// Inserta en ListBox el cAlumnoCobroCargo con los campos de la cadena (Forma 1 de cargar el ListBox)
        /// Los datos están en la cadena p.e. cadena ItemsSource="{Binding Format={}{0}-{1}}"
        /// </summary>
        /// <param name="lista">ListBox</param>
        /// <param name="datarows">cAlumnoCobroCargo.BuscarMuchos()</param>
        /// <returns>true si sucess</returns>
        public static bool cargar_Combo_from_DataROW(ref ListBox lista, DataRow[] datarows)
		{
			try
			{
				foreach(DataRow r in datarows)
				{
					// No DBNull checks here. Convert.ToInt16, ToInt64, ToDateTime and ToDecimal
					// throw InvalidCastException on DBNull, and the method then returns false with
					// no message; Convert.ToString turns DBNull into an empty string. Items added
					// before the failure stay in the list.
					lista.Items.Add(new cAlumnoCobroCargo(Convert.ToInt16(r["mandt"]),Convert.ToInt64(r["idCobroCargo"]),Convert.ToDateTime(r["fechaCobroCargo"]),Convert.ToInt64(r["idPersona"]),Convert.ToInt64(r["idPagador"]),Convert.ToString(r["tipoCobroCargo"]),Convert.ToDecimal(r["importeHaber"]),Convert.ToDecimal(r["importeDebe"]),Convert.ToString(r["concepto"]),Convert.ToString(r["observaciones"]),Convert.ToString(r["IBAN"])));
				}
			}
			catch (Exception ) {return false;}
			return true;
		}

        /// <summary>
        /// Inserta en ListBox el cAlumnoCobroCargo con los campos de la cadena (Forma 2 de cargar el ListBox)
        /// Los datos están en el array
        /// </summary>
        /// <param name="lista">ListBox</param>
        /// <param name="array_">array de cAlumnoCobroCargo</param>
        public static void cargar_Lista_from_ARRAY(ref ListBox lista, cAlumnoCobroCargo[] array_)
		{
			// array_ must not be null here.
			foreach(cAlumnoCobroCargo o in array_)
			{
				lista.Items.Add(o);
			}
		}

        /// <summary>
        /// Devuelve el index en el Combobox del cAlumnoCobroCargo cuyo PK es mandt_ y idCobroCargo_
        /// </summary>
        /// <param name="combo">ComboBox</param>
        /// <param name="mandt_">PK</param>
        /// <param name="idCobroCargo_">PK</param>
        /// <returns></returns>
		public static int DevolverComboLISTindex(ref ComboBox combo,short mandt_,long idCobroCargo_)
		{	
			// Linear scan that returns the index of the first item whose key matches, or -1. Every
			// item must be a cAlumnoCobroCargo, because the cast throws InvalidCastException
			// otherwise.
			cAlumnoCobroCargo o;
			for (int i=0;i < combo.Items.Count;i++)
			{
			    o = (cAlumnoCobroCargo)combo.Items[i]; 
				if(o.mandt == mandt_ && o.idCobroCargo == idCobroCargo_)
					return i;
			}
			return -1;

		}

        /// <summary>
        /// Devuelve el index en el Listbox del cAlumnoCobroCargo cuyo PK es mandt_ y idCobroCargo_
        /// </summary>
        /// <param name="lista">ListBox</param>
        /// <param name="mandt_">PK</param>
        /// <param name="idCobroCargo_">PK</param>
        /// <returns></returns>
        public static int DevolverListLISTindex(ref ListBox lista,short mandt_,long idCobroCargo_)
		{	
			// Same scan over a ListBox, with the same requirement that every item is a
			// cAlumnoCobroCargo.
			cAlumnoCobroCargo o;
			for (int i=0;i < lista.Items.Count;i++)
			{
			    o = (cAlumnoCobroCargo)lista.Items[i]; 
				if(o.mandt == mandt_ && o.idCobroCargo == idCobroCargo_)
					return i;
			}
			return -1;

		}
		#endregion
//----------------------------------------------------------------------------------FIN Metodos ComboBox y ListBox

//----------------------------------------------------------------------------------INICIO Metodos Grid
		#region Metodos Grid
        /// <summary>
        /// Construye el grid
        /// </summary>
        /// <param name="grid">grid</param>
        /// <param name="factor">tamaño columnas</param>
		public static void gridAdjust(ref DataGrid grid,int factor)
		{
			// Adds one column per field, in field order, each bound by property name with a width
			// that is a multiple of factor. Example: factor 10 gives mandt 10, idCobroCargo 80,
			// concepto 350 and IBAN 340. Only the two key columns are read-only; edits to the
			// others go through the property setters. Columns are appended, so a second call
			// duplicates them.
			DataGridTextColumn columna;
		
			columna = new DataGridTextColumn();
            columna.Header = "mandt";
            columna.Width = factor;
			columna.IsReadOnly = true;
			columna.Binding = new System.Windows.Data.Binding("mandt");
			grid.Columns.Add(columna);
		
			columna = new DataGridTextColumn();
            columna.Header = "idCobroCargo";
			columna.Width = factor * 8;
			columna.IsReadOnly = true;
			columna.Binding = new System.Windows.Data.Binding("idCobroCargo");
			grid.Columns.Add(columna);
		
			columna = new DataGridTextColumn();
			columna.Header = "fechaCobroCargo";
			columna.Width = factor * 8;
			columna.Binding = new System.Windows.Data.Binding("fechaCobroCargo");
			grid.Columns.Add(columna);

            columna = new DataGridTextColumn();
            columna.Header = "idPersona";
            columna.Width = factor * 8;
            columna.Binding = new System.Windows.Data.Binding("idPersona");
            grid.Columns.Add(columna);

            columna = new DataGridTextColumn();
            columna.Header = "idPagador";
            columna.Width = factor * 8;
            columna.Binding = new System.Windows.Data.Binding("idPagador");
            grid.Columns.Add(columna);

            columna = new DataGridTextColumn();
			columna.Header = "tipoCobroCargo";
			columna.Width = factor;
			columna.Binding = new System.Windows.Data.Binding("tipoCobroCargo");
			grid.Columns.Add(columna);
		
			columna = new DataGridTextColumn();
			columna.Header = "importeHaber";
			columna.Width = factor * 9;
			columna.Binding = new System.Windows.Data.Binding("importeHaber");
			grid.Columns.Add(columna);
		
			columna = new DataGridTextColumn();
			columna.Header = "importeDebe";
			columna.Width = factor * 9;
			columna.Binding = new System.Windows.Data.Binding("importeDebe");
			grid.Columns.Add(columna);
		
			columna = new DataGridTextColumn();
			columna.Header = "concepto";
			columna.Width = factor * 35;
			columna.Binding = new System.Windows.Data.Binding("concepto");
			grid.Columns.Add(columna);
		
			columna = new DataGridTextColumn();
			columna.Header = "observaciones";
			columna.Width = factor * 16;
			columna.Binding = new System.Windows.Data.Binding("observaciones");
			grid.Columns.Add(columna);
		
			columna = new DataGridTextColumn();
			columna.Header = "IBAN";
			columna.Width = factor * 34;
			columna.Binding = new System.Windows.Data.Binding("IBAN");
			grid.Columns.Add(columna);

		}

        /// <summary>
        /// Lee la línea del grid para pasarla a cAlumnoCobroCargo
        /// </summary>
        /// <param name="row">Linea del grind</param>
        /// <returns>cAlumnoCobroCargo</returns>
		public static cAlumnoCobroCargo gridRowTOcAlumnoCobroCargo(DataGridRow row)
		{
			// The grid must be bound to cAlumnoCobroCargo objects; any other row item makes the
			// cast throw.
			return (cAlumnoCobroCargo)row.Item;
		} 

        public static object[] cAlumnoCobroCargoTOparamList(ref cAlumnoCobroCargo icAlumnoCobroCargo)
        { 
		    // The index order matches the full constructor and the int indexer, from 0 for mandt
		    // to 10 for IBAN. Values are boxed, and null strings stay null here, whereas the int
		    // indexer gives "".
		    object[] param = new object[11];

			param[0] = icAlumnoCobroCargo.mandt;
			param[1] = icAlumnoCobroCargo.idCobroCargo;
			param[2] = icAlumnoCobroCargo.fechaCobroCargo;
            param[3] = icAlumnoCobroCargo.idPersona;
            param[4] = icAlumnoCobroCargo.idPagador;
            param[5] = icAlumnoCobroCargo.tipoCobroCargo;
			param[6] = icAlumnoCobroCargo.importeHaber;
			param[7] = icAlumnoCobroCargo.importeDebe;
			param[8] = icAlumnoCobroCargo.concepto;
			param[9] = icAlumnoCobroCargo.observaciones;
			param[10] = icAlumnoCobroCargo.IBAN;

			return param;
		}
        #endregion
//----------------------------------------------------------------------------------FIN Metodos Grid

//----------------------------------------------------------------------------------INICIO Metodos Generales
		#region Metodos Generales

        /// <summary>
        /// Comprueba si existe la propiedad con nombre sting pasada en los argumentos
        /// </summary>
        /// <param name="nombrePropiedad_">nombre de la poriedad a comprobar su existencia</param>
        /// <returns></returns>
        public bool existePropiedad(string nombrePropiedad_)
        {
            // Searches the public properties by exact, case-sensitive name. The list also holds
            // getNombrePersonaCuenta, getNombrePagador and the indexers, which reflection names
            // Item.
            if (Array.Exists(this.GetType().GetProperties(), p => p.Name == nombrePropiedad_)) return true;
            return false;
        }
        #endregion
//----------------------------------------------------------------------------------FIN Metodos generales

//----------------------------------------------------------------------------------INICIO Propiedades de solo lectura
		#region Propiedades de solo lectura

        public string getNombrePersonaCuenta
        {
            get {
                // Uses the loaded dependent's name when there is one; otherwise it queries
                // cPersona by _idPersona on every read. With nothing loaded and an id of 0 or
                // below, it returns "".
                if (_dependiente != null && _dependiente.Persona != null) return _dependiente.Persona.nombreCompleto;
                else if (_idPersona > 0) {
                    return ERP.Clase.Maestros.cPersona.devolverNombrecompletoXid(_idPersona);
                }
                return "";  }
        }

        public string getNombrePagador
        {
            get {
                // Same order of sources for the payer: the loaded _pagador first, then a lookup by
                // _idPagador, else "".
                if (_pagador != null && _pagador.Persona != null) return _pagador.Persona.nombreCompleto;
                else if(_idPagador > 0) {
                    return ERP.Clase.Maestros.cPersona.devolverNombrecompletoXid(_idPagador);
                    }
                return "";
            }
        }

        public List<cAlumnoCobroCargo> calcularListadoCobrosPendientes()
        {
            List < cAlumnoCobroCargo > cobros = new List<cAlumnoCobroCargo>();
            return cobros;
        }

        #endregion
//----------------------------------------------------------------------------------FIN Propiedades de solo lectura



        public static List<cAlumnoCobroCargo> BuscarMuchosListByIdPersona(long idPersona_)
        {
            // Filters on idPersona alone, across every mandt. Returns null rather than an empty
            // list when nothing matches.
            List<cAlumnoCobroCargo> l = null;

            SqlDataAdapter da;
            DataTable dataTable = new DataTable("AlumnoCobroCargo");
            string select = "SELECT * FROM AlumnoCobroCargo WHERE (idPersona = " + idPersona_.ToString() + ")";
            da = new SqlDataAdapter(select, uConexion.cadena_conexion);
            da.Fill(dataTable);
            //-----------------------------------
            if (dataTable.Rows.Count > 0)
            {
                l = new List<cAlumnoCobroCargo>();
                foreach (DataRow r in dataTable.Rows)
                {
                    l.Add(row2cAlumnoCobroCargo(r));
                }
                return l;
            }
            else return null;
        }


        /// <summary>
        /// Deletes every entry of the person within mandt_. A first reader only checks that rows
        /// exist; when none do, the result built by uRetorno(true) is returned untouched.
        /// </summary>
        public static uRetorno BorrarXidPersona(short mandt_, long idPersona_)
        {
            bool b = false;
            SqlConnection dataConnection = new SqlConnection(uConexion.cadena_conexion);

            string select = "SELECT * FROM AlumnoCobroCargo WHERE (mandt = " + mandt_.ToString() + " and idPersona = " + idPersona_.ToString() + ")";
            dataConnection.Open();
            try
            {
                SqlCommand dataCommand = new SqlCommand(select, dataConnection);
                SqlDataReader dataReader = dataCommand.ExecuteReader();
                b = dataReader.HasRows;
            }
            finally
            {
                dataConnection.Close();
            }

            string deleteSql;
            uRetorno result = new uRetorno(true);
            if (b)
            {
                //-----------------------------------
                SqlDataAdapter da;
                DataTable dataTable = new DataTable("TablecAlumnoCobroCargo");
                dataConnection = new SqlConnection(uConexion.cadena_conexion);
                select = "SELECT * FROM AlumnoCobroCargo WHERE (mandt = " + mandt_.ToString() + " and idPersona = " + idPersona_.ToString() + ")";
                da = new SqlDataAdapter(select, dataConnection);
                da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                //======================================================================================= DELETE
                deleteSql = "DELETE From AlumnoCobroCargo WHERE (mandt = @mandt and idPersona = @idPersona)";
                da.DeleteCommand = new SqlCommand(deleteSql, dataConnection);
                da.DeleteCommand.Parameters.AddWithValue("@mandt", mandt_);
                da.DeleteCommand.Parameters.AddWithValue("@idPersona", idPersona_);
                //======================================================================================= FIN
                try
                {
                    da.Fill(dataTable);
                    if (dataTable.Rows.Count == 0)
                    {
                        result.Correcto = false;
                        result.Mensaje = "ERROR El Registro no Existe ";
                        return result;
                    }
                    //-----------------------------------
                    dataTable.Rows[0].Delete();
                }
                catch (Exception ex)
                {
                    result.Correcto = false;
                    result.Mensaje = "ERROR: " + ex.Message;
                    return result;
                }
                try
                {
                    // Only Rows[0] was marked Deleted, but its DeleteCommand filters on mandt and
                    // idPersona, so the single DELETE it triggers removes every matching row.
                    // Example: three entries for the person all go in that one statement.
                    da.Update(dataTable);
                    dataTable.AcceptChanges();
                    result.Correcto = true;
                    result.Mensaje = "Registro cAlumnoCobroCargo eliminado correctamente";
                    return result;
                }
                catch (Exception ex)
                {
                    result.Correcto = false;
                    result.Mensaje = "ERROR cAlumnoCobroCargo level: " + ex.Message;
                    return result;
                }
                finally
                {
                    dataConnection.Close();
                }
            }
            return result;

        }

        public decimal calcularMontoDeudaActual(long idPersona_)
        {
            // Loads the dependent into _dependiente and then runs the parameterless calculation,
            // which reads it.
            _dependiente = cuAlumno.Buscar(idPersona_);
            return calcularMontoDeudaActual();
        }
        public decimal calcularMontoDeudaActual(long idPersona_,int dias_)
        {
            // Same as above, but a month only counts as a charge once its gap from today reaches
            // dias_ days.
            _dependiente = cuAlumno.Buscar(idPersona_);
            return calcularMontoDeudaActual(dias_);
        }

        /// <summary>
        /// Debt is the sum of the generated charges minus the stored net balance from
        /// TotalAcumulado. Generated charges have importeHaber 0, so the first term is the number
        /// of charges times tarifaMensual. Example: four charges of 50 give 200, and a stored
        /// balance of 180 leaves a debt of 20; a balance above 200 makes the result negative.
        /// </summary>
        public decimal calcularMontoDeudaActual(int dias_)
        {
            decimal totalACobrar = 0;
            decimal deuda = 0;

            List<cAlumnoCobroCargo> cargos = this.calcularCargosVirtuales(dias_);

            // An empty charge list sums to 0, so the result is then just minus the stored balance.
            totalACobrar = cargos.Sum(x => x.importeDebe - x.importeHaber);

            deuda = totalACobrar - this.TotalAcumulado();

            return deuda;
        }

        /// <summary>
        /// Same calculation, using the fixed 30-day threshold of calcularCargosVirtuales.
        /// </summary>
        public decimal calcularMontoDeudaActual()
        {
            decimal totalACobrar = 0;
            decimal deuda = 0;

            List<cAlumnoCobroCargo> cargos = this.calcularCargosVirtuales();

            totalACobrar = cargos.Sum(x => x.importeDebe - x.importeHaber);

            deuda = totalACobrar - this.TotalAcumulado();

            return deuda;
        }

        /// <summary>
        /// Fills this instance as a new entry for idPersona_: today's date, the dependent, the
        /// payer from the dependent's getIdPagador, the payer's account IBAN and zero amounts. If
        /// no payer is found, a WPF error message box is shown and these fields keep their previous
        /// values. Nothing is written to the database.
        /// </summary>
        public void construirCargoAlumnoVacio(long idPersona_)
        {
            _dependiente = cuAlumno.Buscar(idPersona_);
            // The dependent must exist, because getIdPagador is called on it directly.
            _pagador = cuAlumno.Buscar(_dependiente.getIdPagador());
            if (_pagador == null)
            {
                System.Windows.MessageBox.Show("Error, no logramos encontrar al Pagador para persona ID: " + idPersona_.ToString(), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            else
            {
                // getCuentaBancaria must return an account, because its IBAN is read without a
                // null check.
                cCuentaBancaria cuenta_a_cargar = _pagador.getCuentaBancaria();

                this._fechaCobroCargo = uSistema.FechaActual();
                this._idPersona = _dependiente.idPersona;
                this._idPagador = _pagador.idPersona;
                this._IBAN = cuenta_a_cargar.IBAN;
                this._importeHaber = 0;
                this._importeDebe = 0;
                this._concepto = "";

                List<cAlumnoCobroCargo> cobros = BuscarMuchosListByIdPersona(idPersona_);


            }
        }

        /// <summary>
        /// Works like construirCargoAlumnoVacio, but importeHaber receives the current debt from
        /// calcularMontoDeudaActual with the 30-day threshold, and observaciones names the charged
        /// account. _dependiente is assigned first because that calculation reads it.
        /// </summary>
        public void calcularTotalPendienteDeCobro(long idPersona_)
        {
            _dependiente = cuAlumno.Buscar(idPersona_);
            _pagador = cuAlumno.Buscar(_dependiente.getIdPagador());
            if (_pagador == null)
            {
                System.Windows.MessageBox.Show("Error, no logramos encontrar al Pagador para persona ID: " + idPersona_.ToString(), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            else
            {
                cCuentaBancaria cuenta_a_cargar = _pagador.getCuentaBancaria();

                this._fechaCobroCargo = uSistema.FechaActual();
                this._idPersona = _dependiente.idPersona;
                this._idPagador = _pagador.idPersona;
                this._IBAN = cuenta_a_cargar.IBAN;
                // Example: a debt of 20 stores 20 here, with importeDebe 0.
                this._importeHaber = calcularMontoDeudaActual();
                this._importeDebe = 0;
                this._concepto = "";

                List<cAlumnoCobroCargo> cobros = BuscarMuchosListByIdPersona(idPersona_);
                this._observaciones = "Cobro cargado a la cuenta: " + cuenta_a_cargar.IBAN;
                
            }

        }
        /// <summary>
        /// dias_ form: the debt comes from calcularMontoDeudaActual(dias_), so a month counts as
        /// charged once it is dias_ days old.
        /// </summary>
        public void calcularTotalPendienteDeCobro(long idPersona_ , int dias_)
        {
            _dependiente = cuAlumno.Buscar(idPersona_);
            _pagador = cuAlumno.Buscar(_dependiente.getIdPagador());
            if (_pagador == null)
            {
                System.Windows.MessageBox.Show("Error, no logramos encontrar al Pagador para persona ID: " + idPersona_.ToString(), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            else
            {
                cCuentaBancaria cuenta_a_cargar = _pagador.getCuentaBancaria();

                this._fechaCobroCargo = uSistema.FechaActual();
                this._idPersona = _dependiente.idPersona;
                this._idPagador = _pagador.idPersona;
                this._IBAN = cuenta_a_cargar.IBAN;
                this._importeHaber = calcularMontoDeudaActual(dias_);
                this._importeDebe = 0;
                this._concepto = "";

                List<cAlumnoCobroCargo> cobros = BuscarMuchosListByIdPersona(idPersona_);
                this._observaciones = "Cobro cargado a la cuenta: " + cuenta_a_cargar.IBAN;

            }

        }

        /// <summary>
        /// Net stored balance of the dependent: the sum of importeHaber minus importeDebe over its
        /// rows dated on or after its fechaInicioActividad. isnull turns the empty case into 0.
        /// </summary>
        public decimal TotalAcumulado()
        {
            decimal totalAcumulado = 0;
            SqlConnection dataConnection = new SqlConnection(uConexion.cadena_conexion);
            // Convert style 112 renders the stored date as yyyymmdd, and the C# side formats the
            // start date the same way, unquoted. SQL Server converts the text to a number before
            // comparing, which keeps date order and ignores the time of day. The filter is on
            // idPersona only.
            string select = "select isnull(SUM(importeHaber - importeDebe),0) as totalAcumulado from alumnoCobroCargo WHERE (idPersona = " + _dependiente.idPersona.ToString() + " and convert(varchar, fechaCobroCargo,112)>=" + _dependiente.fechaInicioActividad.ToString("yyyyMMdd") + ")";
            dataConnection.Open();
            try
            {
                SqlCommand dataCommand = new SqlCommand(select, dataConnection);
                SqlDataReader dataReader = dataCommand.ExecuteReader();
                // An aggregate without GROUP BY yields exactly one row, so a single Read is
                // enough.
                dataReader.Read();
                totalAcumulado = Convert.ToDecimal(dataReader["totalAcumulado"]);
            }
            finally
            {
                dataConnection.Close();
            }
            return totalAcumulado;
        }

        public List<cAlumnoCobroCargo> calcularCargosVirtuales()
        {
            // The instance forms pass the loaded _dependiente, which must already be set.
            return calcularCargosVirtuales(_dependiente);
        }
        public List<cAlumnoCobroCargo> calcularCargosVirtuales(int dias_)
        {
            return calcularCargosVirtuales(_dependiente,dias_);
        }

        /// <summary>
        /// Builds monthly charges since the dependent's start in memory and never saves them.
        /// Starting with i at -1, each pass measures the gap between today and the start moved i
        /// months; while the gap is at least 30 days, it adds a charge dated at the start moved i+1
        /// months, with tarifaMensual as importeDebe. Example: today 75 days after the start, with
        /// 30-day months, gives gaps of about 105, 75, 45 and 15 days for i from -1 to 2, so three
        /// charges: at the start and one and two months later.
        /// </summary>
        public static List<cAlumnoCobroCargo> calcularCargosVirtuales(cuAlumno dependiente_)
        {
            List<cAlumnoCobroCargo> cargosVirtuales = new List<cAlumnoCobroCargo>();
            // Today is read once, so every pass compares against the same date.
            DateTime actual = uSistema.FechaActual();
            int i = -1;
            while((actual.Subtract(dependiente_.fechaInicioActividad.AddMonths(i))).Days >= 30)
            {
                // The -1 key marks the charge as existing only in memory. The month name in
                // concepto follows the current culture through the MMMM format.
                cAlumnoCobroCargo cargoAlumno = new cAlumnoCobroCargo(uSistema.coreConfig.Mandt, -1);
                cargoAlumno.fechaCobroCargo = dependiente_.fechaInicioActividad.AddMonths(i + 1);
                cargoAlumno.concepto = "Mensualidad " + (dependiente_.fechaInicioActividad.AddMonths(i + 1)).ToString("MMMM");
                cargoAlumno.observaciones = "Cargo creado de manera automatica (no se registra en base de datos)";
                cargoAlumno.tipoCobroCargo = "C";
                cargoAlumno.importeDebe = dependiente_.tarifaMensual;
                cargoAlumno.importeHaber = 0;
                cargosVirtuales.Add(cargoAlumno);
                i++;

            }
            return cargosVirtuales;


        }
        public static List<cAlumnoCobroCargo> calcularCargosVirtuales(cuAlumno dependiente_ , int dias_)
        {
            // Example with dias_ 0 and today 75 days after the start, in 30-day months: the gaps
            // of 105, 75, 45 and 15 days all pass, and at i = 3 the date lies 15 days ahead, so
            // the loop stops. That gives four charges, the last dated 15 days after today.
            List<cAlumnoCobroCargo> cargosVirtuales = new List<cAlumnoCobroCargo>();
            int i = -1;
            // Same loop as the overload without days, but the threshold is dias_ rather than 30.
            // With dias_ of 0 or less the loop still ends: as i grows the checked date moves past
            // today and the gap keeps shrinking until it falls below dias_. The current date is
            // re-read on every pass.
            while ((uSistema.FechaActual().Subtract(dependiente_.fechaInicioActividad.AddMonths(i))).Days >= dias_)
            {
                cAlumnoCobroCargo cargoAlumno = new cAlumnoCobroCargo(uSistema.coreConfig.Mandt, -1);
                cargoAlumno.fechaCobroCargo = dependiente_.fechaInicioActividad.AddMonths(i + 1);
                cargoAlumno.concepto = "Mensualidad " + (dependiente_.fechaInicioActividad.AddMonths(i + 1)).ToString("MMMM");
                cargoAlumno.observaciones = "Cargo creado de manera automatica (no se registra en base de datos)";
                cargoAlumno.tipoCobroCargo = "C";
                cargoAlumno.importeDebe = dependiente_.tarifaMensual;
                cargoAlumno.importeHaber = 0;
                cargosVirtuales.Add(cargoAlumno);
                i++;

            }
            return cargosVirtuales;


        }

    }


}
