namespace Calabash.ASR.Interface
{
    /// <summary>
    /// Marks a speech synthesis service.
    /// </summary>
    public interface ITTS
    {
    }
}
