using System;

namespace Support
{
	/// <summary>
	/// Strings-container
	/// </summary>
	public class Strings
	{
		/// <summary>
		/// Converts the string to the string array with specified char separator
		/// </summary>
		public static bool GetSubstringsFromString ( string Source, string Separator, out string []SubstringsList )
		{
			// Empty pieces are dropped, so "a;;b" gives ["a","b"]. Returns true only when there
			// are at least two pieces.
			SubstringsList = Source.Split(new string[] {Separator}, StringSplitOptions.RemoveEmptyEntries);

			return ( SubstringsList.Length > 1 );
		}

		/// <summary>
		/// Gets parameter value from the specified string like param1=value1;param2=value2;.....
		/// </summary>
		public static string GetParamFromString( string ParamsStr, string ParamName )
		{
			string []SourceParams;
			GetSubstringsFromString ( ParamsStr, ";", out SourceParams );

			string []SourceParamsValues;
			foreach ( string SourceParamValue in SourceParams )
			{
				// Pieces without "=", or with an empty name or value, are skipped. For "k=v=w",
				// "v" is returned and the rest ignored.
				if ( ! GetSubstringsFromString ( SourceParamValue, "=", out SourceParamsValues ) ) continue;
				if ( SourceParamsValues[0] == ParamName )
				{
					return SourceParamsValues[1];
				}
			}
			// A missing name and an empty value both give an empty string.
			return "";
		}

	} // Strings
}
