/*
 * Coroutine helpers that fetch a URL with WWW, retrying after a one-second wait on failure. When
 * the attempts end, they hand the last WWW to the callback, whether it succeeded or not.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WWWUtility
{
	// WWW Wrap
	public static IEnumerator GetWWW(string _url, Action<WWW> _callback = null, int _retries = 5)
    {
        WWW www = null;
        while (_retries > 0)
        {
            www = new WWW(_url);

            // WWW Wait
            yield return www;

            // Is Result Success
            if (string.IsNullOrEmpty(www.error) && !IsErrorTexture(www.texture) )
            {
                break;
            }

            _retries--;
            Debug.LogWarning("WWWUtility failed: " + www.error + " retries left: " + _retries);
            yield return new WaitForSeconds(1.0f);
        }

        if (_callback != null)
            _callback(www);
	}

	public static IEnumerator GetWWW(string _url, byte[] _form_data, Dictionary<string, string> _headers, Action<WWW> _callback = null, int _retries = 5)
	{
		WWW www = null;
		while(_retries > 0)
		{
			// Body and headers are sent only when both are given; otherwise a plain GET is made.
			if(_form_data != null && _headers != null)
			{
				www = new WWW(_url, _form_data, _headers);
			}
			else
			{
				www = new WWW(_url);
			}
			
			yield return www;

			if(string.IsNullOrEmpty(www.error) && !IsErrorTexture(www.texture))
			{
				break;
			}

			_retries--;
            Debug.LogWarning("WWWUtility failed: " + www.error + " retries left: " + _retries);
			yield return new WaitForSeconds(1.0f);			
		}

		if(_callback != null)
			_callback(www);
	}

    public static bool IsErrorTexture(Texture2D tex)
    {
        if (tex != null &&
            tex.width == 8 &&
            tex.height == 8)
        {
            return true;
        }

        return false;
    }

}
