using System.Text.RegularExpressions;

namespace GalriRo.InputFilter
{
    /// <summary>
    /// Lets a field hold a decimal number written with '.' (as GlobalSettings.NumberFormat writes
    /// it) with at most two decimals, the precision the amounts are rounded to.
    /// </summary>
    public class DigitsPrecisionInputFilter : ResultInputFilter
    {
        private static readonly Regex DecimalNumber = new Regex(@"^\d*(\.\d{0,2})?$");

        protected override bool Accepts(string result)
        {
            return DecimalNumber.IsMatch(result);
        }

        /// <summary>A computed amount set into the field shows its first two decimals.</summary>
        protected override string AcceptedStart(string text)
        {
            return Regex.Match(text, @"^\d*(\.\d{0,2})?").Value;
        }
    }
}
