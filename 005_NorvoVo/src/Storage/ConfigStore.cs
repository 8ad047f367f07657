using NorvoVo.IconChanger;
using d;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Storage
{
	/// <summary>
	/// Reads and writes one ConfigurationItem as JSON in a text file inside the folder passed to
	/// the constructor.
	/// </summary>
	internal class ConfigStore
	{
		private static string directory = "";

		public static object pathSuffix;

		public object FilePath;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigStore(string cfg)
		{
			// The folder is static, so each new instance replaces it for the whole class.
			directory = cfg;
			// No separator is inserted, so the folder string must already end with one.
			FilePath = directory + pathSuffix;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigurationItem Load()
		{
			try
			{
				if (!File.Exists((string)FilePath))
				{
					// A missing file means no saved settings, not an error.
					return null;
				}
				string text = "";
				StreamReader streamReader = new StreamReader((string)FilePath, Encoding.Default);
				try
				{
					string line;
					while ((line = streamReader.ReadLine()) != null)
					{
						// Lines are joined with no line breaks in between, which JSON parsing
						// tolerates.
						text = text + line;
					}
				}
				finally
				{
					if (streamReader != null)
					{
						streamReader.Dispose();
					}
				}
				return JsonConvert.DeserializeObject<ConfigurationItem>(text);
			}
			catch (Exception ex)
			{
				// Every failure is rethrown with the original kept as the inner exception.
				throw new Exception(ResourceStrings.je(0) + ex.Message, ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Save(ConfigurationItem o)
		{
			try
			{
				string content = JsonConvert.SerializeObject(o);
				if (File.Exists((string)FilePath))
				{
					File.Delete((string)FilePath);
				}
				TextWriter textWriter = File.CreateText((string)FilePath);
				try
				{
					textWriter.Write(content);
				}
				finally
				{
					if (textWriter != null)
					{
						textWriter.Dispose();
					}
				}
				// Never returns false; failures throw instead.
				return true;
			}
			catch (Exception ex)
			{
				throw new Exception(ResourceStrings.je(80) + ex.Message, ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ConfigStore()
		{
			pathSuffix = ResourceStrings.je(154);
		}
	}
}
