/*
 * Seven tag values numbered one to seven, so zero matches no named tag.
 */
using System;

namespace com.adjust.sdk
{
	public enum JSONBinaryTag
	{
		Array = 1,
		Class,
		Value,
		IntValue,
		DoubleValue,
		BoolValue,
		FloatValue
	}
}
