/*
 * A light-carpentry quote page sets its labels from the Vocabolario resources and chooses a
 * background image from the current UI culture. The image is Italian for the it-IT culture and
 * English for every other culture. DefaultInizio clears the weld length and thickness inputs and
 * leaves the labels and image as they are.
 */
namespace Bralarex.Talbetro.Controls
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;


    /// <summary>
    /// Interaction logic for P24Carpenteria1.xaml
    /// </summary>
    public partial class P24Carpenteria1 : UserControl
    {
        /// <summary>
        /// Traduci runs after InitializeComponent because it writes to named elements that
        /// InitializeComponent creates.
        /// </summary>
        public P24Carpenteria1()
        {
            InitializeComponent();
            Traduci();
        }
        #region Metodi generali

        /// <summary>
        /// Traduce gli indirizzi grafici delle pagine del preventivo
        /// </summary>
        public void Traduci()
        {
            /////////////////////////////////////////////////////////
            // CARPENTERIA MECCANICA LEGGERA  

            // subtitolo
            lblSubTitolo.Content = Bralarex.Risorse.Vocabolario.WeldingProcess;

            // lunghezza saldatura
            lblLunghezzaSaldatura.Content = Bralarex.Risorse.Vocabolario.WeldLength + Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.Millimeter + ")";

            // spessore della saldatura
            lblSpessoreSaldatura.Content = Bralarex.Risorse.Vocabolario.Weldthickness + Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.Millimeter + ")";

            // prepara l'immagine di sfondo
            BitmapImage logo = new BitmapImage();
            logo.BeginInit();
            // The culture name is matched exactly, so "it-IT" gets the Italian image and every
            // other name, including "it-CH", gets the English one.
            switch (Thread.CurrentThread.CurrentUICulture.ToString())
            {

                case "it-IT":
                    logo.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/carpenteria_meccanica_leggera.png", UriKind.RelativeOrAbsolute);
                    break;
                default:
                    logo.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/carpenteria_meccanica_leggera_en.png", UriKind.RelativeOrAbsolute);
                    break;
            }
            // The chosen URI is applied only here, at the end of the BeginInit/EndInit bracket.
            logo.EndInit();
            Image1.Source = logo;

        }

        /// <summary>
        /// Resetta i dati iniziali
        /// </summary>
        public void DefaultInizio()
        {
            // Only the two text boxes are reset to empty; the labels and image stay as Traduci set
            // them.
            txtLunghezzaSaldatura.Text = "";
            txtSpessore.Text = "";
        }
        #endregion
    }
}
