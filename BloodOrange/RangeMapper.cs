/*
 * Maps a value linearly from a source range to a target range, then clamps and truncates it to an
 * integer.
 */
using System;

namespace BloodOrange
{
    public class RangeMapper
    {
        public double TargetMinimum { get; }
        public double TargetMaximum { get; }
        public double SourceMinimum { get; }
        public double SourceMaximum { get; }

        public RangeMapper(double targetMinimum, double targetMaximum, double sourceMinimum, double sourceMaximum)
        {
            TargetMinimum = targetMinimum;
            TargetMaximum = targetMaximum;
            SourceMinimum = sourceMinimum;
            SourceMaximum = sourceMaximum;
        }

        public int FromSource(double x)
        {
            // Source 0..10, target 0..100: x = 2.5 gives 25.
            var mapped = (TargetMaximum - TargetMinimum) * (x - SourceMinimum) / (SourceMaximum - SourceMinimum) + TargetMinimum;
            // x = 20 gives 200, which clamps to 100; 99.9 truncates to 99.
            return (int)Math.Truncate(Math.Min(TargetMaximum, Math.Max(TargetMinimum, mapped)));
        }
    }
}
