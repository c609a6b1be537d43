
/*
 * Orders template visibility with explicit values, from Private at 1 to Public at 3.
 */
namespace DanmuPro.Market.Local
{
    internal enum TemplateLimit
    {

        Private = 1,

        Protected = 2,

        Public = 3,
    }
}
