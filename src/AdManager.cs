/*
 * Declares plain data types only: a struct of four unsigned integers, and enums naming ad options
 * such as gender, screen position, mockup style, month, orientation and size.
 */
using UnityEngine;

internal struct ABCDStruct
{
	public uint A;
	public uint B;
	public uint C;
	public uint D;
}

public enum AdGender{
	UNKNOWN,
	MALE,
	FEMALE
};

public enum AdHorizontalPosition{
	CENTER_HORIZONTAL,
	LEFT,
	RIGHT
};

public enum AdMockupStyle{
	DARK,
	LIGHT
};

/// <summary>
/// Members take default values from zero, so JANUARY is 0 and DECEMBER is 11.
/// </summary>
public enum AdMonth{
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
};

public enum AdOrientation{
	HORIZONTAL,
	VERTICAL
};

public enum AdSize{
	BANNER, 
	IAB_MRECT, 
	IAB_BANNER, 
	IAB_LEADERBOARD,
	SMART_BANNER
};

public enum AdVerticalPosition{
	CENTER_VERTICAL,
	TOP,
	BOTTOM
};
