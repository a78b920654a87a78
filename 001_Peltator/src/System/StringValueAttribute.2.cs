using System;


namespace System
{
    /// <summary>
    /// Attribute for being flexible with the definition of enumerations
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        /// <summary>
        /// The string to show
        /// </summary>
        public string Value{get;private set;}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">The string to show</param>
        public StringValueAttribute(string value)
        {
            // The setter is private, so the value is fixed once the attribute is built.
            this.Value = value;
        }
    }
}
