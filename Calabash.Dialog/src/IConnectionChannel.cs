/*
 * Declares a parameterless void callback that signals a refresh.
 */
namespace DanmuPro
{
    public delegate void RefreshHandler();
}
