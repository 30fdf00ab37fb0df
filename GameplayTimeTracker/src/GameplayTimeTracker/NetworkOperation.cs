/*
 * Declares an enum naming three network tasks: a connection test, an update check and a user data
 * upload.
 */
namespace GameplayTimeTracker
{
	#region Types for Network

	enum NetworkOperation
	{
		TestInternetConnection,
		CheckForUpdate,
		UploadUserData
	}

	#endregion
}
