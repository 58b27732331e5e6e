/*
 * Checks the process-wide resource holder. Each language set yields its own strings and an icon,
 * and an unknown key gives null. A language code outside the list fails and leaves no resource. A
 * second create made before any destroy keeps the first language in place.
 */
using Xunit;

namespace VGPlayerStarter.Tests
{
	// CHTResource is process-wide, so each test ends with DestroyResource.
	public class CHTResourceTests
	{
		[Theory]
		[InlineData(CHTResLanguage.CHTResLanguage_ENG, "Player Starter", "The player could not be found.")]
		[InlineData(CHTResLanguage.CHTResLanguage_CHN_S, "播放器启动器", "找不到播放器。")]
		[InlineData(CHTResLanguage.CHTResLanguage_CHN_T, "播放器啟動器", "找不到播放器。")]
		[InlineData(CHTResLanguage.CHTResLanguage_JPN, "プレーヤー起動ツール", "プレーヤーが見つかりません。")]
		public void EachLanguageFallsBackToEnglish(CHTResLanguage eLanguage, string szProjectName, string szNotFound)
		{
			try
			{
				Assert.Equal(0u, CHTResource.CreateResource(eLanguage));
				Assert.Equal(szProjectName, CHTResource.Resource.GetString("STR_PROJECTNAME"));
				Assert.Equal(szNotFound, CHTResource.Resource.GetString("STR_NOTFOUNDPLAYER"));
				// STR_PLAYERNAME is expected to read "Player" in every language set.
				Assert.Equal("Player", CHTResource.Resource.GetString("STR_PLAYERNAME"));
				Assert.NotNull(CHTResource.Resource.GetIcon("ICON_MAIN"));
				Assert.Null(CHTResource.Resource.GetObject("STR_NOSUCHNAME"));
			}
			finally
			{
				CHTResource.DestroyResource();
			}
		}

		[Fact]
		public void UnlistedLanguageFailsWithoutResource()
		{
			// A cast value of 9 is outside the four listed languages, so creation must return this
			// code and leave Resource null.
			Assert.Equal(0x80000002u, CHTResource.CreateResource((CHTResLanguage)9));
			Assert.Null(CHTResource.Resource);
		}

		[Fact]
		public void SecondCreateKeepsLanguageUntilDestroy()
		{
			try
			{
				CHTResource.CreateResource(CHTResLanguage.CHTResLanguage_JPN);
				// While a resource exists, a second create still returns 0 but does not switch the
				// language; only a create made after DestroyResource picks up English.
				Assert.Equal(0u, CHTResource.CreateResource(CHTResLanguage.CHTResLanguage_ENG));
				Assert.Equal("プレーヤー起動ツール", CHTResource.Resource.GetString("STR_PROJECTNAME"));
				CHTResource.DestroyResource();
				CHTResource.CreateResource(CHTResLanguage.CHTResLanguage_ENG);
				Assert.Equal("Player Starter", CHTResource.Resource.GetString("STR_PROJECTNAME"));
			}
			finally
			{
				CHTResource.DestroyResource();
			}
		}
	}
}
