/*
 * Edits one charge or payment in a window. The constructor copies the object's fields into the
 * controls. The save button validates both amounts, copies the controls back and saves through
 * cAlumnoCobroCargo.CrearModificarID. The window closes only when the save succeeds.
 */
using System;
using System.Windows;
using ERP.LANNOBEX.Clase.Maestros;
using xCore;

namespace ERP.LANNOBEX.Windows {
    /// <summary>
    /// Shows a charge or payment and saves it with cAlumnoCobroCargo.CrearModificarID.
    /// </summary>
    public partial class wCobroAlumno : Window {
        private cAlumnoCobroCargo cobroCargo;

        public wCobroAlumno(ref cAlumnoCobroCargo cobroCargo_) {
            InitializeComponent();
            cobroCargo = cobroCargo_;
            this.Title = cobroCargo.idCobroCargo == 0 ? "Nuevo Cobro / Cargo" : "Cobro / Cargo Id: " + cobroCargo.idCobroCargo;
            txtAlumno.Text = cobroCargo.getNombrePersonaCuenta;
            txtPagador.Text = cobroCargo.getNombrePagador;
            dpFecha.SelectedDate = cobroCargo.fechaCobroCargo;
            txtTipo.Text = cobroCargo.tipoCobroCargo;
            txtConcepto.Text = cobroCargo.concepto;
            txtDebe.Text = cobroCargo.importeDebe.ToString();
            txtHaber.Text = cobroCargo.importeHaber.ToString();
            txtIBAN.Text = cobroCargo.IBAN;
            txtObservaciones.Text = cobroCargo.observaciones;
        }

        private void btnGuardar_Click(object sender, RoutedEventArgs e) {
            decimal debe, haber;
            // Both amounts must parse as decimals in the current culture; otherwise nothing is
            // changed or saved.
            if (!decimal.TryParse(txtDebe.Text, out debe) || !decimal.TryParse(txtHaber.Text, out haber)) {
                MessageBox.Show("Los importes no son validos", "Atencion", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // An empty date picker stores uSistema.FechaActual().
            cobroCargo.fechaCobroCargo = dpFecha.SelectedDate ?? uSistema.FechaActual();
            cobroCargo.tipoCobroCargo = txtTipo.Text;
            cobroCargo.concepto = txtConcepto.Text;
            cobroCargo.importeDebe = debe;
            cobroCargo.importeHaber = haber;
            cobroCargo.IBAN = txtIBAN.Text;
            cobroCargo.observaciones = txtObservaciones.Text;

            // The fields above are already set, so a failed save leaves them changed while the
            // window stays open showing the error.
            uRetorno retorno = cAlumnoCobroCargo.CrearModificarID(ref cobroCargo);
            if (retorno.Correcto) {
                // The id set by the save is shown just before closing.
                this.Title = "Cobro / Cargo Id: " + cobroCargo.idCobroCargo;
                this.Close();
            } else {
                MessageBox.Show(retorno.Mensaje, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
