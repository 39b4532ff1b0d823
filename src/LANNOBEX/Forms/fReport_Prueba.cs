/*
 * Loads the typed dataset's personaContacto table through its table adapter on load, then renders
 * the embedded contacts report bound to that table.
 */
using System;
using System.Windows.Forms;

namespace ERP.LANNOBEX.Forms
{
    public partial class fReport_Prueba : Form
    {
        public fReport_Prueba()
        {
            InitializeComponent();
        }

        private void fReport_Prueba_Load(object sender, EventArgs e)
        {
            this.personaContactoTableAdapter.Fill(this.miniERPDataSet.personaContacto);

            this.reportViewer1.RefreshReport();
        }
    }
}
