namespace Calabash.ASR.Interface
{
    /// <summary>
    /// Marks the settings model handed to a service.
    /// </summary>
    public interface IParam
    {
    }
}
