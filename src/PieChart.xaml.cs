/*
 * Builds a pie chart control from a list of labelled integer values. setData stores the series and
 * title, then calls prepare. prepare sums the values, makes one random gradient per item, turns
 * each item's share of the total into start and end angles, and pairs each slice with a legend
 * text block laid out in two columns. Slices and legend wait in fields until show puts them into
 * the two grids, so setData must run before show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PieChart
{
    /// <summary>
    /// Interaction logic for PieChart.xaml
    /// </summary>
    public partial class PieChart : UserControl
    {
        /// <summary>
        /// Holds one gradient brush per series item, in the same order as Series, and
        /// preparePallete rebuilds it on each prepare.
        /// </summary>
        ArrayList myPallete;

        List<PieShape> pieList;

        ArrayList legendList;

        StackPanel legendPanel;

        double radius;

        /// <summary>
        /// Sets the upper bound on series items. preparePallete throws above it, and half of it, 10
        /// by integer division, is where the legend columns split.
        /// </summary>
        private int MAX_SIZE = 21;

        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register("Series",
            typeof(List<PieChartSeriesItem>), typeof(PieChart), null);
        public List<PieChartSeriesItem> Series
        {
            get { return (List<PieChartSeriesItem>)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }

        public PieChart()
        {
            InitializeComponent();
            radius = 140;
        }

        public void setData(List<PieChartSeriesItem> series, string title)
        {
            Series = series;
            this.chartTitle.Text = title;
            prepare();
        }

        public void setRadius(double r)
        {
            this.radius = r;
        }

        /// <summary>
        /// Rebuilds the slice list on each call. With a null or zero-total series it stops early
        /// and leaves pieList empty and legendPanel null, so show() adds no slices and no legend.
        /// </summary>
        private void prepare()
        {
            pieList = new List<PieShape>();
            this.legendPanel = null;
            int total = getTotalEntities();
            if (total == 0)
            {
                return;
            }
            preparePallete();

            double startAngle = 0;
            double endAngle = 0;
            // Every slice shares this one highlight brush, and PieShape swaps it in as the slice
            // fill and legend background while the mouse is over the slice.
            LinearGradientBrush highlightBrush = getBrush(255, 200, 200, 0, 220, 220, 128);
            int count = 0;
            legendList = new ArrayList();

            foreach (PieChartSeriesItem item in Series)
            {
                TextBlock block = new TextBlock();
                block.Text = item.Legend + " (" + item.Value + ")";
                // The text takes the same brush as its slice so legend colours match, and count
                // stays in range because preparePallete rejects more than MAX_SIZE items.
                block.Foreground = myPallete[count] as LinearGradientBrush;
                block.Margin = new Thickness(5);
                block.FontSize = 14;
                block.FontWeight = FontWeights.Bold;
                this.legendList.Add(block);


                // Each slice spans its share of 360 degrees, starting where the previous one
                // ended. Example: values 1 and 3 give a total of 4, so the slices run 0 to 90 and
                // 90 to 360.
                endAngle = startAngle + (item.Value * 360.0) / total;
                PieShape shape = getPie(startAngle, endAngle, myPallete[count] as LinearGradientBrush, highlightBrush, block);
                this.pieList.Add(shape);

                startAngle = endAngle;
                count = count + 1;
            }

            this.legendPanel = new StackPanel();
            this.legendPanel.Orientation = Orientation.Horizontal;

            StackPanel panel = new StackPanel();
            StackPanel panel2 = new StackPanel();

            this.legendPanel.Children.Add(panel);
            this.legendPanel.Children.Add(panel2);
            panel.Orientation = Orientation.Vertical;
            panel2.Orientation = Orientation.Vertical;
            panel2.Margin = new Thickness(30, 0, 0, 0);

            // Items 0 to 9 go to panel2, which is added second and indented by 30, and items from
            // index 10 on go to panel.
            for (int i = 0; i < this.Series.Count; i++)
            {
                if (i >= MAX_SIZE / 2)
                {
                    panel.Children.Add(legendList[i] as TextBlock);
                }
                else
                {
                    panel2.Children.Add(legendList[i] as TextBlock);
                }
            }

        }

        private void preparePallete()
        {
            this.myPallete = new ArrayList();

            if (this.Series.Count > MAX_SIZE)
            {
                throw new ArgumentException("Number of pies more than supported by the control");
            }

            Random r = new Random();
            for (int i = 0; i < this.Series.Count; i++)
            {
                // Next excludes its upper bound, so each channel is 50 to 224, and adding 20 for
                // the second stop gives at most 244, which still fits in a byte.
                byte r1 = (byte)r.Next(50, 225);
                byte g1 = (byte)r.Next(50, 225);
                byte b1 = (byte)r.Next(50, 225);

                LinearGradientBrush g = getBrush(255, r1, g1, b1, (byte)(r1 + 20), (byte)(g1 + 20), (byte)(b1 + 20));
                this.myPallete.Add(g);
            }
        }

        private PieShape getPie(double startAngle, double endAngle, LinearGradientBrush brush,
            LinearGradientBrush highlightBrush, TextBlock block)
        {
            PieShape p = new PieShape();
            // The centre sits 20 pixels in from the top-left, so with the default radius of 140
            // the slice is centred at (160, 160).
            p.CentreX = radius + 20;
            p.CentreY = radius + 20;
            p.Radius = radius;
            p.StartAngle = startAngle;
            p.EndAngle = endAngle;
            p.Fill = brush;
            p.HighlightFill = highlightBrush;
            p.AssociatedTextBlock = block;
            return p;
        }

        private static LinearGradientBrush getBrush(byte alpha, byte r1, byte g1, byte b1, byte r2, byte g2, byte b2)
        {
            LinearGradientBrush b = new LinearGradientBrush();
            b.StartPoint = new System.Windows.Point(0, 0);
            b.EndPoint = new System.Windows.Point(1, 1);

            GradientStop s1 = new GradientStop();
            GradientStop s2 = new GradientStop();
            s1.Color = Color.FromArgb(alpha, r1, g1, b1);
            // The first colour holds until 40 percent along the top-left to bottom-right diagonal,
            // blends into the second by 75 percent, then holds.
            s1.Offset = 0.40;
            s2.Color = Color.FromArgb(alpha, r2, g2, b2);
            s2.Offset = 0.75;

            b.GradientStops.Add(s1);
            b.GradientStops.Add(s2);
            return b;
        }

        private int getTotalEntities()
        {
            int temp = 0;
            // A null series counts as a zero total, which makes prepare stop before it reads
            // Series.
            if (this.Series == null)
            {
                return temp;
            }
            foreach (PieChartSeriesItem item in this.Series)
            {
                temp = temp + item.Value;
            }
            return temp;
        }

        /// <summary>
        /// Replaces whatever an earlier call showed, so calling it again after setData shows only
        /// the new slices and legend.
        /// </summary>
        public void show()
        {
            this.PieGrid.Children.Clear();
            this.legendGrid.Children.Clear();
            foreach (PieShape shape in this.pieList)
            {
                this.PieGrid.Children.Add(shape);
            }
            if (this.legendPanel != null)
            {
                this.legendGrid.Children.Add(this.legendPanel);
            }
        }

    }
}
