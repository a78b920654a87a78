/*
 * Attribute pairing a key string with a value string in one KeyValuePair, returned by
 * GetKeyValuePair.
 */
using System;
using System.Collections.Generic;

namespace System
{
    public class KeyAndValueAttribute : Attribute
    {
        public KeyValuePair<string, string> KeyAndValue { get; protected set; }

        public KeyAndValueAttribute(string key, string value)
        {
            KeyAndValue = new KeyValuePair<string, string>(key, value);
        }
    }
}
