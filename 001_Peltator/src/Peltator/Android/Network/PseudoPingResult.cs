/*
 * Outcomes a PseudoPing reports; NotReachable is the zero value and the fallback.
 */
namespace Peltator.Android.Network
{
	public enum PseudoPingResult
	{
		NotReachable,
		Reachable,
		Timeout,
		WrongCredentials
	}
}
