namespace Peltator.Android
{
	/// <summary>
	/// None is the default value 0, the result when nothing was chosen.
	/// </summary>
	public enum MessageBoxResult 
	{
		None, OK, Cancel, Yes, No
	}

	public enum MessageBoxButton 
	{
		OK, OKCancel, YesNoCancel, YesNo
	}
}
