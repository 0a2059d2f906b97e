/*
 * Holds the ID of one chat message the user owns, with 0 meaning none. The ID arrives through
 * Clear, CopyFrom (another instance or a server item record) or ParseSaveDataString and is written
 * out by MakeSaveDataString. Def resolves the message definition from the resource DB on every
 * access.
 */
using System;

//	----------------------------------------------------------------

/// <summary>
/// ユーザー音声メッセージデータ
/// </summary>
public class CUserChatMessageData : IUserChatMessageData
{
	/// <summary>
	/// 音声メッセージのID
	/// </summary>
	public int chatMessageId;

	//--------------------------------------------------------
	
	// CSVヘッダー
	private const string Str_ChatMessageId					= "MsgId";					// チャットメッセージのID

	//--------------------------------------------------------
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CUserChatMessageData()
	{
		Clear();
	}
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="i_Data">インターフェース引数</param>
	public CUserChatMessageData( IUserChatMessageData i_Data )
	{
		CopyFrom( i_Data );
	}
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="i_Data">インターフェース引数</param>
	public CUserChatMessageData( Pb.PBPlayerItemResp.Item i_Data )
	{
		CopyFrom( i_Data );
	}
	//--------------------------------------------------------
	
	/// <summary>
	/// 音声メッセージのID
	/// </summary>
	public int ChatMessageId	{ get{ return chatMessageId; } }
	
	/// <summary>
	/// 音声メッセージ定義取得
	/// </summary>
	/// <returns>ChatMessageDefDB</returns>
	public IChatMessageDef Def	{ get { return CResourceManager.Instance.DB.GetChatMessageDef( chatMessageId ); } }
	
	
	//--------------------------------------------------------
	
	/// <summary>
	/// クリア
	/// </summary>
	public void Clear()
	{
		chatMessageId  = 0;
	}
	
	/// <summary>
	/// インターフェースのクラスからコピー
	/// </summary>
	/// <param name="i_Data">インターフェースのクラス</param>
	public void CopyFrom( IUserChatMessageData i_Data )
	{
		if (i_Data != null)
		{
			chatMessageId = i_Data.ChatMessageId;
		}
		else
		{
			Clear();
		}
	}
	
	/// <summary>
	/// protobufのデータからコピー
	/// </summary>
	/// <param name="i_Data">protobufデータ</param>
	public void CopyFrom( Pb.PBPlayerItemResp.Item i_Data )
	{
		// Only items whose ItemType is ChatMessage are copied; any other item, or a null one,
		// resets the ID to 0.
		if (i_Data != null && i_Data.ItemType == (int)GameGlobal.Resource.EItemType.ChatMessage )
		{
			// 音声メッセージのＩＤ
			chatMessageId	= i_Data.Id;
		}
		else
		{
			Clear();
		}
	}
	
	//--------------------------------------------------------
	
	/// <summary>
	/// 等価チェック
	/// </summary>
	/// <param name="i_Obj">オブジェクトインスタンス</param>
	/// <returns>判定結果</returns>
	public override bool Equals(System.Object i_Obj)
	{
		if( i_Obj == null || GetType() != i_Obj.GetType() ) return false;
		CUserChatMessageData oi_instance = (CUserChatMessageData)i_Obj;
		// Equality rests on the ID alone, matching GetHashCode.
		return chatMessageId == oi_instance.chatMessageId;
	}
	
	/// <summary>
	/// ハッシュ値取得
	/// </summary>
	/// <returns>ハッシュ値</returns>
	public override int GetHashCode()
	{
		int oi_hash = chatMessageId.GetHashCode();
		return oi_hash;
	}
	
	/// <summary>
	/// セーブデータ用文字列作成
	/// </summary>
	/// <returns>セーブデータ用文字列</returns>
	public string MakeSaveDataString()
	{
		string	oi_str = string.Empty;

		// Produces a single entry, such as MsgId#42.
		oi_str += Str_ChatMessageId		+ '#' + chatMessageId.ToString();

		return oi_str;
	}
	
	/// <summary>
	/// セーブデータ解析
	/// </summary>
	/// <param name="i_Str">解析文字列</param>
	/// <returns>解析に成功したときtrue</returns>
	public bool ParseSaveDataString(string i_Str)
	{
		if(!string.IsNullOrEmpty(i_Str))
		{
			string[] oi_split = i_Str.Split( ',' );
			foreach( string oi_splitItem in oi_split )
			{
				string[] oi_pair = oi_splitItem.Split( '#' );
				// Entries without exactly one '#' and unknown keys are skipped.
				if( oi_pair.Length != 2 ) continue;
				
				if( oi_pair[0] == Str_ChatMessageId ) {
					chatMessageId = oi_pair[1].ToInt();
				}
			}
			
			// An ID of 0, whether parsed or left over, counts as a failure and is cleared.
			if( chatMessageId != 0 )
			{
				return true;
			}
		}
		
		Clear();
		return false;
	}
}
