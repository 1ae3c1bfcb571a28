// Stand-in for UnityEngine.SerializeField (Unity engine): marks a private field that serialized data fills.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute { }
}
