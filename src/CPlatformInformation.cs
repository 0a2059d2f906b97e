/*
 * Reads the installed Android app's version name and the store's newest version, compares them
 * part by part, and opens the store page. A hand-written JSON reader turns the store reply into a
 * Hashtable of strings, lists and nested tables: JsonParse drives it, JsonParseUnit reads one key
 * or scalar, and JsonParseList reads arrays. Each of them leaves the shared index just past the
 * delimiter it consumed. isNowVersionNewest starts both version coroutines together, waits until
 * both callbacks have fired, then reports the comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CPlatformInformation : CMonoSingleton<CPlatformInformation> {
	/// <summary>
	/// Package id appended to the store query URL and to the market link in CallStore.
	/// </summary>
	const string s_AppId = "jp.co.lormerel.ohtdevunity";

	#region JSONパース
	/// <summary>
	/// Moves index past spaces, tabs, newlines and carriage returns, stopping at json.Length;
	/// callers that read json[index] afterwards need more text to remain.
	/// </summary>
	protected void JsonParseNextToken( string json, ref int index ) {
		while( index < json.Length ) {
			if( json[index] != ' ' &&
				json[index] != '\t' &&
				json[index] != '\n' &&
				json[index] != '\r' ) {
				break;
			}

			++index;
		}
	}

	/// <summary>
	/// 一つの単位(ブロック型を抜かしたKeyValue)を取得
	/// </summary>
	protected string JsonParseUnit( string json, ref int start ) {
		// Reads one key or scalar and leaves start just past the delimiter (':', ',', '}' or ']')
		// that ended it, so callers read json[start-1] to learn what came next. Every result is a
		// string: digits and true/false are cut up to the delimiter and trimmed, and quoted text
		// loses its quotes but keeps escape sequences as written. Returns null if no delimiter
		// follows. Example: at "a": 12 it returns a and leaves start after the ':'.
		string value = string.Empty;
		int id_end = start;

		JsonParseNextToken( json, ref start );

		// 数値を取得するか、Keyかを調べる
		if( json[start] == '0' ||
			json[start] == '1' ||
			json[start] == '2' ||
			json[start] == '3' ||
			json[start] == '4' ||
			json[start] == '5' ||
			json[start] == '6' ||
			json[start] == '7' ||
			json[start] == '8' ||
			json[start] == '9' ) {
			// 数値
			id_end = json.IndexOfAny( new char[] { '}', ',', ']', ':' }, start );
			// No delimiter anywhere after the number, so the text is cut short and the caller gets
			// null.
			if( id_end < 0 ) {
				return null;
			}

			if( start != id_end ) {
				value = json.Substring( start, id_end - start );
				value = value.Trim();
				// Stepping over the delimiter itself is what lets callers test json[start-1].
				start = id_end + 1;
			}
		} else if( string.Compare( json, start, "true", 0, "true".Length ) == 0 ||
			string.Compare( json, start, "false", 0, "false".Length ) == 0 ) {
			// 文字列で判断 bool型
			id_end = json.IndexOfAny( new char[] { '}', ',', ']', ':' }, start );
			if( id_end < 0 ) {
				return null;
			}

			if( start != id_end ) {
				value = json.Substring( start, id_end - start );
				value = value.Trim();
				start = id_end + 1;
			}
		} else {
			// 文字列で判断
			if( json[start] == '"' ) {
				// 「"」志望の場合は、閉じ込みで解析する
				id_end = json.IndexOfAny( new char[] { '"' }, start+1 );

				// A quote directly preceded by a backslash counts as escaped and the search moves
				// on, so the first unescaped quote closes the string.
				while( id_end >= 0 ) {
					if( json[id_end-1] == '\\' ) {
						id_end = json.IndexOfAny( new char[] { '"' }, id_end + 1 );
					}else{
						break;
					}
				}
				if( id_end < 0 ) {
					return null;
				}

				if( start != id_end ) {
					value = json.Substring( start, id_end - start );
					// The substring still begins with the opening quote, which this Trim removes
					// along with edge spaces.
					value = value.Trim( new char[] { ' ', '"' } );
					start = id_end + 1;
				}
			}

			// After a quoted string, or for any other token, move to the next delimiter and
			// consume it; an unquoted token such as null therefore yields an empty string.
			JsonParseNextToken( json, ref start );
			id_end = json.IndexOfAny( new char[] { '}', ',', ']', ':' }, start );
			if( id_end < 0 ) {
				return null;
			}

			start = id_end + 1;
		}

		return value;
	}

	/// <summary>
	/// Called with start just past '['. Each element is either a nested object from JsonParse or a
	/// scalar from JsonParseUnit. The loop ends once a scalar's delimiter was ']' and the next
	/// non-space char is ',' or '}', which is consumed too so the enclosing JsonParse can see it at
	/// json[start-1]. Example: 1,2], gives the strings 1 and 2 and leaves start after the comma.
	/// </summary>
	protected List<object> JsonParseList( string json, ref int start ) {
		List<object> ret_list = new List<object>();

		while( start < json.Length ) {
			JsonParseNextToken( json, ref start );
			if( json[start] == '{' ) {
				Hashtable elem = JsonParse( json, ref start );
				ret_list.Add( elem );
				// JsonParse stops just past the object's '}'; this skips the single char after it,
				// expected to be ',' or ']' with no space between.
				start++;
			}else{
				string text = JsonParseUnit( json, ref start );
				ret_list.Add( text );
			}

			if( json[start-1] == ']' ) {
				JsonParseNextToken( json, ref start );
				if( json[start] == ',' || json[start] == '}' ) {
					start++;
					break;
				}
			}
		}

		return ret_list;
	}

	/// <summary>
	/// JSONのパース
	/// </summary>
	public Hashtable JsonParse( string json, ref int start ) {
		// Keys map to strings, nested Hashtables or List<object>. Text not starting with '{', or
		// one where no closing '}' is seen, logs a warning and returns an empty Hashtable rather
		// than null. Example: {"a": 12, "b": "x"} gives a mapped to "12" and b mapped to "x", with
		// start left after the final '}'.
		Hashtable ret_obj = new Hashtable();

		bool end_json = false;

		JsonParseNextToken( json, ref start );

		// { があるかで始点を確認
		if( json[start] == '{' ) {
			start++;
			// "{}" counts as complete, and start is moved just past the '}'.
			if( json[start] == '}' ) {
				end_json = true;
				start++;
			} else {
				// {の終わりを...
				while( start < json.Length ) {
					string key = JsonParseUnit( json, ref start );

					// 記号を取り除いて何もないなら閉じ
					if( json[start - 1] != ':' ) {
						break;
					}

					// 文字列の始点を指すまで移動
					JsonParseNextToken( json, ref start );

					// { か [ がある場合は、入れ子として解析する
					if( json[start] == '{' ) {
						// After the nested object, a following ',' is consumed so the loop reads
						// the next key, or a following '}' is consumed so the check below ends
						// this object too.
						ret_obj[key] = JsonParse( json, ref start );
						JsonParseNextToken( json, ref start );
						if( start < json.Length && ( json[start] == ',' || json[start] == '}' ) ) {
							start++;
						}
					}else if( json[start] == '[' ) {
						// Skip '['; JsonParseList also consumes the ',' or '}' that follows the
						// ']'.
						start++;
						ret_obj[key] = JsonParseList( json, ref start );
					}else{
						string elem = JsonParseUnit( json, ref start );
						ret_obj[key] = elem;
					}

					// 基本的に呼び出し側が食い込みOKな部分まで移動している
					if( json[start-1] == '}' ) {
						// Only this exit marks the object complete; leaving the loop any other way
						// keeps end_json false and returns an empty table.
						end_json = true;
						break;
					}

				}
			}
		}

		if( !end_json ) {
			Debug.LogWarning( "Parse miss  " + json );
		}

		return ( !end_json ) ? ( new Hashtable() ) : ret_obj;
	}

	/// <summary>
	/// Overload that parses from index 0.
	/// </summary>
	public Hashtable JsonParse( string json ) {
		int start = 0;
		return JsonParse( json, ref start );
	}
	#endregion

#region ストア情報取得
	/// <summary>
	/// Polls the request once per frame and calls func once: with null on timeout, request error or
	/// empty body, otherwise with JsonParse's result, which is an empty table when parsing fails.
	/// The request is disposed on both exit paths.
	/// </summary>
	IEnumerator getStoreInfomation( string url, Action<Hashtable> func ) {
		Hashtable json = null;
		WWW www = new WWW( url );

		DateTime startTime = DateTime.Now;

		// 通信
		do {
			var ts = DateTime.Now - startTime;
			// Gives up once the Seconds part of the elapsed TimeSpan passes 30, reporting null to
			// func.
			if ( ts.Seconds > 30 ) {
				Debug.LogWarning("get store info time out : " + url);
				if ( func != null ) {
					func( json );
				}
				www.Dispose();
				yield break;
			}
			yield return null;
		} while (!www.isDone);

		if ( www.error == null ) {
			if ( www.text != null && www.text != string.Empty ) {
				json = JsonParse( www.text );
			}
		} else {
			//ストアの取得失敗
			Debug.LogWarning("get store info error : " + url + " : " + www.error);
		}

		if ( func != null ) {
			func( json );
		}

		www.Dispose();
	}

	/// <summary>
	/// Asks the Android package manager, through the current activity's application context, for
	/// this package's info with the GET_ACTIVITIES flag. The using blocks dispose the player class,
	/// context and manager wrappers, but not the returned info object, which the caller holds. Any
	/// exception is logged and null returned.
	/// </summary>
	AndroidJavaObject GetPackageInfo() {
		AndroidJavaObject pckInfo = null;

		try {
			using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject context = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getApplicationContext"))
			using (AndroidJavaObject packageManager = context.Call<AndroidJavaObject>("getPackageManager"))
			{
				pckInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo",  
					context.Call<string>("getPackageName"), 
					packageManager.GetStatic<int>("GET_ACTIVITIES")
				);
				return pckInfo;
			}
		} catch ( Exception ex ) {
			string log = string.Format("GetPackageInfo : {0} : Excaption", ex );
			Debug.LogWarning(log);
		}

		return null;
	}

	/// <summary>
	/// Reads versionName synchronously and ends at once; func gets an empty string when the package
	/// info can't be obtained.
	/// </summary>
	IEnumerator GetAppVersionName_Android( Action<string> func ) {
		AndroidJavaObject pckInfo = GetPackageInfo();

		if ( pckInfo == null ) {
			if ( func != null ) {
				func( "" );
			}
		} else {
			string strVer = pckInfo.Get<string>("versionName");
			if ( func != null ) {
				func( strVer );
			}
		}
		
		yield break;
	}


	/// <summary>
	/// Queries the store service for s_AppId with a Japanese locale and passes the reply's version
	/// field to func, or an empty string when the reply is null or lacks it. Yielding the nested
	/// enumerator makes Unity run getStoreInfomation to completion before func is called.
	/// </summary>
	IEnumerator GetNewestAppVersionName_Android( Action<string> func ) {
		string url = "https://androidquery.appspot.com/api/market?app=" + s_AppId + "&locale=ja";

		string versionName = string.Empty;
		yield return getStoreInfomation( url, data =>
		{
			if ( data != null ) {
				if ( data.ContainsKey( "version" ) ) {
					versionName = data["version"].ToString();
				} else {
					Debug.LogWarning("Android store info get error");
				}
			} else {
				Debug.LogWarning("Android store info get error");
			}
		} );

		if ( func != null ) {
			func( versionName );
		}
	}

	/// <summary>
	/// Forwards the installed version name string unchanged.
	/// </summary>
	public IEnumerator getNowVersionCode( Action<string> func ) {
		yield return GetAppVersionName_Android( ver =>
		{
			if ( func != null ) {
				func( ver );
			}
		});
	}

	/// <summary>
	/// Forwards the store's newest version name string unchanged.
	/// </summary>
	public IEnumerator getNewestVersionCode( Action<string> func ) {
		yield return GetNewestAppVersionName_Android( ver =>
		{
			if ( func != null ) {
				func( ver );
			}
		});
	}

	/// <summary>
	/// 現在のバージョンがストア上＝最新か
	/// </summary>
	public IEnumerator isNowVersionNewest( Action<int> func ) {
		// Both lookups run as separate coroutines; these flags record that each callback has fired
		// so the loop below can wait for both.
		bool flagNow = false;
		bool flagNew = false;

		string nowVersion = string.Empty;
		string newVersion = string.Empty;

		StartCoroutine( getNowVersionCode( ver => 
		{
			nowVersion = ver;
			flagNow = true;
		}));


		StartCoroutine( getNewestVersionCode( ver =>
		{
			newVersion = ver;
			flagNew = true;
		}));

		// Waits one frame at a time until both callbacks have set their flags.
		while( !flagNow || !flagNew ) {
			yield return null;
		}

		// When func is null nothing is logged or compared.
		if ( func != null ) {
			Debug.Log( "versioninfo : " + nowVersion + "(have) : " + newVersion + "(newest)" );
			// If either version is empty the result is 1, the same as the installed one being
			// newer; otherwise 1 means installed above store, -1 below, 0 equal. Example: 1.3.0
			// against 1.2.9 differs at the second part, 3 > 2, giving 1.
			if ( nowVersion != string.Empty && newVersion != string.Empty ) {
				string[] nowVersionArray = nowVersion.Split( '.' );
				string[] newVersionArray = newVersion.Split( '.' );

				int ret = 0;

				// Missing parts count as 0, so "1.2" equals "1.2.0"; "1.2.10" vs "1.10" gives -1
				// at the second part (2 < 10). Non-numeric parts count as 0.
				for ( int i = 0; i < nowVersionArray.Length || i < newVersionArray.Length; i++ ) {
					int nowValue = 0;
					int newValue = 0;

					if ( i < nowVersionArray.Length ) {
						int.TryParse( nowVersionArray[i], out nowValue );
					}
					if ( i < newVersionArray.Length ) {
						int.TryParse( newVersionArray[i], out newValue );
					}

					if ( nowValue == newValue ) {
						continue;
					}

					if ( nowValue > newValue ) {
						ret = 1;
					}
					if ( nowValue < newValue ) {
						ret = -1;
					}
					break;
				}

				func( ret );
			} else {
				func( 1 );
			}
		}
	}

#endregion ストア情報取得
	/// <summary>
	/// Opens the store's details page for s_AppId through a market: scheme URL.
	/// </summary>
	public void CallStore() {
		Application.OpenURL("market://details?id="+s_AppId);
	}
}
