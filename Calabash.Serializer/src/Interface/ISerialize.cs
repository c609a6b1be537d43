/*
 * Declares two members: one that produces a string from the implementer and one that takes a
 * string in.
 */
namespace Calabash.Serializer.Interface
{
    public interface ISerialize
    {
        string Serialize();
        void Deserialize(string text);
    }
}
