/*
 * Reads and writes objects as JSON text or files with Json.NET, leaving out default values when
 * writing and filling them from [DefaultValue] attributes when reading. FromText and the file
 * methods turn exceptions into default(T) or false; ToText lets them propagate.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace Dalvato.Go.Common.Helpers
{
	public static class GenericSerializerJson
	{
		/// <summary>
		/// Populate gives members that are absent from the JSON their [DefaultValue] value.
		/// </summary>
		private static readonly JsonSerializerSettings DefaultDeserializationSettings = new JsonSerializerSettings
		{
			DefaultValueHandling = DefaultValueHandling.Populate | DefaultValueHandling.Ignore
		};

		/// <summary>
		/// Members whose value equals their default are not written.
		/// </summary>
		private static readonly JsonSerializerSettings DefaultSerializationSettings = new JsonSerializerSettings
		{
			DefaultValueHandling = DefaultValueHandling.Ignore
		};

		public static T FromText<T>(string json)
		{
			try
			{
				return JsonConvert.DeserializeObject<T>(json, DefaultDeserializationSettings);
			}
			catch (Exception)
			{
				// Any failure, including null or malformed text, gives default(T).
				return default(T);
			}
		}

		/// <summary>
		/// Deserializes the specified object contained in the specified file path, 
		/// adding the Default Value when a property of the object is not present in the JSON text.
		/// </summary>
		public static bool LoadFromFile<T>(string filePath, out T result)
		{
			Exception ignoreError;
			return LoadFromFile(filePath, out result, out ignoreError);
		}

		public static bool LoadFromFile<T>(string filePath, out T result, out Exception error)
		{
			error = null;
			try
			{
				string json = File.ReadAllText(filePath);
				// true means only that reading and parsing did not throw; a file holding null
				// still yields a null result.
				result = JsonConvert.DeserializeObject<T>(json, DefaultDeserializationSettings);
				return true;
			}
			catch (Exception e)
			{
				error = e;
				result = default(T);
				return false;
			}
		}

		/// <summary>
		/// Serializes the specified object and save this into the specified file path.
		/// </summary>
		public static bool SaveToFile<T>(T instance, string filePath)
		{
			MemoryStream memStream = null;
			try
			{
				string serialized = JsonConvert.SerializeObject(instance, Formatting.Indented, DefaultSerializationSettings);

				// The text goes through a StreamWriter into memory and is then copied to the file
				// in one write.
				memStream = new MemoryStream();
				StreamWriter sw = new StreamWriter(memStream);
				sw.Write(serialized);
				sw.Flush();

				memStream.Position = 0;
				return SaveMemoryStream(memStream, filePath);
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if (memStream != null)
					memStream.Close();
			}
		}

		public static string ToText<T>(T instance, bool indented = true, JsonSerializerSettings settings = null)
		{
			// A null settings argument falls back to the default serialization settings.
			return JsonConvert.SerializeObject(instance, indented ? Formatting.Indented : Formatting.None, settings ?? DefaultSerializationSettings);
		}

		private static bool SaveMemoryStream(MemoryStream memoryStream, string filePath)
		{
			FileStream fileStream = null;
			try
			{
				// File.Create replaces an existing file, so a later failure can leave it empty or
				// partial.
				fileStream = File.Create(filePath);
				memoryStream.WriteTo(fileStream);
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (fileStream != null)
					fileStream.Close();
			}
		}
	}
}
