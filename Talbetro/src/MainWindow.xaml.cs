/*
 * Main window; its constructor only builds the XAML-defined interface through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Security;

using System.Net.NetworkInformation;


namespace Talbetro
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
