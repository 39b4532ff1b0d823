namespace ERP.LANNOBEX.Forms
{
    partial class fReport_Prueba
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.miniERPDataSet = new miniERPDataSet();
            this.personaContactoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.personaContactoTableAdapter = new ERP.LANNOBEX.miniERPDataSetTableAdapters.personaContactoTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.miniERPDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.personaContactoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "DataSet_PersonaContactos";
            reportDataSource1.Value = this.personaContactoBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "ERP.LANNOBEX.Reportes.subReport_Contactos.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(284, 262);
            this.reportViewer1.TabIndex = 0;
            // 
            // miniERPDataSet
            // 
            this.miniERPDataSet.DataSetName = "miniERPDataSet";
            this.miniERPDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // personaContactoBindingSource
            // 
            this.personaContactoBindingSource.DataMember = "personaContacto";
            this.personaContactoBindingSource.DataSource = this.miniERPDataSet;
            // 
            // personaContactoTableAdapter
            // 
            this.personaContactoTableAdapter.ClearBeforeFill = true;
            // 
            // fReport_Prueba
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.reportViewer1);
            this.Name = "fReport_Prueba";
            this.Text = "fReport_Prueba";
            this.Load += new System.EventHandler(this.fReport_Prueba_Load);
            ((System.ComponentModel.ISupportInitialize)(this.miniERPDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.personaContactoBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private miniERPDataSet miniERPDataSet;
        private System.Windows.Forms.BindingSource personaContactoBindingSource;
        private ERP.LANNOBEX.miniERPDataSetTableAdapters.personaContactoTableAdapter personaContactoTableAdapter;
    }
}
