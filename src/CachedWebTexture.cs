using UnityEngine;
using System;
using System.IO;
using System.Collections;

/// Downloads textures from URLs and caches them as PNG files on local storage.
/// This component must be put on a GameObject on the scene
public class CachedWebTexture : MonoBehaviour
{
	public static int maxSimultaneousRequests = 8;

	private static int nowLoadingRequests = 0;

	// Used for debugging purposes
	public int totalDownloadedSize = 0;



	/// <summary>
	/// Making simple hash code for url, it lets you paste complex url directly as a string without using ordinary id for retrieval.
	/// </summary>
	/// <param name="s"></param>
	/// <returns></returns>
	private int getHash(string s)
	{
		if (s == null) return 0;
		// Different URLs can share a hash and then share one cache file. The int.MinValue hash
		// gives a negative Abs result.
		var n = Mathf.Abs(s.GetHashCode());
		return n;
	}

	/// <summary>
	/// Caching done in "storageDir/url_hash.png"
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	private static string makePath(int id)
	{
		var path = Path.Combine(storageDir, id + ".png");
		return path;
	}

	/// <summary>
	/// Directory where cache file is saved
	/// </summary>
	static string storageDir {
		get {
			return Application.persistentDataPath+"/CachedWebTexture/";
		}
	}

	/// <summary>
	/// Delete all files that are older than expireDays
	/// </summary>
	static void CheckExpire()
	{
		// Runs once per app session, whichever instance wakes first.
		if (checked_expire) return;
		checked_expire = true;
		int deleted = 0;

		string dir = storageDir;
		var dirinfo = new DirectoryInfo(dir);
		if (dirinfo.Exists)
		{
			foreach (var info in dirinfo.GetFiles())
			{
				// Age is judged by last access time, not by creation time.
				if (info.LastAccessTime < DateTime.Now.AddDays(-expireDays))
				{
					info.Delete();
					deleted++;
				}
			}
		}

		if (deleted > 0)
		{
			Debug.Log("[ImageCache] Deleted " + deleted+" expired files");
		}
	}

	#region Public Interface

	/// <summary>
	/// All cached textures will be deleted if older than expireDays
	/// </summary>
	public static int expireDays = 14;

	static bool checked_expire = false;

	void Awake()
	{
		CheckExpire();
	}

	/// <summary>
	/// Retrieve texture from URL, on_loaded callback will be called when the process is complete
	/// </summary>
	/// <param name="_url"> Fully qualified URL e.g https://img.png </param>
	/// <param name="on_loaded"></param>
	public void GetTexture(string _url, Action<Texture2D> on_loaded = null)
	{
		// ignore file extension, e.g ?img=test/abcd1234 is perfectly valid
		int hash = getHash(_url);
		StartCoroutine(IEDownload(hash, _url, on_loaded));
	}


	private IEnumerator IEDownload(int _hash, string _url, Action<Texture2D> on_loaded = null, bool cache_only = false)
	{
		var file_extension = Path.GetExtension(_url);

		// Use unique hash instead of ids by user
		string _path = makePath(_hash);

		// The 1x1 size is a placeholder; LoadImage and LoadImageIntoTexture resize the texture.
		var tex = new Texture2D(1, 1);

		// retrieve cached file
		if (File.Exists(_path))
		{
			byte[] cached_bytes = File.ReadAllBytes(_path);
			tex.LoadImage(cached_bytes);

			if (on_loaded != null)
				on_loaded(tex);
			yield break;
		}

		// Waits only one frame, so the limit is not strictly enforced.
		if (nowLoadingRequests >= maxSimultaneousRequests) {
			yield return null;
		}

		++nowLoadingRequests;

		WWW www = null;
		yield return StartCoroutine(WWWUtility.GetWWW(_url, (callback_www) => {
			www = callback_www;
		}, 5));

		totalDownloadedSize += www.size;
		bool download_failed = !string.IsNullOrEmpty(www.error);

		www.LoadImageIntoTexture(tex);
        www.Dispose ();

		DirectoryInfo targetDirectory = new DirectoryInfo(storageDir);
		// Create does nothing if the directory already exists; it is needed before the first
		// write.
		if (targetDirectory != null) targetDirectory.Create();

		try
		{
			// always encode image as PNG
			if (!download_failed)
				File.WriteAllBytes(_path, tex.EncodeToPNG());
		}
		catch (Exception e)
		{
			Debug.Log("ImageCache problem writing file: " + e.Message);
		}

		{
			// With cache_only the texture is destroyed before the callback, which then gets a
			// destroyed object.
			if (cache_only)
				Destroy (tex);

			if (on_loaded != null)
				on_loaded(tex);
			--nowLoadingRequests;
		}

	}
	#endregion
}
