// Stand-in for UnityEngine.HideInInspector (Unity engine): an editor-only mark; the field stays serialized.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }
}
