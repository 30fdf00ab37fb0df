namespace Support64 {
	/// <summary>
	/// Win32 is first, so it is the default value.
	/// </summary>
	public enum ProcessArchitecture { Win32, Win64 }
}
