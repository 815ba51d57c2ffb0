/*
 * Holds data taken by reflection: a MemberInfo, its Type, and whether the member is a field.
 */
using System;
using System.Reflection;


namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }
}
