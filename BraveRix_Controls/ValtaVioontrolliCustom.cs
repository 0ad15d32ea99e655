/*
 * Two custom controls. One is a date picker that exposes its date as an integer built by
 * TimeClass; the other is a wizard that can jump to a page by name.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using Bralarex.TimeFunction.Port; 
using BraveRix;
using Xceed.Wpf.Toolkit;
using Bralarex.Risorse;

namespace BraveRix
{
    public class BralarexData : System.Windows.Controls.DatePicker
    {
        TimeClass TC = new TimeClass();
        /// <summary>
        /// Fallback value returned when TC is null.
        /// </summary>
        private int iDataMatematicaINT = 19000101; 
        /// <summary>
        /// The getter recomputes the integer from SelectedDate on each read, using now when no date
        /// is picked. The stored field is returned as is only if conversion throws. The setter
        /// stores the integer and turns it back into SelectedDate.
        /// </summary>
        public int DataMatematicaINT
        {
            get
            {
                if (TC != null)
                {
                    try 
                    {
                        this.iDataMatematicaINT = TC.MathDate(this.SelectedDate ?? DateTime.Now);
                    }
                    catch { }
                }
                else
                {
                    this.iDataMatematicaINT = 19000101;
                }
                return this.iDataMatematicaINT;
            }
            set 
            {
                this.iDataMatematicaINT = value;
                if (TC != null)
                {
                    try { this.SelectedDate = TC.DammiDateTime(value); }
                    catch { }
                }else
                {
                    this.SelectedDate = DateTime.Now;
                }
            }
        } 
        
        
        
        public BralarexData()
            : base()
        {
            this.Background = System.Windows.Media.Brushes.Beige;
        }
        public void Now()
        {
            this.SelectedDate = DateTime.Now;
        }

    }
    public class BralarexWizard : Wizard
{
    public BralarexWizard()
        : base()
    { }

    /// <summary>
    /// Pages are matched by their Name. If several share it, the last one becomes current; if none
    /// matches, the current page stays.
    /// </summary>
    public void ForzaPagina(string nomePagina)
    {

        foreach (WizardPage pagina in Items)
        {
            if (pagina.Name == nomePagina)
            {
                CurrentPage = pagina;
            }
        }

    }


}


}
