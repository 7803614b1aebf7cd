/*
 * Converts between strings and numbers. Null or empty text becomes zero or an empty string instead
 * of reaching Convert, and bools map to and from 0 and 1.
 */
using System;

public class Misc
{
	public static int toInt(string _data)
	{
		// CompareTo(string.Empty) is positive for any non-empty string, so only null and "" return
		// 0. Other text that is not a number makes Convert throw FormatException, and text out of
		// range throws OverflowException.
		if (_data != null && _data.CompareTo(string.Empty) > 0)
		{
			return Convert.ToInt32(_data);
		}
		return 0;
	}

	public static uint toUInt(string _data)
	{
		if (_data != null && _data.CompareTo(string.Empty) > 0)
		{
			return Convert.ToUInt32(_data);
		}
		return 0;
	}

	public static short toShort(string _data)
	{
		if (_data != null && _data.CompareTo(string.Empty) > 0)
		{
			return Convert.ToInt16(_data);
		}
		return 0;
	}

	public static ushort toUShort(string _data)
	{
		if (_data != null && _data.CompareTo(string.Empty) > 0)
		{
			return Convert.ToUInt16(_data);
		}
		return 0;
	}

	public static float toFloat(string _data)
	{
		if (_data != null && _data.CompareTo(string.Empty) > 0)
		{
			// Parses as double and then narrows to float, so digits past float precision are lost.
			return (float)Convert.ToDouble(_data);
		}
		return 0.0f;
	}

	public static double toDouble(string _data)
	{
		if (_data != null && _data.CompareTo(string.Empty) > 0)
		{
			return Convert.ToDouble(_data);
		}
		return 0.0;
	}

	public static string toString(string _data)
	{
		if (_data != null && _data.CompareTo(string.Empty) > 0)
		{
			return _data;
		}
		return string.Empty;
	}

	public static string toString(int _value)
	{
		return _value.ToString();
	}

	public static string toString(uint _value)
	{
		return _value.ToString();
	}

	public static string toString(short _value)
	{
		return _value.ToString();
	}

	public static string toString(ushort _value)
	{
		return _value.ToString();
	}

	/// <summary>
	/// ToString uses the current culture, so 1.5 can render as "1,5" in some locales.
	/// </summary>
	public static string toString(float _value)
	{
		return _value.ToString();
	}

	public static string toString(double _value)
	{
		return _value.ToString();
	}
	
	public static int toInt(bool value)
	{
		if(value)
			return 1;
		return 0;
	}
	/// <summary>
	/// Only 1 maps to true. Any other value, including 2 or -1, gives false.
	/// </summary>
	public static bool toBool(int value)
	{
		if(value==1)
			return true;
		return false;
	}
}
