namespace Peltator.Android.Network
{
	/// <summary>
	/// Member names are spelled as they stand and are used by name elsewhere; renaming changes
	/// callers.
	/// </summary>
	public enum PseudoPingResult
	{
		NotReachalbe,
		Reachalbe,
		Timeout,
		WrongCredentials
	}
}
