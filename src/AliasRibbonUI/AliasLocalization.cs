/*
 * Looks up localized UI strings for the ribbon. GetString lazily sets up a shared ResourceManager
 * and culture on first use. The product UI language comes from the native userdata.dll, and the
 * install folder comes from the AppLocation registry value under the product root key. A satellite
 * resources assembly is loaded from a subfolder named after the language. When no such assembly is
 * found, the English resources embedded in this assembly are used.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Resources;
using System.Reflection;
using System.Windows.Resources;

namespace AliasRibbonUI
{
    /// <summary>
    /// P/Invoke wrapper; Init reads the returned pointer as a UTF-16 string.
    /// </summary>
    public class AutoCADUserData
    {
        [DllImport("userdata.dll")]
        public static extern System.IntPtr acudGetProductUILanguage();
    }

    internal static class AliasLocalization
	{
		// ResourceManager for satellite DLLs.  
		private static ResourceManager m_ResourceManager = null;
		private static CultureInfo m_cultureInfo = null;

		//
		// RESX LOC access function
		//

		public static String GetString (String id)
		{
			Init();

			// Returns null when the id has no entry, as ResourceManager.GetString does.
			String entry = m_ResourceManager.GetString(id, m_cultureInfo);
                  
			return entry;
		}

		//
		// Intialize external localization
		//
		private static void Init() 
		{
			// Both fields are set together at the end of either branch below, so this lookup runs
			// only once.
			if( m_ResourceManager == null || m_cultureInfo == null ) 
            {
				Microsoft.Win32.RegistryKey regHKLM= Microsoft.Win32.Registry.LocalMachine;

                IntPtr unmanagedString = AutoCADUserData.acudGetProductUILanguage();
                string strLanguage = Marshal.PtrToStringUni(unmanagedString); 

                if (strLanguage == null || strLanguage.Length ==0)
                {
                    strLanguage = "en-US";
                }
                String strPathName = null;

                String strProductRootKey = RibbonUIHelper.GetProductRootKey();
                Microsoft.Win32.RegistryKey regdisp = regHKLM.OpenSubKey(strProductRootKey);
                if(regdisp != null)
                {
                    strPathName = (String)regdisp.GetValue("AppLocation");
                    regdisp.Close();
                    if (strPathName != null)
                    {
                        // Ensures the language folder name can be appended directly.
                        if (!strPathName.EndsWith("\\"))
                        {
                            strPathName += "\\";
                        }
                    }
                }
                string strFileName = "";
                if(strPathName != null)
                {
                    if(strLanguage != null)
                    {
                        strFileName = strPathName;
                        strFileName += strLanguage;
                        strFileName += "\\AliasRibbonUI.resources.dll";
                        // Example: AppLocation X and language de-DE give
                        // X\de-DE\AliasRibbonUI.resources.dll.
                        if(! System.IO.File.Exists(strFileName))
                        {
                            strFileName = "";
                        }
                    }

                    // When the language file is absent, the language is reset to en-US, which
                    // makes the check below choose the embedded English resources.
                    if (strFileName.Length == 0)
                    {
                        strFileName = strPathName;
                        strFileName += "en-US";
                        strFileName += "\\AliasRibbonUI.resources.dll";
                        strLanguage = "en-US";
                        if (!System.IO.File.Exists(strFileName))
                        {
                            strFileName = "";
                        }
                    }
                }

				//
				// Load localization assembly
				//

                if (strLanguage != "en-US" && strFileName.Length != 0 && strLanguage != "" )
                {
                    // Reached only for a non-English language whose satellite file exists. A
                    // missing registry key or AppLocation value leaves the file name empty and
                    // falls through to English. The resource base name carries the language as a
                    // suffix.
                    Assembly LocalizedAssembly = Assembly.LoadFile(strFileName);

                    m_ResourceManager = new ResourceManager("AliasRibbonUI.Properties.Resources." + strLanguage, LocalizedAssembly);
                    m_cultureInfo = new CultureInfo(strLanguage);
                }
				else // Use English assembly (default)
				{
					Assembly EnglishAssembly = Assembly.GetExecutingAssembly();
	
					m_ResourceManager = new ResourceManager("AliasRibbonUI.Properties.Resources", EnglishAssembly);
					m_cultureInfo = new CultureInfo("en-US");
				}
			}
        }
    }
}
