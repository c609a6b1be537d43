/*
 * Defines MagneticState as Adsorbent or Separated, and MagneticLocation as Left, Right, Top or
 * Bottom.
 */
namespace DanmuPro.Handler
{
    public enum MagneticState
    {
        Adsorbent,
        Separated,
    }

    public enum MagneticLocation
    {
        Left,
        Right,
        Top,
        Bottom,
    }
}
