/*
 * Chartboost SDK enumeration of three ways to treat the status bar.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore = 0,

		RespectButtons = 1,

		Respect = 2
	}
}
