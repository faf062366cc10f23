/*
 * Holds one slice's legend label and integer value for PieChart.setData.
 */
namespace PieChart
{
    public class PieChartSeriesItem
    {
        public string Legend { get; set; }
        public int Value { get; set; }

        public PieChartSeriesItem(string legend, int value)
        {
            this.Legend = legend;
            this.Value = value;
        }
    }
}
