/*
 * Defines CutOffRule as a Danmu subtype whose constructors pass text, and optionally a color,
 * straight to Danmu.
 */
namespace Calabash.Business.GameCapture.Domain
{
    class CutOffRule : Danmu
    {
        internal CutOffRule(string txt) : base(txt)
        {
        }

        internal CutOffRule(string txt, int color) : base(txt, color)
        {
        }
    }
}
