/*
 * Extension methods that read values attached to enum members through the custom attributes. Each
 * finds the field named by the value's ToString, takes the first attribute of the wanted type and
 * falls back to a default when the member has none.
 */
using System;
using System.Collections.Generic;

namespace System
{
    public static class ExtendedEnumMethods
    {
        public static string GetStringValue(this Enum value)
        {
            Type type = value.GetType();
            System.Reflection.FieldInfo fi = type.GetField(value.ToString());
            StringValueAttribute[] attributes =
				(StringValueAttribute[])fi.GetCustomAttributes(typeof(StringValueAttribute), false);

            // A member without the attribute yields an empty string, not null.
            return attributes.Length > 0 ? attributes[0].StringValue : string.Empty;
        }

        public static KeyValuePair<string, string> GetKeyValuePair(this Enum value)
        {
            Type type = value.GetType();
            System.Reflection.FieldInfo fi = type.GetField(value.ToString());
            KeyAndValueAttribute[] attributes =
				(KeyAndValueAttribute[])fi.GetCustomAttributes(typeof(KeyAndValueAttribute), false);

            // Without the attribute the default pair is returned, whose key and value are both
            // null.
            var returnValue = new KeyValuePair<string, string>();
            if (attributes.Length > 0) returnValue = attributes[0].KeyAndValue;
            return returnValue;
        }

        /// <summary>
        /// Same lookup as the Enum overload but accepts any object; being private it can only be
        /// called inside this class.
        /// </summary>
        private static KeyValuePair<string, string> GetKeyValuePair(this object value)
        {
            Type type = value.GetType();
            System.Reflection.FieldInfo fi = type.GetField(value.ToString());
            KeyAndValueAttribute[] attributes = 
				(KeyAndValueAttribute[])fi.GetCustomAttributes(typeof(KeyAndValueAttribute), false);
            var returnValue = new KeyValuePair<string, string>();
            if (attributes.Length > 0) returnValue = attributes[0].KeyAndValue;
            return returnValue;
        }

        public static double GetNumericValue(this Enum value)
        {
            Type type = value.GetType();
            System.Reflection.FieldInfo fi = type.GetField(value.ToString());
            NumericValueAttribute[] attributes = 
				(NumericValueAttribute[])fi.GetCustomAttributes(typeof(NumericValueAttribute), false);

            // A member without the attribute yields 0.
            return attributes.Length > 0 ? attributes[0].NumericValue : 0;
        }

        public static bool GetBooleanValue(this Enum value)
        {
            Type type = value.GetType();
            System.Reflection.FieldInfo fi = type.GetField(value.ToString());
            BooleanValueAttribute[] attributes =
				(BooleanValueAttribute[])fi.GetCustomAttributes(typeof(BooleanValueAttribute), false);

            // A member without the attribute yields false.
            return attributes.Length > 0 ? attributes[0].BooleanValue : false;
        }
    }
}
