/*
 * Three states for a process's progress: not started, in progress, and done.
 */
namespace DanmuPro.Model.Enum
{
    public enum StartingStatus
    {
        UnStart,
        Starting,
        Done
    }
}
