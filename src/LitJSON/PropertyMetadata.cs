/*
 * Records one reflected member: its MemberInfo, whether it is a field, its Type and separate
 * ignore flags for each direction.
 */
using System;
using System.Reflection;
namespace Alsanor.LitJSON
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
        public bool IgnoreInSerialization;
        public bool IgnoreInDeserialization;
    }
}
