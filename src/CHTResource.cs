/*
 * Loads localized strings and icons from embedded resource tables picked by language, through one
 * shared instance. CreateResource must run before Resource is read, since Resource returns null
 * until then. It builds the instance, loads the language table and discards the instance if setup
 * fails. For languages other than English, a name missing from the chosen table is looked up in
 * the English table. DestroyResource releases both tables and clears the shared instance.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Drawing;

namespace VGPlayerStarter
{
	public enum CHTResLanguage : int
	{
		CHTResLanguage_ENG = 0,											// 英語
		CHTResLanguage_CHN_S = 1,											// 簡體中文
		CHTResLanguage_CHN_T = 2,											// 繁體中文
		CHTResLanguage_JPN = 3,											// 日文
	}

	public class CHTResource : IDisposable
	{
		public static CHTResource Resource
		{
			get
			{
				return s_pResource;
			}
		}
		
		/// <summary>
		/// Returns 0 on success or the failure code from InitializeResource; while an instance
		/// already exists it returns 0 and keeps the first language, ignoring eLanguage.
		/// </summary>
		public static uint CreateResource(CHTResLanguage eLanguage)
		{
			uint nRetCode;
			if(s_pResource != null)
			{
				nRetCode = 0;
			}
			else
			{
				s_pResource = new CHTResource();
				nRetCode = s_pResource.InitializeResource(eLanguage);
				// The partly built instance is disposed so that Resource stays null after a failed
				// setup.
				if(nRetCode != 0)
				{
					s_pResource.Dispose();
					s_pResource = null;
				}
			}
			return nRetCode;
		}
		
		public static uint DestroyResource()
		{
			uint nRetCode;
			if(s_pResource != null)
			{
				s_pResource.Dispose();
				s_pResource = null;
			}
			nRetCode = 0;
			return nRetCode;
		}
		
		public object GetObject(string szName)
		{
			object pObject = null;
			pObject = m_pResource.GetObject(szName);
			// The English lookup runs only when the chosen table lacks the name; for English the
			// fallback field is null, so the same table is not searched twice.
			if(pObject == null && m_pResourceENG != null)
			{
				pObject = m_pResourceENG.GetObject(szName);
			}
			return pObject;
		}
		
		public String GetString(string szName)
		{
			// A name found in neither table gives null; an entry of another type makes the cast
			// throw.
			return (string)GetObject(szName);
		}

		public Icon GetIcon(string szName)
		{
			return (Icon)GetObject(szName);
		}
		
		private uint InitializeResource(CHTResLanguage eLanguage)
		{
			uint nRetCode;
			m_pResourceENG = new ResourceManager("VGPlayerStarter.Resource_ENG", Assembly.GetAssembly(typeof(CHTResource)));
			switch(eLanguage)
			{
				case CHTResLanguage.CHTResLanguage_ENG:
				{
					// English needs no fallback, so its manager becomes the main table and the
					// fallback field is cleared.
					m_pResource = m_pResourceENG;
					m_pResourceENG = null;
				}break;
				case CHTResLanguage.CHTResLanguage_CHN_S:
				{
					m_pResource = new ResourceManager("VGPlayerStarter.Resource_SCHN", Assembly.GetAssembly(typeof(CHTResource)));
				}break;
				case CHTResLanguage.CHTResLanguage_CHN_T:
				{
					m_pResource = new ResourceManager("VGPlayerStarter.Resource_TCHN", Assembly.GetAssembly(typeof(CHTResource)));
				}break;
				case CHTResLanguage.CHTResLanguage_JPN:
				{
					m_pResource = new ResourceManager("VGPlayerStarter.Resource_JPN", Assembly.GetAssembly(typeof(CHTResource)));
				}break;				
				default:
				{
					// An undefined enum value leaves m_pResource null, and CreateResource then
					// disposes the instance.
					nRetCode = 0x80000002;
					return nRetCode;
				}
			}
			nRetCode = 0;
			return nRetCode;
		}
		
		private uint InvalidateResource()
		{			
			uint nRetCode;
			if(m_pResource != null)
			{
				m_pResource.ReleaseAllResources();
				if(m_pResource is IDisposable)
				{
					((IDisposable)m_pResource).Dispose();
				}
				m_pResource = null;
			}
			if(m_pResourceENG != null)
			{
				m_pResourceENG.ReleaseAllResources();
				if(m_pResourceENG is IDisposable)
				{
					((IDisposable)m_pResourceENG).Dispose();
				}
				m_pResourceENG = null;
			}
			nRetCode = 0;
			return nRetCode;
		}
		
		private CHTResource()
		{
			m_pResourceENG = null;			// 英語
			m_pResource = null;
		}
		
		protected virtual void Dispose(bool bDisposing)
		{
			if(bDisposing)
			{
				InvalidateResource();
			}
		}
		
		//---Interface IDisposable---
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		private static CHTResource s_pResource = null;
		private System.Resources.ResourceManager m_pResourceENG;
		private System.Resources.ResourceManager m_pResource;
	}
}
