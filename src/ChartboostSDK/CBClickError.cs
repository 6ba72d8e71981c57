/*
 * Chartboost SDK enumeration of the reasons an ad click can fail.
 */
namespace ChartboostSDK
{
	public enum CBClickError
	{

		UriInvalid = 0,

		UriUnrecognized = 1,

		AgeGateFailure = 2,

		Internal = 3

	}
}
