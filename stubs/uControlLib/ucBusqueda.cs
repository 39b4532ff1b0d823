// Stand-in for the maker's WPF control library uControlLib: the search panel the search windows
// hold. A text box and a Buscar button run DelegadoMakeSearch; opening the selected rows (double
// click or Enter) hands them to DelegadoSeleccion.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ERP.UserCtrl
{
    public class ucBusqueda : UserControl
    {
        public delegate void TypeDelegadoSeleccion(object objeto);
        public delegate xCore.uRetorno TypeDelegadoMakeSearch(string criterio);

        public TypeDelegadoSeleccion DelegadoSeleccion;
        public TypeDelegadoMakeSearch DelegadoMakeSearch;

        public DataGrid gridBusqueda;
        private TextBox txtCriterio;
        private TextBlock txtLeyenda;

        public ucBusqueda()
        {
            txtCriterio = new TextBox { MinWidth = 200, Margin = new Thickness(2) };
            txtCriterio.KeyDown += (s, e) => { if (e.Key == Key.Enter) btnBuscar_Click(s, new RoutedEventArgs()); };
            Button btnBuscar = new Button { Content = "Buscar", Margin = new Thickness(2) };
            btnBuscar.Click += btnBuscar_Click;
            txtLeyenda = new TextBlock { Margin = new Thickness(2) };

            gridBusqueda = new DataGrid { IsReadOnly = true, CanUserAddRows = false };
            gridBusqueda.MouseDoubleClick += (s, e) => abrirSeleccion();
            gridBusqueda.PreviewKeyDown += (s, e) => { if (e.Key == Key.Enter) { abrirSeleccion(); e.Handled = true; } };

            StackPanel barra = new StackPanel { Orientation = Orientation.Horizontal };
            barra.Children.Add(txtCriterio);
            barra.Children.Add(btnBuscar);
            barra.Children.Add(txtLeyenda);

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(barra, Dock.Top);
            panel.Children.Add(barra);
            panel.Children.Add(gridBusqueda);
            Content = panel;
        }

        public void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            if (DelegadoMakeSearch == null)
                return;
            xCore.uRetorno retorno = DelegadoMakeSearch(txtCriterio.Text);
            txtLeyenda.Text = retorno.Correcto ? Convert.ToString(gridBusqueda.Tag) : retorno.Mensaje;
        }

        private void abrirSeleccion()
        {
            if (DelegadoSeleccion != null && gridBusqueda.SelectedItems.Count > 0)
                DelegadoSeleccion(gridBusqueda.SelectedItems.Cast<Object>().ToList());
        }
    }
}
