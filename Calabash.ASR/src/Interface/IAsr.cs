namespace Calabash.ASR.Interface
{
    /// <summary>
    /// Marks a speech recognition service; each service keeps its own static entry point.
    /// </summary>
    public interface IAsr
    {
    }
}
