namespace GamePlayTimeTracker
{
	/// <summary>
	/// Plain data holder for one program; all fields are public to the assembly and unvalidated, so
	/// callers must keep InteractiveRuntime no larger than Runtime themselves.
	/// </summary>
	internal class MyApplicationFrame
	{
		internal string ExecutableFileName;			// The filename (without the path) of the executable file of the application

		internal string ExecutableFileVersion;		// File version of executable



		internal string Title;				// Name of appplication

		internal string Developer;			// Name of developer

		internal int RunCount;				// Number of times the application was run

		internal System.TimeSpan Runtime;	// Total runtime of application



		internal System.TimeSpan InteractiveRuntime;	// Total runtime in which the application was active

		internal int MouseButtonClickCount;			// Number of button clicks on the mouse when the application was active

		/// <summary>
		/// Stored as int pixels, so sums above int.MaxValue wrap to negative unless the caller
		/// checks.
		/// </summary>
		internal int MouseMovementDistance;			// Distance the mouse was moved in pixels when the application was active

		internal int KeyboardKeyPressCount;			// Number of key presses on the keyboard when the application was active

		internal int GameControllerButtonPressCount;	// Number of button presses on the game controller when the application was active



		public MyApplicationFrame()
		{
			// Set initial values
			ExecutableFileName = null;
			ExecutableFileVersion = null;
			Title = null;
			Developer = null;
			RunCount = 0;
			// new TimeSpan() is zero, so a fresh record starts with no recorded time.
			Runtime = new System.TimeSpan();
			InteractiveRuntime = new System.TimeSpan();
			MouseButtonClickCount = 0;
			MouseMovementDistance = 0;
			KeyboardKeyPressCount = 0;
			GameControllerButtonPressCount = 0;
		}
	}
}
