/*
 * Builds a pie chart from three labelled values, places it as a window's content and starts a WPF
 * application that shows that window.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Example
{
    /// <summary>
    /// The library's example: shows one pie chart in a window.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF needs its UI thread to be single-threaded apartment, so creating the window without
        /// this attribute fails.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            PieChart.PieChart chart = new PieChart.PieChart();
            chart.setRadius(120);
            chart.setData(new List<PieChart.PieChartSeriesItem>
            {
                new PieChart.PieChartSeriesItem("Apples", 5),
                new PieChart.PieChartSeriesItem("Pears", 3),
                new PieChart.PieChartSeriesItem("Plums", 2)
            }, "Fruit sold");
            chart.show();

            Window window = new Window();
            window.Title = "PieChart example";
            window.Content = chart;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            // Run blocks until the window closes, which ends Main.
            new Application().Run(window);
        }
    }
}
