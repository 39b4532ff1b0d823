// Stand-in for Microsoft.Reporting.WinForms (the report renderer, not rebuilt and served by no
// registry). It reads no .rdlc file: RefreshReport shows the report's name, its parameters and
// the rows of each data source in a grid, and those that SubreportProcessing handlers add.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode
    {
        Local,
        Remote
    }

    public class ReportParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }

        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class SubreportProcessingEventArgs : EventArgs
    {
        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class ReportErrorEventArgs : EventArgs
    {
        public Exception Exception { get; private set; }

        public ReportErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }

    public delegate void ReportErrorEventHandler(object sender, ReportErrorEventArgs e);

    public class LocalReport
    {
        public string ReportPath { get; set; }
        public string ReportEmbeddedResource { get; set; }
        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();
        public List<ReportParameter> Parameters { get; } = new List<ReportParameter>();
        public event SubreportProcessingEventHandler SubreportProcessing;

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                Parameters.RemoveAll(p => p.Name == parameter.Name);
                Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// This stub has an empty body, unlike Microsoft.Reporting.WinForms, where this method sets
        /// the permissions of the sandbox in which report expressions run.
        /// </summary>
        public void SetBasePermissionsForSandboxAppDomain(PermissionSet permissions)
        {
        }

        internal ReportDataSourceCollection ProcessSubreports()
        {
            SubreportProcessingEventArgs e = new SubreportProcessingEventArgs();
            // SubreportProcessing fires once here, with no subreport details. The real LocalReport
            // raises it for each subreport instance while processing.
            SubreportProcessing?.Invoke(this, e);
            return e.DataSources;
        }
    }

    public class ReportViewer : UserControl
    {
        private readonly FlowLayoutPanel contenido;

        public LocalReport LocalReport { get; private set; } = new LocalReport();
        public ProcessingMode ProcessingMode { get; set; }
        public event ReportErrorEventHandler ReportError;

        public ReportViewer()
        {
            contenido = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            Controls.Add(contenido);
        }

        public void Reset()
        {
            LocalReport = new LocalReport();
            contenido.Controls.Clear();
        }

        /// <summary>
        /// Shows the report: its name, its parameters and each data source's rows.
        /// </summary>
        public void RefreshReport()
        {
            // This stub renders no report definition and only lists the name, parameters and data
            // source rows. The real ReportViewer processes the .rdlc layout and draws the report.
            contenido.Controls.Clear();
            try
            {
                agregarTexto(LocalReport.ReportEmbeddedResource ?? LocalReport.ReportPath, true);
                foreach (ReportParameter parameter in LocalReport.Parameters)
                    agregarTexto(parameter.Name + ": " + parameter.Value, false);
                foreach (ReportDataSource dataSource in LocalReport.DataSources)
                    agregarDatos(dataSource);
                foreach (ReportDataSource dataSource in LocalReport.ProcessSubreports())
                    agregarDatos(dataSource);
            }
            catch (Exception ex)
            {
                ReportError?.Invoke(this, new ReportErrorEventArgs(ex));
            }
        }

        private void agregarTexto(string texto, bool titulo)
        {
            Label etiqueta = new Label { Text = texto, AutoSize = true };
            if (titulo)
                etiqueta.Font = new Font(etiqueta.Font, FontStyle.Bold);
            contenido.Controls.Add(etiqueta);
        }

        private void agregarDatos(ReportDataSource dataSource)
        {
            agregarTexto(dataSource.Name, true);
            DataGridView grid = new DataGridView
            {
                ReadOnly = true,
                AllowUserToAddRows = false,
                Width = Math.Max(400, ClientSize.Width - 30),
                Height = 150,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            grid.DataSource = dataSource.Value;
            contenido.Controls.Add(grid);
        }
    }
}
