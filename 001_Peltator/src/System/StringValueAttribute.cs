/*
 * Attribute holding one string, read by GetStringValue; AttributeUsage allows it on fields only.
 */
using System;

namespace System
{
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public string StringValue { get; protected set; }

        public StringValueAttribute(string value)
        {
            StringValue = value;
        }
    }
}
