// Stand-in for the Sparrow Chart library (Sparrow.Chart.Wpf.40): a chart is a renderer, so this keeps the
// members that the quote wizard sets (the axes, the series and their points) and draws nothing.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Sparrow.Chart
{
    [ContentProperty("Series")]
    public class SparrowChart : Control
    {
        private Collection<ColumnSeries> series = new Collection<ColumnSeries>();
        public Collection<ColumnSeries> Series { get { return series; } }

        public LinearXAxis XAxis { get; set; }
        public LinearYAxis YAxis { get; set; }
    }

    public class LinearXAxis : FrameworkElement { }

    public class LinearYAxis : FrameworkElement { }

    public class ColumnSeries : FrameworkElement
    {
        public IEnumerable PointsSource { get; set; }
    }
}
