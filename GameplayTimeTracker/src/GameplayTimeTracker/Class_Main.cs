/*
 * Declares two enums: whether an application runs standalone or inside a browser, and four named
 * web browsers.
 */
namespace GamePlayTimeTracker
{
	#region enum MyApplicationType

	enum MyApplicationType
	{
		Standalone,

		BrowserBased
	}

	#endregion

	#region enum KnownInternetBrowser

	enum KnownInternetBrowser
	{
		InternetExplorer,
		Firefox,
		Opera,
		Chrome
	}

	#endregion
}
