/*
 * A panel that checks a license key each time its text changes and reports whether it is valid. It
 * asks the license server for the key's data, reading element 0 as a description and element 1 as
 * an integer end date. It compares that date with today's date from TimeClass and shows a coloured
 * summary, then raises LicenzaValida with the result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Bralarex.TimeFunction.Port;
using Bralarex.Risorse;

using ValtaVio.Funzioni;
using Bralarex.UserControls.Cs;

namespace BraveRix
{
    public partial class PannelloApplicazioneModuloLicenza : System.Windows.Controls.UserControl
    {
        BralarexLicenseServer server = new BralarexLicenseServer();
        TimeClass TC = new TimeClass();
        /// <summary>
        /// Every keystroke triggers a full server lookup through Controlla.
        /// </summary>
        private void txtLicenza_TextChanged(object sender, TextChangedEventArgs e)
        {
            Controlla();
        }

        public PannelloApplicazioneModuloLicenza()
        {
            InitializeComponent();
        }

        public event CambiaBoleano LicenzaValida;

        /// <summary>
        /// Valid only when the server returns data and the end date is not before today. A null or
        /// empty result shows the yellow no-data text and reports false.
        /// </summary>
        public void Controlla()
        {
            string chiave = this.txtLicenza.Text.Trim();
            string[] myArray = server.RecuperaDatiLicenza(chiave);
            int DataFinChiaveInt = 0;
            Boolean Valida = false;
            String DescrizioneLicenza = "";
            if ((myArray != null) && (myArray.Length > 0))
            {
                try
                {
                    // If the array has one element or element 1 is not an integer, the exception
                    // is caught. DataFinChiaveInt stays 0, and the date comparison below still
                    // runs.
                    DataFinChiaveInt = Convert.ToInt32(myArray[1]);
                    DescrizioneLicenza = myArray[0];
                }
                catch { labelRiepilogo.Text = ""; }

                // The comparison is strictly less than, so a key ending today still counts as
                // valid.
                if (DataFinChiaveInt < TC.MathDateNow())
                {
                    labelRiepilogo.Text = Bralarex.Resources.Resources.LicenseKeyExpired + "(" + DescrizioneLicenza + ")";
                    labelRiepilogo.Foreground = System.Windows.Media.Brushes.OrangeRed;

                }
                else
                {
                    labelRiepilogo.Text = Bralarex.Resources.Resources.DateExpiration;
                    labelRiepilogo.Text += " " + Bralarex.Resources.Resources.LicenseKey + "(" + DescrizioneLicenza + ")";
                    labelRiepilogo.Text += " : ";
                    labelRiepilogo.Text += this.TC.DammiDateTime(DataFinChiaveInt).ToLongDateString();
                    labelRiepilogo.Foreground = System.Windows.Media.Brushes.Teal;
                    Valida = true;
                }
            }
            else
            {
                labelRiepilogo.Text = Bralarex.Resources.Resources.LicenseKey + " : " + Bralarex.Resources.Resources.no_data;
                labelRiepilogo.Foreground = System.Windows.Media.Brushes.Yellow;
                if (myArray == null)
                {
                }
            }
            // Raised after every check, so subscribers also receive false when a key becomes
            // invalid.
            if (LicenzaValida != null)
            {
                LicenzaValida(this, new CambiaBoleanoEventArgs(Valida));
            }
        }

    }
}
