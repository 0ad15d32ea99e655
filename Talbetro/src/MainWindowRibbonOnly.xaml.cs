/*
 * Provides a ribbon window that, on construction, builds its XAML-defined controls and records the
 * process's current working directory; a failure in that setup is shown in a message box instead
 * of propagating. The exit menu handler closes it.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Talbetro
{
    /// <summary>
    /// Interaction logic for MainWindowRibbonOnly.xaml
    /// </summary>
    public partial class MainWindowRibbonOnly : Microsoft.Windows.Controls.Ribbon.RibbonWindow
    {
        private string dirPath = "";

        public MainWindowRibbonOnly()
        {
            try
            {
                InitializeComponent();
                this.dirPath = GetApplicationPath();
                AziendaConfig();
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void AziendaConfig()
        {


        }



        private static string GetApplicationPath()
        {
            // This is the current working directory, which need not be the executable's folder
            // when launched from elsewhere.
            return System.Environment.CurrentDirectory;
        }


        private void CaricaMenu()
        {




        }

     

        private void CreateRibbon(DataTable dt)
        {

        }

        private void ExitMenuItem_Click(object sender, RoutedEventArgs e)
        {
          
            this.Close();
           

        }

       

    }
}
