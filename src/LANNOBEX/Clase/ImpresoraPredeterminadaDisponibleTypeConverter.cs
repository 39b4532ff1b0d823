using System.Collections.Generic;
using System.ComponentModel;

namespace ERP.LANNOBEX.Clase {
    public class ImpresoraPredeterminadaDisponibleTypeConverter : StringConverter {

        /// <summary>
        /// Static and shared by every instance, so whatever SetList last stored is what all
        /// property grids offer.
        /// </summary>
        private static List<string> groupHeaderList = new List<string>();

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            //true means show a combobox
            return true;
        }

        /// <summary>
        /// Returning false still lets a printer name be typed that is not in the list.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            //true will limit to list. false will show the list, 
            //but allow free-form entry
            return false;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            return new TypeConverter.StandardValuesCollection(groupHeaderList);
        }

        /// <summary>
        /// Keeps the caller's list itself, not a copy, so later changes to that list show up in the
        /// dropdown.
        /// </summary>
        public static void SetList(List<string> newList) {
            groupHeaderList = newList;
        }
    } 
}
