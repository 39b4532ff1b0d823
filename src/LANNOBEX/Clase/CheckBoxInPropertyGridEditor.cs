using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

namespace ERP.LANNOBEX.Clase {
    public class CheckBoxInPropertyGridEditor : UITypeEditor {

        /// <summary>
        /// Makes the property grid call PaintValue to draw a checkbox next to the value.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e) {
            // Reads mostrarCargosVirtuales from the edited object rather than the painted value,
            // so this editor only works on cConfigLANNOBEX; any other instance throws
            // InvalidCastException.
            if (((cConfigLANNOBEX)e.Context.Instance).mostrarCargosVirtuales) {
                ControlPaint.DrawCheckBox(e.Graphics, e.Bounds, ButtonState.Checked);
            } else {
                ControlPaint.DrawCheckBox(e.Graphics, e.Bounds, ButtonState.Normal);
            }
        }
    }
}
