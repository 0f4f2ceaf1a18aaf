// Stand-in for ZoomBorder of the Avalonia.Controls.PanAndZoom package (not served here): only the
// members LorriNex Home calls, zooming its child with a render transform.
using Avalonia.Media;

namespace Avalonia.Controls.PanAndZoom
{
    /// <summary>
    /// A border that zooms its child around a point, one ZoomSpeed step per call.
    /// </summary>
    public class ZoomBorder : Border
    {
        private Matrix _matrix = Matrix.Identity;

        public double ZoomSpeed { get; set; } = 1.2;

        /// <summary>
        /// Zooms in for a positive delta and out for a negative one, keeping the point (x, y) still.
        /// </summary>
        public void ZoomDeltaTo(double delta, double x, double y)
        {
            var ratio = delta > 0 ? ZoomSpeed : 1 / ZoomSpeed;
            _matrix = _matrix * Matrix.CreateTranslation(-x, -y) * Matrix.CreateScale(ratio, ratio) *
                      Matrix.CreateTranslation(x, y);
            Apply();
        }

        /// <summary>
        /// Back to the child's own size and place.
        /// </summary>
        public void Reset()
        {
            _matrix = Matrix.Identity;
            Apply();
        }

        private void Apply()
        {
            ClipToBounds = true;
            if (Child != null)
            {
                Child.RenderTransformOrigin = RelativePoint.TopLeft;
                Child.RenderTransform = new MatrixTransform(_matrix);
            }
        }
    }
}
