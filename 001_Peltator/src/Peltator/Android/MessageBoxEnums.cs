namespace Peltator.Android
{
	/// <summary>
	/// None is the default value 0, the result when nothing was chosen.
	/// </summary>
	public enum MessageBoxResult 
	{
		None, OK, Cancel, Yes, No,
		// The app's spellings of OK.
		Ok = OK, Okay = OK
	}

	public enum MessageBoxButton 
	{
		OK, OKCancel, YesNoCancel, YesNo,
		// The app's spellings; an abort button is the cancel button.
		Okay = OK, OkCancel = OKCancel, OkAbort = OKCancel
	}
}
