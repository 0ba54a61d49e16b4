/*
 * Holds reflected member information, a flag for whether that member is a field, and its Type.
 */
using System;
using System.Reflection;


namespace LitJson
{
    internal struct PropertyMetadata
    {
        #pragma warning disable 0649
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
        #pragma warning restore 0649
    }
}
