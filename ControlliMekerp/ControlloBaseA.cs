/*
 * A base user control that gives derived controls a CurrentDatabase dependency property holding a
 * MekDBContext_NODB, so it can be set through XAML or a binding.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Bralarex.Risorse;   
 
 
using Bralarex.TimeFunction.Port;
using Dorrovel = Quotaci;

namespace ControlliMekerp
{
    public class ControlloBaseA : UserControl
    {
        /// <summary>
        /// The registered name must match the CLR property CurrentDatabase for XAML and bindings to
        /// resolve it; the default value is null.
        /// </summary>
        public static readonly DependencyProperty CurrentDBProperty = DependencyProperty.Register("CurrentDatabase", typeof(Dorrovel.Models.MekDBContext_NODB), typeof(ControlloBaseA), new PropertyMetadata(null, OnCurrentOrderPropertyChanged));

        /// <summary>
        /// Runs on every change of this property on any ControlloBaseA, including derived types.
        /// The as casts give null for a sender or value of another type.
        /// </summary>
        public static void OnCurrentOrderPropertyChanged(System.Windows.DependencyObject Sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {

            ControlloBaseA ctrl = Sender as ControlloBaseA;

 
            Dorrovel.Models.MekDBContext_NODB NewDatabase = e.NewValue as Dorrovel.Models.MekDBContext_NODB;

            Dorrovel.Models.MekDBContext_NODB OldDatabase = e.OldValue as Dorrovel.Models.MekDBContext_NODB;

            if (OldDatabase != null && ctrl != null)
            {
            }
            if (NewDatabase != null && ctrl != null)
            {

            }
 
        }

        /// <summary>
        /// The wrapper only calls GetValue and SetValue, because bindings set the property directly
        /// and would skip any other logic placed here.
        /// </summary>
        public Dorrovel.Models.MekDBContext_NODB CurrentDatabase 
        { 
            get 
            {
                return (Dorrovel.Models.MekDBContext_NODB)this.GetValue(CurrentDBProperty);
                } 
            set 
            { 
                this.SetValue(CurrentDBProperty, value); 
            } 
        }
    }
 
}
