/*
 * Code-behind for a panel that only loads its XAML layout and adds no events, fields or behaviour
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraveRix
{
    /// <summary>
    /// Interaction logic for PannelloApplicazioneModuloLicenzaControllo.xaml
    /// </summary>
    public partial class PannelloApplicazioneModuloLicenzaControllo : UserControl
    {
        public PannelloApplicazioneModuloLicenzaControllo()
        {
            InitializeComponent();
        }
    }
}
