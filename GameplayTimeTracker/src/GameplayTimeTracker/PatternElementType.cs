/*
 * Declares the three kinds a pattern element can take: String, AnyChars and FixedChars.
 */
using System;

namespace GamePlayTimeTracker
{
	#region Types for Patterns

	enum PatternElementType
	{
		String,
		AnyChars,
		FixedChars
	}

	#endregion
}
