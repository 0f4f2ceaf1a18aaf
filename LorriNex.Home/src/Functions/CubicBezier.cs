using System;
using Avalonia.Animation.Easings;

namespace LorriNex.Home.Functions
{
    /// <summary>
    /// Represents a cubic-bezier easing curve.
    /// </summary>
    public class CubicBezier
    {
        private readonly double _fCx;

        private readonly double _fBx;

        private readonly double _fAx;

        private readonly double _fCy;

        private readonly double _fBy;

        private readonly double _fAy;

        private const double Epsilon = 0.000001;

        /// <summary>
        /// Initializes a new instance of the <see cref="CubicBezier"/> class.
        /// </summary>
        /// <param name="p1X">x value of the first control point.</param>
        /// <param name="p1Y">y value of the first control point.</param>
        /// <param name="p2X">x value of the second control point.</param>
        /// <param name="p2Y">y value of the second control point.</param>
        public CubicBezier(double p1X, double p1Y, double p2X, double p2Y)
        {
            // Power-form coefficients of a Bezier curve whose endpoints are fixed at (0,0) and
            // (1,1): B(t) = ((a t + b) t + c) t. For control points (0.7,0.3),(0.3,0.7): cx = 2.1,
            // bx = 3(-0.4) - 2.1 = -3.3, ax = 1 - 2.1 + 3.3 = 2.2, so x(1) = 2.2 - 3.3 + 2.1 = 1.
            _fCx = 3d * p1X;
            _fBx = 3d * (p2X - p1X) - _fCx;
            _fAx = 1d - _fCx - _fBx;

            _fCy = 3d * p1Y;
            _fBy = 3d * (p2Y - p1Y) - _fCy;
            _fAy = 1d - _fCy - _fBy;
        }

        private double SampleCurveX(double x)
        {
            return ((_fAx * x + _fBx) * x + _fCx) * x;
        }

        private double SampleCurveY(double y)
        {
            return ((_fAy * y + _fBy) * y + _fCy) * y;
        }

        private double SampleCurveDerivativeX(double x)
        {
            return (3.0 * _fAx * x + 2.0 * _fBx) * x + _fCx;
        }

        /// <summary>
        /// Finds the curve parameter t whose x equals the given x, to within Epsilon.
        /// </summary>
        private double SolveCurveX(double x)
        {
            double t0, t1;
            var t2 = x;

            // Newton's method, up to 8 steps, starting from t = x.
            for (var i = 0; i < 8; i++)
            {
                var x2 = SampleCurveX(t2) - x;
                if (Math.Abs(x2) < (Epsilon)) return t2;

                var d2 = SampleCurveDerivativeX(t2);

                // A near-flat slope would make the Newton step divide by almost zero, so the
                // search falls back to bisection.
                if (Math.Abs(d2) < (Epsilon)) break;

                t2 -= x2 / d2;
            }

            // Bisection over t in [0,1] restarts from t = x. An x below 0 returns 0, and an x
            // above 1 returns 1.
            t0 = 0d;
            t1 = 1d;
            t2 = x;

            if (t2 < t0) return t0;
            if (t2 > t1) return t1;

            while (t0 < t1)
            {
                var x2 = SampleCurveX(t2);
                if (Math.Abs(x2 - x) < Epsilon)
                    return t2;
                if (x > x2)
                {
                    t0 = t2;
                }
                else
                {
                    t1 = t2;
                }

                t2 = (t1 - t0) * .5 + t0;
            }

            return t2;
        }

        /// <summary>
        /// Maps animation progress (x) to eased output (y) on the same curve.
        /// </summary>
        public double Solve(double x)
        {
            return SampleCurveY(SolveCurveX(x));
        }

    }
}
