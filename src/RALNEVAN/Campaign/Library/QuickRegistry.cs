using System;
using Microsoft.Win32;

namespace RALNEVAN.Campaign.Library
{
	/// <summary>
	/// Reads and writes the values of one registry key.
	/// </summary>
	public class QuickRegistry
	{
		private RegistryKey Hive;
		private string SubKey;

		/// <summary>
		/// Opens, or creates, the sub key under the named hive ("HKEY_CURRENT_USER" or "HKEY_CLASSES_ROOT").
		/// </summary>
		public void CreateKey(string hiveName, string subKey)
		{
			Hive = (hiveName == "HKEY_CLASSES_ROOT") ? Registry.ClassesRoot : Registry.CurrentUser;
			SubKey = subKey;
			Hive.CreateSubKey(SubKey).Close();
		}

		/// <summary>
		/// Returns the named value of the key, or null where it is absent.
		/// </summary>
		public object GetValue(string name)
		{
			using (RegistryKey key = Hive.OpenSubKey(SubKey))
			{
				return key.GetValue(name);
			}
		}

		/// <summary>
		/// Writes the named value of the key.
		/// </summary>
		public void SetValue(string name, string val)
		{
			using (RegistryKey key = Hive.OpenSubKey(SubKey, true))
			{
				key.SetValue(name, val);
			}
		}
	}
}
