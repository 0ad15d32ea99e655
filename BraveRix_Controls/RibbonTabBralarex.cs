/*
 * A ribbon tab that adds only a settable SelectedItemName string, which this class never reads.
 */
using System;
using Microsoft.Windows.Controls; 
using Microsoft.Windows.Controls.Ribbon;
using BraveRix;

namespace BraveRix
{
    public class RibbonTabBralarex : Microsoft.Windows.Controls.Ribbon.RibbonTab
    {



        public String SelectedItemName { get; set; }

        public RibbonTabBralarex()
            : base()
        {



        }
    }
}
