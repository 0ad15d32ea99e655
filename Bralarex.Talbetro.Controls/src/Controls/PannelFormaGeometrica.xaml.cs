/*
 * A WPF user control lets the user pick a geometric shape from three radio buttons, shows a
 * matching image and reports the choice as an integer code through the cambiataForma event. Every
 * assignment to SelectedRadioButton, whether it comes from RadioButton_Checked or from outside,
 * stores the value and runs ImpostaImmagine. ImpostaImmagine picks the image URI and code, raises
 * the event and then shows the image. Assigning tipoPreventivo runs ImpostaDati, which shows or
 * hides radio buttons for the quote type. The constructor fills the button labels from Vocabolario
 * and makes the control its own DataContext.
 */
namespace Bralarex.Talbetro.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using Bralarex.Risorse;

    /// <summary>
    /// Interaction logic for PannelFormaGeometrica.xaml
    /// </summary>
    public partial class PannelFormaGeometrica : UserControl
    {

        #region SelectedRadioButton

        /// <summary>
        /// Guarda quale radio button è selezionato e imposta l'immgine
        /// </summary>
        private FormaGeometricaEnum _SelectedRadioButton;
        /// <summary>
        /// The setter has no equality check, so assigning the current value again reloads the image
        /// and raises cambiataForma a second time.
        /// </summary>
        public FormaGeometricaEnum SelectedRadioButton
        {
            get { return _SelectedRadioButton; }
            set
            {
                _SelectedRadioButton = value;
                ImpostaImmagine();
            }
        }

        #endregion


        #region Imposta immagine

        /// <summary>
        /// Imposta l'immagine in base al tipo di radiobutton
        /// </summary>
        private void ImpostaImmagine()
        {
            // A BitmapImage accepts UriSource only between BeginInit and EndInit, and the source
            // takes effect at EndInit, so the switch must set the URI inside that bracket.
            BitmapImage logo = new BitmapImage();
            logo.BeginInit();
            // The code sent with the event is 1 for Tondo, 2 for Piatto and 3 for Tubo, and it
            // stays 0 for any other value. Piatto and the default case share the transparent image
            // but send different codes, 2 and 0.
            int tipoForma = 0;
            switch (SelectedRadioButton)
            {
                case FormaGeometricaEnum.Tondo:
                    logo.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tondo02.png", UriKind.RelativeOrAbsolute);
                    tipoForma = 1;
                    break;

                case FormaGeometricaEnum.Piatto:
                    logo.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                    tipoForma = 2;
                    break;

                case FormaGeometricaEnum.Tubo:
                    logo.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tubo02.png", UriKind.RelativeOrAbsolute);
                    tipoForma = 3;
                    break;

                default:
                    logo.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                    break;
            }
            // genera l'evento passandolo alla pagina principale
            cambiataForma?.Invoke(this, new UserControls.Cs.CambiaInteroEventArgs(tipoForma));

            // The event has already been raised at this point, so handlers run while Image1 still
            // shows the previous image.
            logo.EndInit();
            Image1.Source = logo;
        }
        #endregion

        #region cambiata la forma

        /// <summary>
        /// Raised once for each assignment to SelectedRadioButton, carrying the code 0 to 3 chosen
        /// in ImpostaImmagine.
        /// </summary>
        public event UserControls.Cs.CambiaIntero cambiataForma;

        #endregion

        /// <summary>
        /// InitializeComponent must come first because Traduci writes to the radio buttons it
        /// creates. Setting DataContext to this lets the XAML bind to this control's own
        /// properties.
        /// </summary>
        public PannelFormaGeometrica()
        {
            InitializeComponent();
            Traduci();
            this.DataContext = this;
        }

        /// <summary>
        /// The squared-shape button shows two vocabulary entries joined by a slash. The method can
        /// be called again to refresh the labels in the current resource language.
        /// </summary>
        public void Traduci()
        {
            rdbQuadro.Content = Vocabolario.square + "/" + Vocabolario.Lamiera;
            rdbTondo.Content = Vocabolario.cylinder;
            rdbTubo.Content = Vocabolario.tube;
        }



        /// <summary>
        /// The sender is compared by reference with each button, so a sender that is none of the
        /// three leaves the selection unchanged.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (sender == rdbTondo) SelectedRadioButton = FormaGeometricaEnum.Tondo;
            if (sender == rdbQuadro) SelectedRadioButton = FormaGeometricaEnum.Piatto;
            if (sender == rdbTubo) SelectedRadioButton = FormaGeometricaEnum.Tubo;
        }

        #region tipoPreventivo (proper ty)

        /// <summary>
        /// Imposta questo user control come utilizzato con tubi o mono/saldature
        /// </summary>
        private ValtaVio.Tabelle.TipoPreventivoTalbetro _tipoPreventivo = ValtaVio.Tabelle.TipoPreventivoTalbetro.Nessuno;

        /// <summary>
        /// Every assignment runs ImpostaDati, even when the value is unchanged.
        /// </summary>
        public ValtaVio.Tabelle.TipoPreventivoTalbetro tipoPreventivo
        {
            get { return _tipoPreventivo; }
            set
            {
                _tipoPreventivo = value;
                ImpostaDati();
            }
        }
        #endregion

        /// <summary>
        /// Imposta lo usercontrol
        /// </summary>
        private void ImpostaDati()
        {
            // For Talbetro_tubi all three buttons are hidden and rdbQuadro is checked, which maps
            // to Piatto when its Checked event reaches RadioButton_Checked. Hidden keeps the
            // layout space, unlike Collapsed. Talbetro_Mono_Incolla hides only rdbQuadro and
            // leaves the current check untouched. Any other value, including the initial Nessuno,
            // changes nothing.
            switch (_tipoPreventivo)
            {
                case ValtaVio.Tabelle.TipoPreventivoTalbetro.Talbetro_tubi:
                    rdbQuadro.Visibility = Visibility.Hidden;
                    rdbTondo.Visibility = Visibility.Hidden;
                    rdbTubo.Visibility = Visibility.Hidden;
                    rdbQuadro.IsChecked = true;
                    break;
                case ValtaVio.Tabelle.TipoPreventivoTalbetro.Talbetro_Mono_Incolla:
                    rdbQuadro.Visibility = Visibility.Hidden;
                    rdbTondo.Visibility = Visibility.Visible;
                    rdbTubo.Visibility = Visibility.Visible;
                    break;
            }
        }
    }
}
