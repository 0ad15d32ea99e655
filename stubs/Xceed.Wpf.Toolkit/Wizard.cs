// Stand-in for the Wizard and WizardPage of the Xceed WPF Toolkit: the pages are the Items, the
// wizard shows CurrentPage with its Title and Description and the Help, Back, Next and Finish buttons.
// Next and Back follow the page's NextPage / PreviousPage, else the next / previous item.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit.Core;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace Xceed.Wpf.Toolkit
{
    public enum WizardPageType { Exterior, Interior, Blank }

    /// <summary>
    /// Unlike the Xceed WizardPage, this has no CanSelectNextPage, CanSelectPreviousPage, CanCancel
    /// or button-visibility property, so Back and Next are enabled whenever there is a page to go
    /// to.
    /// </summary>
    public class WizardPage : ContentControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(WizardPage));
        public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(WizardPage));
        public string Description { get { return (string)GetValue(DescriptionProperty); } set { SetValue(DescriptionProperty, value); } }

        public static readonly DependencyProperty CanFinishProperty = DependencyProperty.Register("CanFinish", typeof(bool), typeof(WizardPage));
        public bool CanFinish { get { return (bool)GetValue(CanFinishProperty); } set { SetValue(CanFinishProperty, value); } }

        /// <summary>
        /// PageType is stored but read nowhere here, whereas the Xceed WizardPage uses it to choose
        /// the exterior or interior page layout.
        /// </summary>
        public WizardPageType PageType { get; set; }
        public WizardPage NextPage { get; set; }
        public WizardPage PreviousPage { get; set; }
    }

    /// <summary>
    /// Unlike the Xceed Wizard, this has no Cancel button, Cancel event or
    /// FinishButtonClosesWindow. Finish only raises the Finish event and leaves the hosting window
    /// open.
    /// </summary>
    public class Wizard : ItemsControl
    {
        public static readonly RoutedCommand ComandoIndietro = new RoutedCommand();
        public static readonly RoutedCommand ComandoAvanti = new RoutedCommand();
        public static readonly RoutedCommand ComandoFine = new RoutedCommand();
        public static readonly RoutedCommand ComandoAiuto = new RoutedCommand();

        public static readonly RoutedEvent NextEvent = EventManager.RegisterRoutedEvent("Next", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Wizard));
        public static readonly RoutedEvent PreviousEvent = EventManager.RegisterRoutedEvent("Previous", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Wizard));
        public static readonly RoutedEvent FinishEvent = EventManager.RegisterRoutedEvent("Finish", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Wizard));
        public static readonly RoutedEvent HelpEvent = EventManager.RegisterRoutedEvent("Help", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Wizard));
        public static readonly RoutedEvent PageChangedEvent = EventManager.RegisterRoutedEvent("PageChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Wizard));

        public event CancelRoutedEventHandler Next { add { AddHandler(NextEvent, value); } remove { RemoveHandler(NextEvent, value); } }
        public event CancelRoutedEventHandler Previous { add { AddHandler(PreviousEvent, value); } remove { RemoveHandler(PreviousEvent, value); } }
        public event RoutedEventHandler Finish { add { AddHandler(FinishEvent, value); } remove { RemoveHandler(FinishEvent, value); } }
        public event RoutedEventHandler Help { add { AddHandler(HelpEvent, value); } remove { RemoveHandler(HelpEvent, value); } }
        public event RoutedEventHandler PageChanged { add { AddHandler(PageChangedEvent, value); } remove { RemoveHandler(PageChangedEvent, value); } }

        // PageChanged is raised when the wizard moves from one page to another, not when it takes
        // its first page.
        public static readonly DependencyProperty CurrentPageProperty = DependencyProperty.Register("CurrentPage", typeof(WizardPage), typeof(Wizard),
            new PropertyMetadata(null, (d, e) =>
            {
                CommandManager.InvalidateRequerySuggested();
                if (e.OldValue != null) ((Wizard)d).RaiseEvent(new RoutedEventArgs(PageChangedEvent, d));
            }));
        public WizardPage CurrentPage { get { return (WizardPage)GetValue(CurrentPageProperty); } set { SetValue(CurrentPageProperty, value); } }

        public static readonly DependencyProperty BackButtonContentProperty = DependencyProperty.Register("BackButtonContent", typeof(object), typeof(Wizard), new PropertyMetadata("< Back"));
        public object BackButtonContent { get { return GetValue(BackButtonContentProperty); } set { SetValue(BackButtonContentProperty, value); } }

        public static readonly DependencyProperty NextButtonContentProperty = DependencyProperty.Register("NextButtonContent", typeof(object), typeof(Wizard), new PropertyMetadata("Next >"));
        public object NextButtonContent { get { return GetValue(NextButtonContentProperty); } set { SetValue(NextButtonContentProperty, value); } }

        public static readonly DependencyProperty FinishButtonContentProperty = DependencyProperty.Register("FinishButtonContent", typeof(object), typeof(Wizard), new PropertyMetadata("Finish"));
        public object FinishButtonContent { get { return GetValue(FinishButtonContentProperty); } set { SetValue(FinishButtonContentProperty, value); } }

        public static readonly DependencyProperty HelpButtonContentProperty = DependencyProperty.Register("HelpButtonContent", typeof(object), typeof(Wizard), new PropertyMetadata("Help"));
        public object HelpButtonContent { get { return GetValue(HelpButtonContentProperty); } set { SetValue(HelpButtonContentProperty, value); } }

        static Wizard()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Wizard), new FrameworkPropertyMetadata(typeof(Wizard)));
        }

        public Wizard()
        {
            CommandBindings.Add(new CommandBinding(ComandoIndietro, (s, e) => Vai(PreviousEvent, PaginaPrecedente()), (s, e) => e.CanExecute = PaginaPrecedente() != null));
            CommandBindings.Add(new CommandBinding(ComandoAvanti, (s, e) => Vai(NextEvent, PaginaSuccessiva()), (s, e) => e.CanExecute = PaginaSuccessiva() != null));
            CommandBindings.Add(new CommandBinding(ComandoFine, (s, e) => RaiseEvent(new RoutedEventArgs(FinishEvent, this)), (s, e) => e.CanExecute = CurrentPage != null && CurrentPage.CanFinish));
            CommandBindings.Add(new CommandBinding(ComandoAiuto, (s, e) => RaiseEvent(new RoutedEventArgs(HelpEvent, this))));
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            if (CurrentPage == null && Items.Count > 0)
            {
                CurrentPage = Items[0] as WizardPage;
            }
        }

        private WizardPage PaginaSuccessiva()
        {
            if (CurrentPage == null) return null;
            if (CurrentPage.NextPage != null) return CurrentPage.NextPage;
            int i = Items.IndexOf(CurrentPage);
            return i >= 0 && i + 1 < Items.Count ? Items[i + 1] as WizardPage : null;
        }

        private WizardPage PaginaPrecedente()
        {
            if (CurrentPage == null) return null;
            if (CurrentPage.PreviousPage != null) return CurrentPage.PreviousPage;
            int i = Items.IndexOf(CurrentPage);
            return i > 0 ? Items[i - 1] as WizardPage : null;
        }

        private void Vai(RoutedEvent evento, WizardPage pagina)
        {
            CancelRoutedEventArgs args = new CancelRoutedEventArgs(evento, this);
            RaiseEvent(args);
            if (!args.Cancel && pagina != null)
            {
                CurrentPage = pagina;
            }
        }
    }
}

namespace Xceed.Wpf.Toolkit.Core
{
    public delegate void CancelRoutedEventHandler(object sender, CancelRoutedEventArgs e);

    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        public CancelRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }

        public bool Cancel { get; set; }
    }
}
