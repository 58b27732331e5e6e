using System;
using System.Globalization;
using System.Windows.Forms;

namespace VGPlayerStarter
{
	public class Program
	{
		[STAThread]
		static void Main()
		{
			uint nRetCode;
			nRetCode = CHTResource.CreateResource(GetLanguage(CultureInfo.CurrentUICulture));
			// MainForm's constructor needs the resource, so the form runs only when it was made.
			if(nRetCode == 0)
			{
				try
				{
					Application.Run(new MainForm());
				}
				catch(ObjectDisposedException)
				{
					// Mono throws this once the minimized form has closed in its own Load handler.
				}
			}
			CHTResource.DestroyResource();
		}

		private static CHTResLanguage GetLanguage(CultureInfo pCulture)
		{
			CHTResLanguage eLanguage = CHTResLanguage.CHTResLanguage_ENG;
			// Chinese of these regions is Traditional, any other Chinese Simplified; languages without a
			// set use English.
			if(pCulture.Name == "zh-TW" || pCulture.Name == "zh-HK" || pCulture.Name == "zh-MO")
			{
				eLanguage = CHTResLanguage.CHTResLanguage_CHN_T;
			}
			else if(pCulture.TwoLetterISOLanguageName == "zh")
			{
				eLanguage = CHTResLanguage.CHTResLanguage_CHN_S;
			}
			else if(pCulture.TwoLetterISOLanguageName == "ja")
			{
				eLanguage = CHTResLanguage.CHTResLanguage_JPN;
			}
			return eLanguage;
		}
	}
}
