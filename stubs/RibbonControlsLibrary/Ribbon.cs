// Stand-in for RibbonControlsLibrary (the ribbon of the WPF toolkit, namespace Microsoft.Windows.Controls.Ribbon):
// each class is the in-box System.Windows.Controls.Ribbon class of the same name, which does the work.
// No class sets DefaultStyleKey: a derived class inherits its base class's key, so each one renders
// with the in-box ribbon style.
namespace Microsoft.Windows.Controls.Ribbon
{
    public class RibbonWindow : System.Windows.Controls.Ribbon.RibbonWindow { }
    public class Ribbon : System.Windows.Controls.Ribbon.Ribbon { }
    public class RibbonTab : System.Windows.Controls.Ribbon.RibbonTab { }
    public class RibbonGroup : System.Windows.Controls.Ribbon.RibbonGroup { }
    public class RibbonButton : System.Windows.Controls.Ribbon.RibbonButton { }
    public class RibbonToggleButton : System.Windows.Controls.Ribbon.RibbonToggleButton { }
    public class RibbonApplicationMenu : System.Windows.Controls.Ribbon.RibbonApplicationMenu { }
    public class RibbonApplicationMenuItem : System.Windows.Controls.Ribbon.RibbonApplicationMenuItem { }
    public class RibbonComboBox : System.Windows.Controls.Ribbon.RibbonComboBox { }
    public class RibbonGallery : System.Windows.Controls.Ribbon.RibbonGallery { }
    public class RibbonGalleryCategory : System.Windows.Controls.Ribbon.RibbonGalleryCategory { }
    public class RibbonQuickAccessToolBar : System.Windows.Controls.Ribbon.RibbonQuickAccessToolBar { }
}
