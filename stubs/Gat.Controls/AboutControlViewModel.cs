// Stand-in for the About box of Gat.Controls: the values that AboutControlView shows and the Window
// that shows it.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Gat.Controls
{
    public class AboutControlViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void Cambiato(string nome)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(nome));
        }

        private string sTitle;
        public string Title { get { return sTitle; } set { sTitle = value; Cambiato("Title"); } }
        private string sPublisher;
        public string Publisher { get { return sPublisher; } set { sPublisher = value; Cambiato("Publisher"); } }
        private string sAdditionalNotes;
        public string AdditionalNotes { get { return sAdditionalNotes; } set { sAdditionalNotes = value; Cambiato("AdditionalNotes"); } }
        private string sHyperlinkText;
        public string HyperlinkText { get { return sHyperlinkText; } set { sHyperlinkText = value; Cambiato("HyperlinkText"); } }
        private Uri uHyperlink;
        public Uri Hyperlink { get { return uHyperlink; } set { uHyperlink = value; Cambiato("Hyperlink"); } }
        private ImageSource iApplicationLogo;
        public ImageSource ApplicationLogo { get { return iApplicationLogo; } set { iApplicationLogo = value; Cambiato("ApplicationLogo"); } }
        private ImageSource iPublisherLogo;
        public ImageSource PublisherLogo { get { return iPublisherLogo; } set { iPublisherLogo = value; Cambiato("PublisherLogo"); } }

        private Window wWindow;
        public Window Window { get { return wWindow; } }

        public AboutControlViewModel()
        {
            wWindow = new Window { SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            wWindow.SetBinding(Window.TitleProperty, new Binding("Title") { Source = this });
        }
    }
}
