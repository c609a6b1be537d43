using Calabash.Serializer.Interface;

namespace Calabash.Serializer
{
    public partial class IniSerialize:Iini
    {
    }
}
