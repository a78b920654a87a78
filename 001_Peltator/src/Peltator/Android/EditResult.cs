/*
 * Pairs an edited string with the message-box result that closed the edit; both are fixed at
 * construction and read-only.
 */
namespace Peltator.Android
{
	public class EditResult
	{
		private string _str;
		private MessageBoxResult _res;

		public EditResult(string edit, MessageBoxResult result)
		{
			this._str = edit;
			this._res = result;
		}

		public MessageBoxResult Result
		{
			get { return this._res; }
		}

		public string Msg
		{
			get { return this._str; }
		}
	}
}
