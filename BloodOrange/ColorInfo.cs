/*
 * Holds an ARGB color; RGB becomes HTML hex like "#FF8000", alpha dropped.
 */
using System;

namespace BloodOrange
{
    public record ColorInfo(byte A, byte R, byte G, byte B)
    {
        public string AsHexHtml() => "#" + BitConverter.ToString(new[] { R, G, B }).Replace("-", string.Empty);
    }

}
