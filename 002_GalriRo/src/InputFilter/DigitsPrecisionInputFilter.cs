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
    }
}
