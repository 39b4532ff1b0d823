/*
 * Shows one of several local RDLC reports in the docked ReportViewer, chosen by casting
 * paramForm.modo to enumModoForm when the form loads. Each branch of the Load handler sets a
 * report file and builds a SQL string filtered by uSistema.coreConfig.Mandt. It fills a DataTable
 * through one of the GetDataTABLE_ helpers and binds it under the dataset name the RDLC expects.
 * It then sets the ReportParameters and refreshes. The student-sheet mode loads the alumno field
 * first, because GetDataTABLE_main and the three subreport handlers read it later, when the viewer
 * renders. Failures in Load and in the query helpers appear as message boxes.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.IO;
using Microsoft.Reporting.WinForms;

using System.Data.OleDb;
using System.Data.SqlClient;

using xCore;
using ERP.LANNOBEX.Clase;
using ERP.LANNOBEX.Clase.Maestros;

namespace ERP.LANNOBEX.Forms
{
    public partial class fReportDesign : Form
    {
        /// <summary>
        /// Only the three-argument constructor sets this; with the other constructors it stays 0,
        /// and the person-based modes check it against the database before using it.
        /// </summary>
        private long idPersona;

        /// <summary>
        /// Set in Load for Pruebas and FitxaAlumno. GetDataTABLE_main and the subreport handlers
        /// dereference it, so it must be loaded before the report renders.
        /// </summary>
        private Clase.cuAlumno alumno;

        private ReportParameter pIdPersona;
        /// <summary>
        /// Rebuilt in every report branch right before SetParameters, so its value always belongs
        /// to the report currently loaded.
        /// </summary>
        private ReportParameter pVersionPrograma;

        /// <summary>
        /// Its modo selects the report in Load; for ListadoAlumnosCobrosXFechas its Objeto must
        /// hold a cParamFechas with the date range.
        /// </summary>
        xCore.uParametroForm paramForm = new xCore.uParametroForm();


        /// <summary>
        /// paramForm keeps its default instance here, so whatever modo that instance carries
        /// decides the report.
        /// </summary>
        public fReportDesign()
        {
            InitializeComponent();
        }

        public fReportDesign(xCore.uParametroForm parametroForm_)
        {
            InitializeComponent();
            paramForm = parametroForm_;
        }

        /// <summary>
        /// Needed for the Pruebas and FitxaAlumno modes, which look up the person by idPersona_.
        /// </summary>
        public fReportDesign(xCore.uParametroForm parametroForm_, long idPersona_)
        {
            InitializeComponent();
            paramForm = parametroForm_;
            idPersona = idPersona_;
        }

        /// <summary>
        /// paramForm.modo is an integer cast to this enum, so members map by position (Pruebas = 0,
        /// FitxaAlumno = 1 … ListadoDeudores = 9); reordering or inserting members changes which
        /// report a caller's number selects.
        /// </summary>
        public enum enumModoForm
        {
            Pruebas,
            FitxaAlumno,
            ListadoAlumnoAlfabetico,
            ListadoXid,
            ListadoXpagador,
            ListadoAlumnosCobrosAñoEnCurso,
            ListadoAlumnosCobrosMesEnCurso,
            ListadoAlumnosCobrosMesAnterior,
            ListadoAlumnosCobrosXFechas,
            ListadoDeudores
        }

        private void fReportDesign_Load(object sender, EventArgs e)
        {
            // Grants the report's sandbox app domain unrestricted permissions; this is done before
            // any report definition or data source is assigned below.
            System.Security.PermissionSet ps = new System.Security.PermissionSet(System.Security.Permissions.PermissionState.Unrestricted);
            reportViewer1.LocalReport.SetBasePermissionsForSandboxAppDomain(ps);

            // Any exception in a branch, including a failed cast of paramForm.Objeto, is caught
            // below and shown as a message, leaving the form open with whatever the viewer had so
            // far.
            try
            {

                // A modo outside the enum's range reaches the default case and leaves the viewer
                // without a report.
                switch ((enumModoForm)this.paramForm.modo)
                {
                    // Renders the contacts subreport definition as a top-level report, read from
                    // uSistema.coreConfig.RutaSistema rather than the current directory, with the
                    // contacts of the fixed person id 1.
                    case enumModoForm.Pruebas:


                        this.Text = "Reporte Ficha Gimnasta";

                        // The return after Close keeps the rest of Load from running on a form
                        // that is closing.
                        if (!ERP.Clase.Maestros.cAlumno.existe(uSistema.coreConfig.Mandt, idPersona))
                        {
                            MessageBox.Show("No ha sido posible encontrar a esta persona." + this.Name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Close();
                            return;
                        }
                        alumno = Clase.cuAlumno.Buscar(idPersona);

                        reportViewer1.ProcessingMode = ProcessingMode.Local;

                        reportViewer1.LocalReport.ReportPath = uSistema.coreConfig.RutaSistema + @"\Reportes\subReport_Contactos.rdlc";
                        reportViewer1.LocalReport.ReportEmbeddedResource = "subReport_Contactos.rdlc";
                        
                        ReportDataSource rptDS_Contactos = new ReportDataSource("DataSet_PersonaContactos", GetDataTABLE_Contactos(1));
                        // Clearing first guarantees the report gets exactly one source under this
                        // dataset name.
                        reportViewer1.LocalReport.DataSources.Clear();
                        reportViewer1.LocalReport.DataSources.Add(rptDS_Contactos);

                        reportViewer1.RefreshReport();
                        break;

                    case enumModoForm.FitxaAlumno:

                        this.Text = "Reporte Ficha Gimnasta";

                        if (!ERP.Clase.Maestros.cAlumno.existe(uSistema.coreConfig.Mandt, idPersona))
                        {
                            MessageBox.Show("No ha sido posible encontrar a esta persona." + this.Name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Close();
                            return;
                        }
                        alumno = Clase.cuAlumno.Buscar(idPersona);


                        reportViewer1.ProcessingMode = ProcessingMode.Local;

                        // The path is built from the process's current working directory, so a
                        // Reportes folder must exist under whatever directory is current at that
                        // moment.
                        reportViewer1.LocalReport.ReportPath = Directory.GetCurrentDirectory()  + @"\Reportes\Report_Ficha_ucAlumno.rdlc";
                        reportViewer1.LocalReport.ReportEmbeddedResource = "Report_Ficha_ucAlumno.rdlc";

                        // GetDataTABLE_main builds its query from modo and alumno.idPersona, so
                        // alumno must already be loaded.
                        ReportDataSource reportDataSource = new ReportDataSource("DataSet_ucAlumno", GetDataTABLE_main());
                        reportViewer1.LocalReport.DataSources.Clear();
                        reportViewer1.LocalReport.DataSources.Add(reportDataSource);

                        // Stays empty when the student registers their own bank account. Otherwise
                        // it holds three lines, "Pagador: DNI. <dni>", "<apellido> <nombre>" and
                        // "COD: <id>", or a warning text when devolverPagador finds no payer.
                        string s_DatosPagador= "";
                        if(alumno.registraCuentaBancaria==false)
                        {
                            cuAlumno alPag = alumno.devolverPagador();
                            if(alPag!=null)
                            { 
                                s_DatosPagador = "Pagador: DNI. " + alPag.Persona.dni + "\r\n" + alPag.Persona.apellido.Trim() + " " + alPag.Persona.nombre.Trim() + "\r\nCOD: " + alPag.idPersona.ToString();
                            }
                            else
                            {
                                s_DatosPagador = "Se ha detectado una inconsistencia en este usuario \"dependiente\", no se ha logrado localizar al PAGADOR, por favor REVISAR!. Posible causa: el pagador ha sido eliminado o no se ha asociado.";
                            }
                        }


                        // All three handlers run on every subreport request and each adds its own
                        // named source, so each subreport receives all three tables and uses the
                        // one its definition names. Each handler queries the database again every
                        // time it runs.
                        reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler_DatosContacto);
                        reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler_DatosDependiente);
                        reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler_CuentaBancaria);
    
                        // These names must match the parameters declared in
                        // Report_Ficha_ucAlumno.rdlc.
                        pIdPersona = new ReportParameter("ReportParameter_idPersona", alumno.idPersona.ToString());
                        ReportParameter pDatosPagador = new ReportParameter("ReportParameter_Pagador", s_DatosPagador);
                        pVersionPrograma = new ReportParameter("ReportParameter_VersionPrograma", Sistema.versionProgramaTexto());
                        
                        reportViewer1.LocalReport.SetParameters(new ReportParameter[] {pIdPersona, pDatosPagador, pVersionPrograma});

                        reportViewer1.RefreshReport();
                        break;   

                    // The three listing modes share one query and differ only in the ORDER BY
                    // chosen below; all three show the title "Listado Alfabetico".
                    case enumModoForm.ListadoAlumnoAlfabetico:
                    case enumModoForm.ListadoXid:
                    case enumModoForm.ListadoXpagador:

                        this.Text = "Listado Alfabetico";

                        // Only this branch resets the viewer before configuring it.
                        reportViewer1.Reset();
                        reportViewer1.ProcessingMode = ProcessingMode.Local;

                        reportViewer1.LocalReport.ReportPath = Directory.GetCurrentDirectory() + @"\Reportes\Report_ListadoAlumnos.rdlc";
                        reportViewer1.LocalReport.ReportEmbeddedResource = "Report_ListadoAlumnos.rdlc";

                        // pagador is 'EL MISMO' when the student registers their own account and
                        // has no parent. Otherwise it is the parent's trimmed name. When no parent
                        // row joins, isnull turns both parts into '', so ' ' is trimmed to an
                        // empty string.
                        string SQLconsulta = "select pers.id, ltrim(rtrim(pers.dni)) as dni, ltrim(rtrim( ltrim(rtrim(isnull(pers.apellido, ''))) +' '+ ltrim(rtrim(isnull(pers.nombre,''))) )) as nombreCompleto, " +
                        " CASE WHEN alu.registraCuentaBancaria=1 and alu.idPersonaPadre=0 THEN 'EL MISMO' " + 
                        " ELSE ltrim(rtrim( ltrim(rtrim(isnull(pag.apellido, ''))) +' '+ ltrim(rtrim(isnull(pag.nombre,''))))) " +
                        " END as pagador, " +
                        " isnull(pers.sexo, '?') as sexo, isnull(alu.activo, 0) as activo, alu.fechaInicioActividad " +
                        " from Persona pers , Alumno alu left outer join Persona pag on pag.id=  alu.idPersonaPadre " +

                        " where alu.idPersona = pers.id and alu.mandt= pers.mandt and alu.mandt=" + uSistema.coreConfig.Mandt.ToString() ;

                        // Inactive students are left out unless the module configuration asks to
                        // include them.
                        if(Sistema.moduleConfig.incluirInactivos==false)
                            SQLconsulta += " and alu.activo=1";


                        // The ORDER BY is appended after the optional activo filter because it has
                        // to end the statement.
                        switch ((enumModoForm)this.paramForm.modo)
                        {

                            case enumModoForm.ListadoAlumnoAlfabetico:
                                SQLconsulta += " order by nombreCompleto";
                                break;
                            case enumModoForm.ListadoXid:
                                SQLconsulta += " order by id";
                                break;
                            case enumModoForm.ListadoXpagador:
                                SQLconsulta += " order by pagador";
                                break;
                        }


                        // GetDataTABLE_bySQL returns an empty table after showing its own message
                        // on failure, so the report then renders with no rows instead of failing.
                        ReportDataSource rptDS_ListadoAlumnos = new ReportDataSource("DataSet_ListadoAlumnos", GetDataTABLE_bySQL(SQLconsulta));
                        reportViewer1.LocalReport.DataSources.Clear();
                        reportViewer1.LocalReport.DataSources.Add(rptDS_ListadoAlumnos);


                        pVersionPrograma = new ReportParameter("ReportParameter_VersionPrograma", Sistema.versionProgramaTexto());
                        reportViewer1.LocalReport.SetParameters(new ReportParameter[] { pVersionPrograma });


                        reportViewer1.RefreshReport();
                        break;

                    // The four charge-listing modes share the SELECT; the inner switch adds the
                    // WHERE, each variant including the Mandt filter, and the ORDER BY is added
                    // afterwards.
                    case enumModoForm.ListadoAlumnosCobrosAñoEnCurso:
                    case enumModoForm.ListadoAlumnosCobrosMesEnCurso:
                    case enumModoForm.ListadoAlumnosCobrosMesAnterior:
                    case enumModoForm.ListadoAlumnosCobrosXFechas:
                        
                    this.Text = "Listado Cobros";

                    reportViewer1.ProcessingMode = ProcessingMode.Local;

                    reportViewer1.LocalReport.ReportPath = Directory.GetCurrentDirectory() + @"\Reportes\Report_ListadoAlumnoCobros.rdlc";
                    reportViewer1.LocalReport.ReportEmbeddedResource = "Report_ListadoAlumnoCobros.rdlc";

                    // Both person joins are outer joins, so a charge whose person or payer row is
                    // missing still appears, with empty names.
                    SQLconsulta = "select cob.idCobroCargo, cob.fechaCobroCargo,  cob.tipoCobroCargo,  "+
                    "ltrim(rtrim(dep.dni)) as dniDep,  ltrim(rtrim( ltrim(rtrim(isnull(dep.apellido, ''))) +' '+ ltrim(rtrim(isnull(dep.nombre,''))) )) as nombreDependiente,  "+
                    "ltrim(rtrim(pag.dni)) as dniPag,   ltrim(rtrim( ltrim(rtrim(isnull(pag.apellido, ''))) +' '+ ltrim(rtrim(isnull(pag.nombre,''))) )) as nombrePagador,  "+
                    "cob.concepto, cob.importeDebe, cob.importeHaber,  cob.observaciones  "+
                    "from alumnoCobroCargo cob left outer join persona dep on cob.idPersona = dep.id and cob.mandt=dep.mandt "+ 
                    " left outer join Persona pag on pag.id = cob.idPagador and pag.mandt=cob.mandt ";

                    switch ((enumModoForm)this.paramForm.modo)
                        {
                            case enumModoForm.ListadoAlumnosCobrosAñoEnCurso:
                                // getdate() is evaluated on the SQL server, so "current year"
                                // follows the server's clock, not the client's.
                                SQLconsulta += " Where YEAR(cob.fechaCobroCargo) = YEAR(getdate()) and cob.mandt=" + uSistema.coreConfig.Mandt.ToString();
                                break;
                            case enumModoForm.ListadoAlumnosCobrosMesEnCurso:
                                SQLconsulta += " Where YEAR(cob.fechaCobroCargo) = YEAR(getdate()) and MONTH(cob.fechaCobroCargo)= MONTH(getdate()) and cob.mandt=" + uSistema.coreConfig.Mandt.ToString();
                                break;
                            case enumModoForm.ListadoAlumnosCobrosMesAnterior:
                                // DATEADD(m, -1, getdate()) moves to the previous month before
                                // YEAR and MONTH are taken, so in January this selects December of
                                // the previous year.
                                SQLconsulta += " Where year(cob.fechaCobroCargo) = year(DATEADD(m, -1,  getdate()))  and month(cob.fechaCobroCargo) = month(DATEADD(m, -1,  getdate())) and cob.mandt=" + uSistema.coreConfig.Mandt.ToString();
                                break;

                            case enumModoForm.ListadoAlumnosCobrosXFechas:
                                // Throws InvalidCastException if Objeto holds anything other than
                                // a cParamFechas; the outer catch reports it.
                                cParamFechas cpf = (cParamFechas)this.paramForm.Objeto;
                                // DATEADD(D, 0, DATEDIFF(D, 0, x)) drops the time part, so both
                                // bounds compare whole days inclusively: a charge at 18:30 on the
                                // final date is included. The yyyyMMdd text with style 112 is read
                                // the same way whatever the server's language setting.
                                SQLconsulta += " Where DATEADD(D, 0, DATEDIFF(D, 0, cob.fechaCobroCargo))>=convert(datetime,'"+ cpf.FechaInicial.ToString("yyyyMMdd") + "',112) " + 
                                " and DATEADD(D, 0, DATEDIFF(D, 0, cob.fechaCobroCargo)) <=convert(datetime,'" + cpf.FechaFinal.ToString("yyyyMMdd") + "',112) " + 
                                " and cob.mandt=" + uSistema.coreConfig.Mandt.ToString();
                            break;

                        }

                        SQLconsulta += " order by cob.fechaCobroCargo";



                        ReportDataSource rptDS_ListadoAlumnoCobros = new ReportDataSource("DataSet_ListadoAlumnoCobros", GetDataTABLE_bySQL(SQLconsulta));
                        reportViewer1.LocalReport.DataSources.Clear();
                        reportViewer1.LocalReport.DataSources.Add(rptDS_ListadoAlumnoCobros);

                        pVersionPrograma = new ReportParameter("ReportParameter_VersionPrograma", Sistema.versionProgramaTexto());
                        reportViewer1.LocalReport.SetParameters(new ReportParameter[] { pVersionPrograma });

                        reportViewer1.RefreshReport();
                        break;


                    // Lists active students that currently owe money; the debt is computed in
                    // memory per student, not in SQL.
                    case enumModoForm.ListadoDeudores:

                        this.Text = "Listado Deudores";

                        reportViewer1.ProcessingMode = ProcessingMode.Local;

                        reportViewer1.LocalReport.ReportPath = Directory.GetCurrentDirectory() + @"\Reportes\Report_ListadoDeudores.rdlc";
                        reportViewer1.LocalReport.ReportEmbeddedResource = "Report_ListadoDeudores.rdlc";

                        // "0.0 as deuda" only creates a numeric column to overwrite below;
                        // criterio joins both DNIs and names into one text column.
                        SQLconsulta = "select dep.id,  ltrim(rtrim(isnull(dep.dni,''))) as dniDependiente,  "+
                        "ltrim(rtrim( ltrim(rtrim(isnull(dep.dni,'')))+ ' '+ ltrim(rtrim(isnull(dep.apellido, ''))) +' '+ ltrim(rtrim(isnull(dep.nombre,''))) )) as datosDependiente,  "+
                        "ltrim(rtrim(isnull(pag.dni,''))) as dniPagador,   ltrim(rtrim( ltrim(rtrim(isnull(pag.dni,'')))+' ' + ltrim(rtrim(isnull(pag.apellido, ''))) +' '+ ltrim(rtrim(isnull(pag.nombre,''))) )) as datosPagador, "+
                        "0.0 as deuda,  (  ltrim(rtrim(isnull(dep.dni,''))) + ' ' +  ltrim(rtrim( ltrim(rtrim(isnull(dep.apellido,''))) +' '+ ltrim(rtrim(isnull(dep.nombre,''))) )) " +
                        " + ' ' +  ltrim(rtrim(isnull(pag.dni,''))) + ' ' +   ltrim(rtrim( ltrim(rtrim(isnull(pag.apellido,''))) +' '+ ltrim(rtrim(isnull(pag.nombre, ''))) ))  ) as criterio " +

                        "from alumno alu left outer join persona dep on alu.idPersona = dep.id "+
                        "left outer join Persona pag on pag.id = alu.idPersonaPadre " +
                        "where alu.activo=1 and alu.mandt=" + uSistema.coreConfig.Mandt.ToString();                        
                        

                        // One cAlumnoCobroCargo instance serves every row's debt calculation.
                        cAlumnoCobroCargo aluCob = new cAlumnoCobroCargo();

                        DataTable dtListado = GetDataTABLE_bySQL(SQLconsulta);
                        // Delete only marks a filled row as Deleted without removing it from Rows,
                        // so the foreach can continue. Rows with debt greater than 0 get the
                        // amount; a debt of 0 or below removes the student.
                        foreach (DataRow dr in dtListado.Rows)
                        {
                            decimal deuda = aluCob.calcularMontoDeudaActual(Convert.ToInt64(dr["id"]));
                            if (deuda > 0)
                            {
                                dr["deuda"] = deuda;
                            }
                            else
                            {
                                dr.Delete();
                            }
                        }
                        // AcceptChanges removes the rows marked Deleted and commits the deuda
                        // values, so the report sees debtors only.
                        dtListado.AcceptChanges();

                        ReportDataSource rptListadoDeudores = new ReportDataSource("DataSet_ListadoDeudores", dtListado);
                        reportViewer1.LocalReport.DataSources.Clear();
                        reportViewer1.LocalReport.DataSources.Add(rptListadoDeudores);

                        pVersionPrograma = new ReportParameter("ReportParameter_VersionPrograma", Sistema.versionProgramaTexto());
                        reportViewer1.LocalReport.SetParameters(new ReportParameter[] { pVersionPrograma });

                        reportViewer1.RefreshReport();
                        break;
                        
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches failures from every branch; the form stays open with an incomplete
                // report.
                MessageBox.Show("Error en reporte: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs any query into a new table. The table name does not matter because the report binds
        /// through the ReportDataSource name. On failure it shows a message and returns the table
        /// empty or partly filled.
        /// </summary>
        private System.Data.DataTable GetDataTABLE_bySQL(string Query)
        {
            DataTable dTable = new DataTable("DataSet_ucAlumno");
            try
            {
                // SqlDataAdapter.Fill opens the closed connection itself and closes it again; the
                // using disposes it afterwards.
                using (SqlConnection connection = new SqlConnection(uConexion.cadena_conexion))
                {
                    SqlCommand cmd = new SqlCommand(Query, connection);

                    SqlDataAdapter adaptador = new SqlDataAdapter(cmd);
                    adaptador.Fill(dTable);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en reporte: " + ex.Message);
            }

            return dTable;
        }

        /// <summary>
        /// Only FitxaAlumno has a query here. For any other mode a message is shown, Query_ stays
        /// empty, Fill then fails, and the catch returns an empty table after a second message.
        /// </summary>
        private System.Data.DataTable GetDataTABLE_main()
        {
            DataTable dTable = new DataTable("DataSet_ucAlumno");

            string Query_ = "";
            switch ((enumModoForm)this.paramForm.modo)
            {
                case enumModoForm.FitxaAlumno:


                // The country is outer-joined, so a person without a matching Pais row still
                // appears, with a null paisDescripcion.
                Query_ = "select alu.*, pers.dni, isnull(pers.apellido,'') as apellido, isnull(pers.nombre, '') as nombre, pers.direccion, " + 
                " pers.poblacion, pers.provincia, pers.codigoPostal, pers.fechaNacimiento, pers.sexo, pers.fotografia, pais.Descripcion as paisDescripcion "+ 
                " from Alumno alu, Persona pers Left Outer Join Pais pais on pers.idPais = pais.IdPais "+
                " where alu.idPersona = pers.id and " + 
                " alu.idPersona=" + alumno.idPersona.ToString() + " and alu.mandt =" + uSistema.coreConfig.Mandt.ToString();

                break;
    
                default:
                    MessageBox.Show("Error critico no reconozco el Modo Accion btn cancelar, F_report", "Error Critico", MessageBoxButtons.OK, MessageBoxIcon.Error);
                break;
            }

            try
            {
                using (SqlConnection connection = new SqlConnection(uConexion.cadena_conexion))
                {
                    SqlCommand cmd = new SqlCommand(Query_, connection);

                    SqlDataAdapter adaptador = new SqlDataAdapter(cmd);
                    adaptador.Fill(dTable);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en reporte: " + ex.Message);
            }

            return dTable;
        }

        /// <summary>
        /// Reports rendering errors raised by the viewer both on screen and on the console.
        /// </summary>
        private void reportViewer1_ReportError(object sender, ReportErrorEventArgs e)
        {
            MessageBox.Show("Error en reporte: " + e.Exception.Message);
            System.Console.WriteLine("ERROR!!!: " + e.Exception.Message);
        }

        /// <summary>
        /// Each subreport handler overwrites this field, so it only holds the table produced most
        /// recently.
        /// </summary>
        DataTable dt_datosSubreporte = null;

        /// <summary>
        /// Reads alumno.Persona.id, so alumno must still be loaded when the viewer processes
        /// subreports.
        /// </summary>
        void SubreportProcessingEventHandler_DatosContacto(object sender,SubreportProcessingEventArgs e)
        {
            dt_datosSubreporte = GetDataTABLE_Contactos(alumno.Persona.id);
    
            e.DataSources.Add(new ReportDataSource("DataSet_PersonaContactos", dt_datosSubreporte));
        }

        /// <summary>
        /// Contacts of one person in the current Mandt, sorted by orden. Unlike GetDataTABLE_bySQL
        /// it has no try/catch, so database errors propagate to whoever called it.
        /// </summary>
        private System.Data.DataTable GetDataTABLE_Contactos(long pIdPersona_)
        {

            string Query_ = "select cont.id, tipCont.tipoContacto,  cont.contacto , isnull(cont.observaciones,' ') as observaciones  "+
            "from personaContactos perCont, Contacto cont, TipoContacto tipCont "+
            " where perCont.idContacto = cont.id and cont.idTipoContacto = tipCont.idTipoContacto and perCont.idPersona=" + pIdPersona_.ToString() +  " and perCont.mandt = cont.mandt and perCont.mandt=" + uSistema.coreConfig.Mandt.ToString() + " order by orden ";

            DataTable dt = new DataTable("personaContacto");
            using (SqlConnection connection = new SqlConnection(uConexion.cadena_conexion))
            {
                SqlCommand cmd = new SqlCommand(Query_, connection);
                SqlDataAdapter adaptador = new SqlDataAdapter(cmd);
                adaptador.Fill(dt);
            }

            return dt;
        }

        /// <summary>
        /// Supplies the students whose idPersonaPadre is the current student, meaning the people
        /// this student is registered as parent of.
        /// </summary>
        void SubreportProcessingEventHandler_DatosDependiente(object sender, SubreportProcessingEventArgs e)
        {
            dt_datosSubreporte = GetDataTABLE_Dependiente(alumno.Persona.id);

            e.DataSources.Add(new ReportDataSource("DataSet_dependiente", dt_datosSubreporte));
        }

        private System.Data.DataTable GetDataTABLE_Dependiente(long pIdPersona_)
        {

            string Query_ = "select alu.*, pers.dni, isnull(pers.apellido,'') as apellido, isnull(pers.nombre, '') as nombre, pers.direccion, " +
            " pers.poblacion, pers.provincia, pers.codigoPostal, pers.fechaNacimiento, pers.sexo, pers.fotografia, pais.Descripcion as paisDescripcion " +
            " from Alumno alu, Persona pers Left Outer Join Pais pais on pers.idPais = pais.IdPais " +
            " where alu.idPersona = pers.id and alu.idPersonaPadre=" + pIdPersona_.ToString() + " and alu.mandt = pers.mandt and alu.mandt=" + uSistema.coreConfig.Mandt.ToString();

            DataTable dt = new DataTable("dependiente");
            using (SqlConnection connection = new SqlConnection(uConexion.cadena_conexion))
            {
                SqlCommand cmd = new SqlCommand(Query_, connection);
                SqlDataAdapter adaptador = new SqlDataAdapter(cmd);
                adaptador.Fill(dt);
            }

            return dt;
        }

        void SubreportProcessingEventHandler_CuentaBancaria(object sender, SubreportProcessingEventArgs e)
        {
            dt_datosSubreporte = GetDataTABLE_CuentaBancaria(alumno.idCuentaBancaria);

            e.DataSources.Add(new ReportDataSource("DataSet_CuentaBancaria", dt_datosSubreporte));
        }
        /// <summary>
        /// Returns an empty table when no account with this id exists in the current Mandt; the
        /// bank name is outer-joined and may be null.
        /// </summary>
        private System.Data.DataTable GetDataTABLE_CuentaBancaria(long idCuentaBancaria_)
        {

            string Query_ = "select cuen.sucursal, cuen.iban, cuen.swift, cuen.observaciones, ent.nombreEntidad " +
            " from CuentaBancaria cuen " +
            " left outer join EntidadBancaria ent on cuen.idEntidadBancaria=ent.id " +
            " where cuen.id=" + idCuentaBancaria_.ToString() + " and cuen.mandt=" + uSistema.coreConfig.Mandt.ToString();

            DataTable dt = new DataTable("cuentaBancaria");
            using (SqlConnection connection = new SqlConnection(uConexion.cadena_conexion))
            {
                SqlCommand cmd = new SqlCommand(Query_, connection);
                SqlDataAdapter adaptador = new SqlDataAdapter(cmd);
                adaptador.Fill(dt);
            }

            return dt;
        }

    }
}
