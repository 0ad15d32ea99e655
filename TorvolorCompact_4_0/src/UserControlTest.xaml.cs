/*
 * Exposes the text of the rich-text element txt as the string property _Testo.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BraveRix;

namespace BraveRix
{
    /// <summary>
    /// Logica di interazione per UserControlTest.xaml
    /// </summary>
    public partial class UserControlTest : UserControl
    {
        public string _Testo
        {
            get
            {
                // Reads the whole document as plain text, and paragraph ends come back as line
                // breaks, so after setting "abc" this returns "abc" followed by a newline.
                return new TextRange(txt.Document.ContentStart, txt.Document.ContentEnd).Text;
            }
            set
            {
                txt.Document.Blocks.Clear();
                txt.Document.Blocks.Add(new Paragraph(new Run(value)));
            }
       }
        public UserControlTest()
        {
           InitializeComponent();
        }

        
    }
}
