/*
 * Attribute carrying one double that GetNumericValue reads, giving 0 when absent.
 */
using System;

namespace System
{
    public class NumericValueAttribute : Attribute
    {
        public double NumericValue { get; protected set; }

        public NumericValueAttribute(double value)
        {
            NumericValue = value;
        }
    }
}
