/*
 * Defines a one-method contract for types that can produce a string form of themselves.
 */
namespace Calabash.Tools.Model.Interface
{
    public interface ISerialize
    {
        /// <summary>
        /// Each implementing type decides what the returned string contains.
        /// </summary>
        string Serialize();
    }
}
