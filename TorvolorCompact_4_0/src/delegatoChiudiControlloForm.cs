/*
 * Declares the handler signature and the event arguments for asking that a form be closed; the
 * arguments carry a title and, when given, the UserControl concerned.
 */
using System;
using System.Windows.Controls;

namespace BraveRix
{
    public delegate void delegatoChiudiControlloForm(object sender, System.EventArgs e);

    /// <summary>
    /// Carries the title and the form to close.
    /// </summary>
    public class delegatoChiudiControlloFormeEventArgs : EventArgs
    {
        public string _titolo;
        public UserControl _oggetto;

        public delegatoChiudiControlloFormeEventArgs(string titolo)
        {
            _titolo = titolo;
        }

        /// <summary>
        /// Chains to the title-only constructor; with that constructor alone, _oggetto stays null.
        /// </summary>
        public delegatoChiudiControlloFormeEventArgs(string titolo, UserControl oggetto)
            : this(titolo)
        {
            _oggetto = oggetto;
        }
    }
}
