/*
 * Eases animation progress through a cubic-bezier curve whose control points are (0.7, 0.3) and
 * (0.3, 0.7).
 */
using Avalonia.Animation.Easings;

namespace LorriNex.Home.Functions
{
    public class CubicLoadAnimation : Easing
    {
        private readonly CubicBezier _cubicBezier = new CubicBezier(0.7,0.3,0.3,0.7); 
        
        public override double Ease(double progress)
        {
            return _cubicBezier.Solve(progress);
        }
    }
}
