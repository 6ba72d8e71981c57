/*
 * Chartboost SDK enumeration of kinds of level progress, numbered from one rather than zero.
 */
namespace ChartboostSDK
{
	public enum CBLevelType
	{

		HIGHEST_LEVEL_REACHED = 1, 

		CURRENT_AREA = 2, 

		CHARACTER_LEVEL = 3, 

		OTHER_SEQUENTIAL = 4,

		OTHER_NONSEQUENTIAL = 5 

	}
}
