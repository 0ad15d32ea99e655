using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Mekerp_Compact_4_0;
using Mekerp_Compact_4_0.Enumerati;
using Mekerp_Compact_4_0.Configurazione;
using MekDialog = Mekerp_Compact_4_0.Controlli.Dialog;
using Mekerp_Compact_4_0.Controlli;
using Bralarex.Casting;
using Bralarex.Generici;
using Bralarex.Dosaggio.Gestione;
using Bralarex.Dosaggio.Controls;
using Bralarex.Function.Gestione;
using Bralarex.Function.Producer;
using Bralarex.Function.ClientSide;
using Quotaci2;
using System.IO.Compression;
using System.Security;

using Bralarex.Azure.Main;
using System.Net.NetworkInformation;

using Bralarex.Printing;
using Bralarex.Talbetro.Enumerati;

namespace Talbetro
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Builds the empty shell declared in XAML; this class adds no content or behaviour of its
        /// own.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
