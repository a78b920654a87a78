/*
 * Attribute carrying one boolean that GetBooleanValue reads back from an enum member.
 */
using System;

namespace System
{
    public class BooleanValueAttribute : Attribute
    {
        public bool BooleanValue { get; protected set; }

        public BooleanValueAttribute(bool value)
        {
            BooleanValue = value;
        }
    }
}
