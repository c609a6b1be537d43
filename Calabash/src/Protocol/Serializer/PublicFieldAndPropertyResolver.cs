/*
 * Json.NET contract resolver that serializes exactly the public instance properties, then the
 * public instance fields, inherited ones such as Message.key included; private and static members
 * stay out of the JSON.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Calabash.Protocol.Serializer
{
    class PublicFieldAndPropertyResolver : DefaultContractResolver
    {

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            var contract = new List<MemberInfo>();
            contract.AddRange(objectType.GetProperties(BindingFlags.Instance | BindingFlags.Public));
            contract.AddRange(objectType.GetFields(BindingFlags.Instance | BindingFlags.Public));
            return contract;
        }
    }
}
