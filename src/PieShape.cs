using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace PieChart
{
    internal class PieShape : Shape
    {
        /// <summary>
        /// Gets or sets the centre point of the pie.
        /// </summary>
        public double CentreX { get; set; }
        public double CentreY { get; set; }

        /// <summary>
        /// Gets or sets the radius of the pie.
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// Gets or sets the start of the arc, in degrees.
        /// </summary>
        public double StartAngle { get; set; }

        /// <summary>
        /// Gets or sets the end of the arc, in degrees.
        /// </summary>
        public double EndAngle { get; set; }

        /// <summary>
        /// Gets or sets the brush used to fill the pie while the mouse is over it.
        /// </summary>
        /// <value>The highlight fill.</value>
        public System.Windows.Media.Brush HighlightFill { get; set; }

        /// <summary>
        /// Gets or sets the background of the border of the pie.
        /// </summary>
        public System.Windows.Media.Brush BorderStroke
        {
            get { return this.Stroke; }
            set { this.Stroke = value; }
        }

        /// <summary>
        /// Initialises a new instance of the PieShape class.
        /// </summary>
        public PieShape()
        {
            // Default fill, replaced by PieChart through getPie.
            Fill = new BrushConverter().ConvertFrom("#4386D8") as SolidColorBrush;
            this.Stroke = System.Windows.Media.Brushes.White;
            this.StrokeThickness = 1;
        }

        /// <summary>
        /// Computes screen coordinates, given an angle and a radius.
        /// </summary>
        /// <param name="angle">The angle in degrees.</param>
        /// <param name="radius">The radius.</param>
        /// <returns>The screen coordinates.</returns>
        private Point ComputeCartesianCoordinate(double angle, double radius)
        {
            // convert to radians
            double angleInRadians = (Math.PI / 180.0) * (angle - 90);

            double x = radius * Math.Cos(angleInRadians);
            double y = radius * Math.Sin(angleInRadians);

            return new Point(x, y);
        }

        /// <summary>
        /// DefiningGeometry is the key to a custom shape - here's where we calculate the geometry of our shape, using
        /// our properties.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                // Create the StreamGeometry that represents the shape
                StreamGeometry geometry = new StreamGeometry();
                // The figure is a single closed wedge.
                geometry.FillRule = FillRule.EvenOdd;

                using (StreamGeometryContext context = geometry.Open())
                {
                    // Use the StreamGeometryContext that is returned to
                    // specify the shape's path.
                    this.DrawGeometry(context);
                }

                // Freeze the geometry (make it unmodifiable)
                // for additional performance benefits.
                geometry.Freeze();
                return geometry;
            }
        }
        /// <summary>
        /// The legend entry that is highlighted together with this slice. It must be set before the
        /// mouse enters, because the hover handlers use it without a null check.
        /// </summary>
        public TextBlock AssociatedTextBlock { get; internal set; }

        /// <summary>
        /// Draws the geometry.
        /// </summary>
        /// <param name="context">The context.</param>
        private void DrawGeometry(StreamGeometryContext context)
        {
            Point centre = new Point(CentreX, CentreY);
            Point startPoint = ComputeCartesianCoordinate(StartAngle, Radius);
            startPoint.Offset(CentreX, CentreY);
            Point endPoint = ComputeCartesianCoordinate(EndAngle, Radius);
            endPoint.Offset(CentreX, CentreY);

            // WPF needs to be told explicitly whether to take the long way round; a slice wider
            // than 180 degrees needs the large arc.
            bool isLargeArc = (EndAngle - StartAngle > 180);

            Size arcSize = new Size(Radius, Radius);

            // The wedge starts at the centre, runs out to the arc start, and closes back to the
            // centre.
            context.BeginFigure(centre, true, true);
            context.LineTo(startPoint, true /* is stroked */, true /* is smooth join */);

            // A single ArcTo whose start and end points coincide draws nothing, so a near-full
            // circle is split into two arcs through an intermediate point at 200 degrees.
            if (this.EndAngle - this.StartAngle > 359.9)
            {
                // it is a circle
                Point halfWay = ComputeCartesianCoordinate(200, Radius);
                halfWay.Offset(this.CentreX, this.CentreY);
                context.ArcTo(
                    halfWay,
                    arcSize,
                    0,
                    true /* is large arc */,
                    SweepDirection.Clockwise,
                    true /* is stroked */,
                    true /* is smooth join */);

                context.ArcTo(
                   endPoint,
                   arcSize,
                   0,
                   false /* is large arc */,
                   SweepDirection.Clockwise,
                   true /* is stroked */,
                   true /* is smooth join */);
            }
            else
            {
                context.ArcTo(
                  endPoint,
                  arcSize,
                  0,
                  isLargeArc /* is large arc */,
                  SweepDirection.Clockwise,
                  true /* is stroked */,
                  true /* is smooth join */);
            }
        }

        private System.Windows.Media.Brush originalFill = null;
        private System.Windows.Media.Brush originalBackground = null;
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            // Saves the current brushes so that OnMouseLeave can restore them.
            this.originalFill = this.Fill;
            this.Fill = this.HighlightFill;
            this.originalBackground = this.AssociatedTextBlock.Background;
            this.AssociatedTextBlock.Background = this.HighlightFill;
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            this.Fill = this.originalFill;
            this.AssociatedTextBlock.Background = this.originalBackground;
        }
    }
}
