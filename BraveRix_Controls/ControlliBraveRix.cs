using System;
using System.Globalization;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Bralarex.Risorse;

namespace BraveRix
{
    /// <summary>
    /// Text box that takes only an unsigned decimal number, with the separator of the current culture.
    /// </summary>
    public class TextBoxUnsignedDec : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            string testo = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.Text);
            double valore;
            if (!double.TryParse(testo, NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out valore))
            {
                e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }
    }

    /// <summary>
    /// Text box for an e-mail address.
    /// </summary>
    public class TextBoxEmailAddress : TextBox
    {
        public bool IsValidEmail()
        {
            try
            {
                return new MailAddress(Text.Trim()).Address == Text.Trim();
            }
            catch
            {
                return false;
            }
        }
    }

    public class MekerpContenitoreWrapPanel : WrapPanel
    {
    }

    /// <summary>
    /// Ribbon button that brings the wizard to the page named in NomePaginaWizardDaComandare.
    /// </summary>
    public class RibbonButtonWizardPage : Microsoft.Windows.Controls.Ribbon.RibbonButton
    {
        public string NomePaginaWizardDaComandare { get; set; }
    }

    /// <summary>
    /// Ribbon toggle button; Tipo says what it switches and Traduci sets its tooltip in the current language.
    /// </summary>
    public class RibbonSpecialCheckBoxButton : Microsoft.Windows.Controls.Ribbon.RibbonToggleButton
    {
        public string Tipo { get; set; }

        public void Traduci()
        {
            if (Tipo == "CALCOLATRICE")
            {
                ToolTip = Vocabolario.Calculator;
            }
        }
    }

    public static class MyEstensioni
    {
        public static void PerformClick(this Microsoft.Windows.Controls.Ribbon.RibbonButton button)
        {
            button.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, button));
        }
    }
}
