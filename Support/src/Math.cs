using System;

namespace Support
{
	/// <summary>
	/// Math-container
	/// </summary>
	public class Math
	{
		/// <summary>
		/// Calculate the count of pages by records count and page size
		/// </summary>
		public static int GetPagesCount ( int RecordsCount, int PageSize )
		{
			// Rounds up: 25 records with page size 10 give 2, and since 20 < 25 the result is 3.
			// PageSize 0 throws DivideByZeroException.
			int PagesCount = RecordsCount / PageSize;
			if (( PagesCount * PageSize ) < RecordsCount ) PagesCount++;

			return PagesCount;
		}

		/// <summary>
		/// Converts string to integer
		/// </summary>
		public static bool Val( string Source, ref int Number )
		{
			// Init out-parameter Number:
			Number = 0;

			try
			{
				// A null Source converts to 0 without throwing, so null returns true.
				Number = Convert.ToInt32(Source);
			} 
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
			return true;
		}

	}

}
