/*
 * Keeps a shared cache of DCFileData records and saves them as DES-encrypted BinaryFormatter files
 * in the Android activity's internal files directory. Each keyed method builds its key by putting
 * userID in front of the path when userID is set, so changing userID changes which cache entries
 * and files are used. A read tries the cache, then the .bytes file, then _backup.bytes, then a
 * bundled TextAsset under DCConst.resourceFileDataPath, and caches what loads. writeCacheFile
 * saves through a _copy file and moves the old file to _backup; the other helpers turn objects
 * into byte arrays or Base64 strings and back.
 */
using UnityEngine;

using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

public static class DCFileManager
{
	/// <summary>
	/// Maps each user-scoped key to its DCFileData. All read and write methods share it, and
	/// nothing here clears it.
	/// </summary>
	private static Hashtable fileCache = new Hashtable();
	/// <summary>
	/// Empty or null means keys are the raw path. For example, userID "u1" and path "save" give the
	/// key "u1save" and the file internalPath/u1save.bytes.
	/// </summary>
	public static string userID = string.Empty;
	/// <summary>
	/// Asks Android for the activity's files directory through JNI on every access, with no
	/// caching. On an exception it logs and returns an empty string, so the joined file paths start
	/// at "/".
	/// </summary>
	public static string internalPath
	{
		get
		{
			string path = string.Empty;
			
			try
			{
				IntPtr contextWrapperClass = AndroidJNI.FindClass("android/content/ContextWrapper");
				IntPtr getFilesDir = AndroidJNIHelper.GetMethodID(contextWrapperClass, "getFilesDir", "()Ljava/io/File;");
				using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject currActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						IntPtr fileObj = AndroidJNI.CallObjectMethod(currActivity.GetRawObject(), getFilesDir, new jvalue[0]);
						IntPtr fileClass = AndroidJNI.FindClass("java/io/File");
						IntPtr getAbsolutePath = AndroidJNIHelper.GetMethodID(fileClass, "getAbsolutePath", "()Ljava/lang/String;");
						path =  AndroidJNI.CallStringMethod(fileObj, getAbsolutePath, new jvalue[0]);
						if(path == null)
						{
							path = "/data/data/*** YOUR PACKAGE NAME ***/files";
						}
					}
				}
			}
			catch(Exception ex)
			{
				Debug.Log(ex.ToString());
			}
			
			return path;
		}
	}

	/// <summary>
	/// Writes T as XML into an in-memory string. This is a separate format from the encrypted
	/// binary files used elsewhere.
	/// </summary>
	public static string Serialize<T>(T toSerialize)
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			
		StringWriter textWriter = new StringWriter();
		xmlSerializer.Serialize(textWriter, toSerialize);

		return textWriter.ToString();
	}

	public static DCFileData readFile(string path)
	{
		return getFileData(path);
	}

	/// <summary>
	/// Stores data only when the key is absent, so an existing entry is kept; writeFileData and the
	/// getters overwrite instead.
	/// </summary>
	public static void InsertFileDataToCache(string path, DCFileData data)
	{
		string userPath = string.Empty;
		
		if(string.IsNullOrEmpty(userID))
		{
			userPath = path;
		}
		else
		{
			userPath = userID + path;
		}

		if(!fileCache.ContainsKey(userPath))
		{
			fileCache[userPath] = data;
		}
	}

	/// <summary>
	/// Saves the cached entry in three steps: encrypt to _copy.bytes, move .bytes to _backup.bytes
	/// after deleting the old backup, then rename _copy to .bytes. Each step ignores its own
	/// failure, and nothing happens when the key is not cached.
	/// </summary>
	public static void writeCacheFile(string path)
	{
		string userPath = string.Empty;
		
		if(string.IsNullOrEmpty(userID))
		{
			userPath = path;
		}
		else
		{
			userPath = userID + path;
		}

		try
		{
			if(fileCache.ContainsKey(userPath))
			{
				(fileCache[userPath] as DCFileData).writeTime = DateTime.Now;
				// The copy is written first, so if serializing throws, the current .bytes file is
				// left untouched.
				EncryptAndSerialize<DCFileData>(internalPath + "/" + userPath + "_copy.bytes", fileCache[userPath] as DCFileData);

				try{
					// File.Move throws when the destination exists, so the old backup has to be
					// removed before the rename.
					File.Delete(internalPath + "/" + userPath + "_backup.bytes");
				}catch{
				}
				try{
					File.Move(internalPath + "/" + userPath + ".bytes", internalPath + "/" + userPath + "_backup.bytes");
				}catch{
				}
				try{
					// If this move fails, the data is only in _copy and _backup, and getFileData
					// falls back to _backup.
					File.Move(internalPath + "/" + userPath + "_copy.bytes", internalPath + "/" + userPath + ".bytes");
				}catch{
				}
			}
		}
		catch
		{
			// never mind
		}
	}

	/// <summary>
	/// Overwrites .bytes directly, without the copy and backup steps of writeCacheFile. A missing
	/// key or any exception is ignored.
	/// </summary>
	public static void saveDataFile(string path)
	{
		string userPath = string.Empty;
		
		if(string.IsNullOrEmpty(userID))
		{
			userPath = path;
		}
		else
		{
			userPath = userID + path;
		}

		try
		{
			if(fileCache.ContainsKey(userPath))
			{
				(fileCache[userPath] as DCFileData).writeTime = DateTime.Now;
				EncryptAndSerialize<DCFileData>(internalPath + "/" + userPath + ".bytes", fileCache[userPath] as DCFileData);
			}
		}
		catch
		{
			// never mind
		}
	}

	/// <summary>
	/// Uses the exact path given, with no userID, no internal directory and no cache update.
	/// </summary>
	public static void writeDCFileData(string path, DCFileData jbfd)
	{
		jbfd.writeTime = DateTime.Now;
		EncryptAndSerialize<DCFileData>(path, jbfd);
	}

	/// <summary>
	/// Writes the file before caching, so if the write throws, the cache keeps its old entry and
	/// the exception reaches the caller.
	/// </summary>
	public static void writeFileData(string path, DCFileData jbfd)
	{
		string userPath = string.IsNullOrEmpty(userID) ? path : userID + path;
		jbfd.writeTime = DateTime.Now;
		EncryptAndSerialize<DCFileData>(internalPath + "/" + userPath +".bytes", jbfd);
		fileCache[userPath] = jbfd;
	}
	
	/// <summary>
	/// Reads the given path with no cache, no fallbacks and no exception handling.
	/// </summary>
	public static DCFileData readDCFileData(string path)
	{
		return DecryptAndDeserialize<DCFileData>(path);
	}

	public static object readOriginalFileBody(string path)
	{
		DCFileData jbfd = getOriginalFileData(path);

		if(jbfd != null)
		{
			return jbfd.FileBody;
		}
		
		return null;
	}

	/// <summary>
	/// Always loads the bundled resource, skipping the saved files, and replaces the cache entry.
	/// Later getFileData calls return this copy until the key is overwritten. The resource path
	/// uses the raw path without userID.
	/// </summary>
	public static DCFileData getOriginalFileData(string path)
	{
		string userPath = string.Empty;
		
		if(string.IsNullOrEmpty(userID))
		{
			userPath = path;
		}
		else
		{
			userPath = userID + path;
		}

		DCFileData data;
		
		try
		{
			Debug.Log("load original data/" + path);
			// If Resources.Load finds nothing, reading file.bytes throws, and the catch returns
			// null.
			data = DecryptAndDeserializeFromTextAsset<DCFileData>(DCConst.resourceFileDataPath + path);
		}
		catch
		{
			return null;
		}
		
		// file is faild
		if(data == null)
		{
			return null;
		}
		
		data.readTime = DateTime.Now;

		fileCache[userPath] = data;

		return data;
	}

	/// <summary>
	/// On a cache hit it returns the stored object without touching disk. On a miss, the first of
	/// .bytes, _backup.bytes and the resource that deserializes is stamped with readTime and
	/// cached. Null results are not cached, so the next call tries again.
	/// </summary>
	public static DCFileData getFileData(string path)
	{
		string userPath = string.Empty;
		
		if(string.IsNullOrEmpty(userID))
		{
			userPath = path;
		}
		else
		{
			userPath = userID + path;
		}

		DCFileData data;

		if(!fileCache.ContainsKey(userPath))
		{
			try
			{
				data = DecryptAndDeserialize<DCFileData>(internalPath + "/" + userPath + ".bytes");
			}
			catch
			{
				try
				{
					data = DecryptAndDeserialize<DCFileData>(internalPath + "/" + userPath + "_backup.bytes");
				}
				catch
				{
					try
					{
						data = DecryptAndDeserializeFromTextAsset<DCFileData>(DCConst.resourceFileDataPath + path);
					}
					catch
					{
						return null;
					}
				}
			}
			
			if(data == null)
			{
				return null;
			}

			data.readTime = DateTime.Now;

			fileCache[userPath] = data;
			
			return data;
		}
		
		// The "as" cast yields null when the stored value is not a DCFileData.
		data = fileCache[userPath] as DCFileData;

		return data;
	}

	/// <summary>
	/// Reads only _backup.bytes and, on success, replaces the cache entry; on failure the cache is
	/// left alone.
	/// </summary>
	public static DCFileData getFileDataFromBackup(string path)
	{
		string userPath = string.Empty;
		
		if(string.IsNullOrEmpty(userID))
		{
			userPath = path;
		}
		else
		{
			userPath = userID + path;
		}

		DCFileData data;

		try
		{
			data = DecryptAndDeserialize<DCFileData>(internalPath + "/" + userPath + "_backup.bytes");
		}
		catch
		{
			return null;
		}
		
		if(data == null)
		{
			return null;
		}

		data.readTime = DateTime.Now;

		fileCache[userPath] = data;
		
		return data;
	}

	public static object readFileBody(string path)
	{
		DCFileData jbfd = getFileData(path);

		if(jbfd != null)
		{
			return jbfd.FileBody;
		}
		
		return null;
	}

	public static T readFileBodyT<T>(string path) where T:class
	{
		DCFileData jbfd = getFileData(path);
		
		if(jbfd != null)
		{
			try
			{
				// A body that is not a T throws InvalidCastException here and triggers a reload
				// from the backup; a null body comes back as null.
				return (T)jbfd.fileBody;
			}
			catch
			{
				// This also replaces the cache entry with the backup copy. The "as" cast below
				// returns null on a type mismatch instead of throwing.
				jbfd = getFileDataFromBackup(path);
				
				if(jbfd != null)
				{
					try
					{
						return jbfd.fileBody as T;
					}
					catch
					{
						return null;
					}
				}
			}
		}

		return null;
	}

	public static object readFileBodyFromBackup(string path)
	{
		DCFileData jbfd = getFileDataFromBackup(path);

		if(jbfd != null)
		{
			return jbfd.FileBody;
		}
		
		return null;
	}
	
	public static object readDCFileBody(string path)
	{
		DCFileData jbfd = readDCFileData(path);

		if(jbfd != null)
		{
			return jbfd.FileBody;
		}
		
		return null;
	}
	
	/// <summary>
	/// Produces the same encrypted bytes that EncryptAndSerialize writes to disk, but in memory. It
	/// also stamps writeTime, and returns null when the key is not cached or on any error.
	/// </summary>
	public static byte[] ObjectToByteArray(string path)
	{
		string userPath = string.Empty;
		
		if(string.IsNullOrEmpty(userID))
		{
			userPath = path;
		}
		else
		{
			userPath = userID + path;
		}

		try
		{
			if(fileCache.ContainsKey(userPath))
			{
				(fileCache[userPath] as DCFileData).writeTime = DateTime.Now;
				DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();

				using(MemoryStream memoryStream = new MemoryStream())
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptic.CreateEncryptor(Encoding.ASCII.GetBytes("CHANGEME"), Encoding.ASCII.GetBytes("CHANGEIV")), CryptoStreamMode.Write))
					{
						BinaryFormatter formatter = new BinaryFormatter();
						formatter.Serialize(cryptoStream, fileCache[userPath] as DCFileData);
						// ToArray runs before the CryptoStream is disposed, so the padded final
						// block has to be flushed here or the result would be cut short.
						cryptoStream.FlushFinalBlock();

						return memoryStream.ToArray();
					}
				}
			}
		}
		catch
		{
			// never mind
		}
		
		return null;
	}
	
	public static DCFileData GetDCFileData(string path)
	{
		string userPath = string.Empty;
		
		if(string.IsNullOrEmpty(userID))
		{
			userPath = path;
		}
		else
		{
			userPath = userID + path;
		}

		// Looks only in the cache; Hashtable returns null for a missing key.
		return fileCache[userPath] as DCFileData;
	}
	
	/// <summary>
	/// The reverse of ToString&lt;T&gt;: decodes Base64, then runs an unencrypted BinaryFormatter.
	/// Bad Base64 or a wrong type throws.
	/// </summary>
	public static T StringToObject<T>(string str)
	{
		T returnData;
		
		using(MemoryStream stream = new MemoryStream(Convert.FromBase64String(str)))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			returnData = (T)formatter.Deserialize(stream);
		}
		
		return returnData;
	}
	
	public static T ByteArrayToObject<T>(byte[] bytes)
	{
		T returnData;
		
		using(MemoryStream stream = new MemoryStream(bytes))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			returnData = (T)formatter.Deserialize(stream);
		}
		
		return returnData;
	}
	
	public static byte[] ToByteArray<T>(T data)
	{	
		byte[] returnData;

		using(MemoryStream stream = new MemoryStream())
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, data);
			returnData = stream.ToArray();
		}

		return returnData;
	}

	/// <summary>
	/// Returns unencrypted BinaryFormatter bytes as Base64, to be read back with StringToObject.
	/// </summary>
	public static string ToString<T>(T data)
	{	
		string returnData;

		using(MemoryStream stream = new MemoryStream())
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, data);
			returnData = Convert.ToBase64String(stream.ToArray());
		}

		return returnData;
	}
	
	/// <summary>
	/// Decrypts and deserializes, then discards the result, so the only visible effect is an
	/// exception on input that can't be read.
	/// </summary>
	public static void FromString(byte[] input)
	{
		DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
		
		using(Stream stream = new MemoryStream(input))
		{
			using(CryptoStream cryptoStream = new CryptoStream(stream, cryptic.CreateDecryptor(Encoding.UTF8.GetBytes("CHANGEME"), Encoding.UTF8.GetBytes("CHANGEIV")), CryptoStreamMode.Read))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Deserialize(cryptoStream);
			}
		}
	}

	/// <summary>
	/// Merges the bundled resource into the loaded data only when the resource version is newer.
	/// For example, cached 3 and resource 4 calls versionControl, while cached 4 does nothing.
	/// </summary>
	public static void versionUpdate(string path)
	{
		DCFileData cacheFileData = getFileData(path);
		// This call has no try, so a missing resource throws to the caller.
		DCFileData orgFileData = DecryptAndDeserializeFromTextAsset<DCFileData>(DCConst.resourceFileDataPath + path);

		if(cacheFileData == null || orgFileData == null)
		{
			return;
		}
		
		// 버전이 같거나 캐시의 버전이 높으면 업데이트 하지 않는다
		if(cacheFileData.version >= orgFileData.version)
			return;

		try
		{
			cacheFileData.versionControl(orgFileData);
		}
		catch
		{
			// never mind
		}
	}

	public static void EncryptAndSerialize<T>(string filename, T obj)
	{
		DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
		
		// FileMode.Create truncates any existing file. Disposing the CryptoStream writes the final
		// block before the file closes.
		using(FileStream fileStream = System.IO.File.Open(filename, FileMode.Create))
		{
			using (CryptoStream cryptoStream = new CryptoStream(fileStream, cryptic.CreateEncryptor(Encoding.ASCII.GetBytes("CHANGEME"), Encoding.ASCII.GetBytes("CHANGEIV")), CryptoStreamMode.Write))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(cryptoStream, obj);
			}
		}
	}

	public static T DecryptAndDeserialize<T>(string filename)
	{
		DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();	
		T returnData;
		
		// FileMode.Open throws for a missing file, which the getters' catch blocks use to move on
		// to the next fallback.
		using(FileStream fileStream = System.IO.File.Open(filename, FileMode.Open))
		{
			using(CryptoStream cryptoStream = new CryptoStream(fileStream, cryptic.CreateDecryptor(Encoding.ASCII.GetBytes("CHANGEME"), Encoding.ASCII.GetBytes("CHANGEIV")), CryptoStreamMode.Read))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				returnData = (T)formatter.Deserialize(cryptoStream);
			}
		}
		
		return returnData;
	}

	public static T DecryptAndDeserializeFromTextAsset<T>(string filename)
	{
		DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();	
		// The name is relative to a Resources folder and has no extension.
		TextAsset file = Resources.Load(filename, typeof(TextAsset)) as TextAsset;
		T returnData;
		
		using(Stream stream = new MemoryStream(file.bytes))
		{
			using(CryptoStream cryptoStream = new CryptoStream(stream, cryptic.CreateDecryptor(Encoding.UTF8.GetBytes("CHANGEME"), Encoding.UTF8.GetBytes("CHANGEIV")), CryptoStreamMode.Read))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				returnData = (T)formatter.Deserialize(cryptoStream);
			}
		}
		
		return returnData;
	}
}
