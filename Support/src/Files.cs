using System.IO;
using System.Drawing;

namespace Support
{
	/// <summary>
	/// Files-container
	/// </summary>
	public class Files
	{
		/// <summary>
		/// Gets total size of all files from specified directory
		/// </summary>
		public static long GetDirectorySize ( DirectoryInfo Dir )
		{
			long Size = 0;

			// Only files directly in Dir are counted here; subdirectories are added by recursion.
			// Any unreadable directory throws and aborts the whole sum.
			FileInfo []Files = Dir.GetFiles();
			foreach (FileInfo F in Files)
				Size += F.Length;

			DirectoryInfo []Dirs = Dir.GetDirectories();
			foreach (DirectoryInfo D in Dirs)
				Size += GetDirectorySize(D);

			return Size;
		}

		/// <summary>
		/// Deletes specified directory with all subdirs and files
		/// </summary>
		public static void DeleteDirectoryWithFiles ( string Path )
		{
			// Files are removed one by one first, then the recursive delete removes the remaining
			// directory tree.
			string []Files = Directory.GetFiles( Path, "*", SearchOption.AllDirectories );
			foreach (string FileName in Files)
				File.Delete(FileName);
			Directory.Delete ( Path, true );
		}

	}
}
