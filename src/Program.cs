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
			CHTResLanguage eLanguage;
			switch(pCulture.Name)
			{
				case "zh-TW":
				case "zh-HK":
				case "zh-MO":
				{
					eLanguage = CHTResLanguage.CHTResLanguage_CHN_T;
				}break;
				default:
				{
					// Any other Chinese is taken as Simplified; languages without a set use English.
					switch(pCulture.TwoLetterISOLanguageName)
					{
						case "zh":
						{
							eLanguage = CHTResLanguage.CHTResLanguage_CHN_S;
						}break;
						case "ja":
						{
							eLanguage = CHTResLanguage.CHTResLanguage_JPN;
						}break;
						default:
						{
							eLanguage = CHTResLanguage.CHTResLanguage_ENG;
						}break;
					}
				}break;
			}
			return eLanguage;
		}
	}
}
