namespace Support
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.Windows.Forms;

	/// <summary>
	/// Translates the application's texts and forms.
	/// </summary>
	internal interface ILocalization
	{
		string LocalizeString(string text);

		string LocalizeString(string text, CultureInfo culture);

		void LocalizeForm(Form targetForm);

		IList<string> GetCultures();
	}
}
