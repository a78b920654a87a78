using System.Globalization;

namespace GalriRo.InputFilter
{
    /// <summary>
    /// Lets a field hold only a number from min to max; an edit that leaves no number in that
    /// range is dropped.
    /// </summary>
    public class MinMaxInputFilter : ResultInputFilter
    {
        private readonly int _min;
        private readonly int _max;

        public MinMaxInputFilter(int min, int max)
        {
            _min = min;
            _max = max;
        }

        protected override bool Accepts(string result)
        {
            double number;
            return double.TryParse(result, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number)
                && number >= _min && number <= _max;
        }
    }
}
