namespace Calabash.Serializer.Interface
{
    /// <summary>
    /// Objects that write themselves as JSON text.
    /// </summary>
    public interface IJsonSerialize
    {
        /// <summary>
        /// The implementer writes the JSON itself, so its fields and format are its own.
        /// </summary>
        string Serialize();
    }

    /// <summary>
    /// Marker for objects kept in ini form.
    /// </summary>
    public interface Iini
    {
    }
}
