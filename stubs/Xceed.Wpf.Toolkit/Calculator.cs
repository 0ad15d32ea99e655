// Stand-in for the Calculator of the Xceed WPF Toolkit: a display and the keys 0-9 . + - * / = C,
// computing left to right in decimal.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Unlike the Xceed Calculator, this has no Value, Precision or memory properties and no
    /// memory, backspace, clear-entry, square-root, percent or sign keys. It takes no keyboard
    /// input, and its result appears only on the display.
    /// </summary>
    public class Calculator : ContentControl
    {
        private TextBlock display = new TextBlock { Text = "0", FontSize = 18, TextAlignment = TextAlignment.Right, Margin = new Thickness(4) };
        private decimal? accumulo;
        private string operazione;
        private bool nuovoNumero = true;

        public Calculator()
        {
            UniformGrid tasti = new UniformGrid { Columns = 4 };
            foreach (char c in "C   789/456*123-0.=+")
            {
                string tasto = c.ToString();
                if (tasto == " ") { tasti.Children.Add(new Border()); continue; }
                Button b = new Button { Content = tasto, Margin = new Thickness(2), MinWidth = 32, MinHeight = 28 };
                b.Click += (s, e) => Premi(tasto);
                tasti.Children.Add(b);
            }
            DockPanel pannello = new DockPanel();
            DockPanel.SetDock(display, Dock.Top);
            pannello.Children.Add(display);
            pannello.Children.Add(tasti);
            Content = new Border { BorderBrush = System.Windows.Media.Brushes.Gray, BorderThickness = new Thickness(1), Child = pannello };
        }

        private void Premi(string tasto)
        {
            if (char.IsDigit(tasto[0]))
            {
                display.Text = nuovoNumero || display.Text == "0" ? tasto : display.Text + tasto;
                nuovoNumero = false;
            }
            else if (tasto == ".")
            {
                if (nuovoNumero) display.Text = "0.";
                else if (!display.Text.Contains(".")) display.Text += ".";
                nuovoNumero = false;
            }
            else if (tasto == "C")
            {
                accumulo = null; operazione = null; nuovoNumero = true; display.Text = "0";
            }
            else
            {
                if (!nuovoNumero || tasto == "=") Calcola();
                operazione = tasto == "=" ? null : tasto;
                nuovoNumero = true;
            }
        }

        private void Calcola()
        {
            decimal x;
            if (!decimal.TryParse(display.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out x)) x = 0;
            try
            {
                switch (accumulo.HasValue ? operazione : null)
                {
                    case "+": accumulo += x; break;
                    case "-": accumulo -= x; break;
                    case "*": accumulo *= x; break;
                    case "/": accumulo /= x; break;
                    default: accumulo = x; break;
                }
                display.Text = accumulo.Value.ToString(CultureInfo.InvariantCulture);
            }
            catch (ArithmeticException)
            {
                accumulo = null; operazione = null; display.Text = "E";
            }
        }
    }
}
