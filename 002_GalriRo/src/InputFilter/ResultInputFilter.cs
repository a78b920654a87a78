using Android.Text;
using Java.Lang;

namespace GalriRo.InputFilter
{
    /// <summary>
    /// An input filter that judges the text an edit would leave in the field: the edit is taken
    /// as it is when that text is accepted, else nothing is inserted; a whole text set at once
    /// keeps its accepted start.
    /// </summary>
    public abstract class ResultInputFilter : Java.Lang.Object, IInputFilter
    {
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var text = dest.ToString();
            var result = text.Substring(0, dstart) + source.SubSequenceFormatted(start, end) + text.Substring(dend);
            return Accepts(result) ? null : new Java.Lang.String(dest.Length() == 0 ? AcceptedStart(result) : string.Empty);
        }

        protected abstract bool Accepts(string result);

        protected virtual string AcceptedStart(string text)
        {
            return string.Empty;
        }
    }
}
