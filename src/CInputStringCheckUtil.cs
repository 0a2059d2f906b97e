/*
 * Strips characters that need four or more UTF-8 bytes, such as most emoji, from a string or from
 * a Unity input field. The string overload walks the UTF-8 bytes, copies well-formed one- to
 * three-byte sequences and ASCII, and skips longer sequences. The InputField overload writes the
 * stripped text back and ends editing whenever something was removed.
 */
using System.Text;
using UnityEngine;

// http://stackoverflow.com/questions/9843194/strip-out-emoji-from-nsstring
public class CInputStringCheckUtil
{
	public static bool CheckInput_3byte(UnityEngine.UI.InputField field)
	{
		// A null field counts as passing.
		if( field == null ) { return true; }

		string text = string.Empty;
		bool result =  CInputStringCheckUtil.CheckInput_3byte( field.text, out text);
		if( !result )
		{
			field.text = text;
			field.DeactivateInputField();
		}
		return result;
	}
	public static bool CheckInput_3byte( string text , out string newText )
	{
		// UTF8に合致しない文字の特定
		// ４バイト以降の文字は絵文字と等価と思われ、この文字のみを除去する。

		bool result = true;

		byte[] bytes = Encoding.UTF8.GetBytes( text );
		// Bytes are only copied or skipped, so the output can never be longer than the input.
		byte[] newBytes	= new byte[bytes.Length];
		int newByteCounter	= 0;
		for ( int i = 0; i < bytes.Length; i++) 
		{
			// Lead byte of a six-byte sequence: the whole sequence is skipped and the text is
			// marked as changed.
			if( (bytes[i] >= 0xfc) && (bytes[i] <= 0xfd) )
			{
				if( i+5 >= bytes.Length ) 
				{
					Debug.LogWarning( "un specific code 6 byte in " + (bytes.Length - i) );
					
				}else
				{
					if( 
					   bytes[i+1] >= 0x80 && bytes[i+1] <= 0xbf &&
					   bytes[i+2] >= 0x80 && bytes[i+2] <= 0xbf &&
					   bytes[i+3] >= 0x80 && bytes[i+3] <= 0xbf &&
					   bytes[i+4] >= 0x80 && bytes[i+4] <= 0xbf &&
					   bytes[i+5] >= 0x80 && bytes[i+5] <= 0xbf )
					{
					}else
					{
						Debug.LogWarning( "un specific char 0x" + bytes[i].ToString("X") + bytes[i+1].ToString("X") + bytes[i+2].ToString("X") + bytes[i+3].ToString("X") + bytes[i+4].ToString("X") + bytes[i+5].ToString("X") );
					}
				}
				result	= false;
				// Skips the continuation bytes. If fewer remain than expected, the loop simply
				// ends.
				i	+= 5;
			} else
			if( (bytes[i] >= 0xf8) && (bytes[i] <= 0xfb) )
			{
				if( i+4 >= bytes.Length ) 
				{
					Debug.LogWarning( "un specific code 6 byte in " + (bytes.Length - i) );
					
				}else
				{
					if( 
					   bytes[i+1] >= 0x80 && bytes[i+1] <= 0xbf &&
					   bytes[i+2] >= 0x80 && bytes[i+2] <= 0xbf &&
					   bytes[i+3] >= 0x80 && bytes[i+3] <= 0xbf &&
					   bytes[i+4] >= 0x80 && bytes[i+4] <= 0xbf )
					{
					}else
					{
						Debug.LogWarning( "un specific char 0x" + bytes[i].ToString("X") + bytes[i+1].ToString("X") + bytes[i+2].ToString("X") + bytes[i+3].ToString("X") + bytes[i+4].ToString("X") );
					}
				}
				result	= false;
				i	+= 4;
			} else
			if( (bytes[i] >= 0xf0) && (bytes[i] <= 0xf7) )
			{
				// Four-byte sequences encode code points above U+FFFF, where most emoji are. They
				// are dropped and mark the text as changed.
				if( i+3 >= bytes.Length ) 
				{
					Debug.LogWarning( "un specific code 4 byte in " + (bytes.Length - i) );
					
				}else
				{
					if( 
					   bytes[i+1] >= 0x80 && bytes[i+1] <= 0xbf &&
					   bytes[i+2] >= 0x80 && bytes[i+2] <= 0xbf &&
					   bytes[i+3] >= 0x80 && bytes[i+3] <= 0xbf )
					{
					}else
					{
						Debug.LogWarning( "un specific char 0x" + bytes[i].ToString("X") + bytes[i+1].ToString("X") + bytes[i+2].ToString("X") + bytes[i+3].ToString("X") );
					}
				}
				result	= false;
				i	+= 3;
			} else
			if( (bytes[i] >= 0xe0) && (bytes[i] <= 0xef) )
			{
				if( i+2 >= bytes.Length ) 
				{
					Debug.LogWarning( "un specific code 4 byte in " + (bytes.Length - i) );
					
				}else
				{
					if( 
					   bytes[i+1] >= 0x80 && bytes[i+1] <= 0xbf &&
					   bytes[i+2] >= 0x80 && bytes[i+2] <= 0xbf )
					{
						newBytes[newByteCounter++]	= bytes[i];
						newBytes[newByteCounter++]	= bytes[i+1];
						newBytes[newByteCounter++]	= bytes[i+2];
					}else
					{
						Debug.LogWarning( "un specific char 0x" + bytes[i].ToString("X") + bytes[i+1].ToString("X") + bytes[i+2].ToString("X") );
					}
				}
				// Malformed three-byte and two-byte sequences are dropped from newBytes without
				// setting result to false. If nothing else changes the text, the original string
				// is returned as it was.
				i	+= 2;
			} else
			if( (bytes[i] >= 0xc2) && (bytes[i] <= 0xdf) )
			{
				if( i+1 >= bytes.Length ) 
				{
					Debug.LogWarning( "un specific code 4 byte in " + (bytes.Length - i) );
					
				}else
				{
					if( 
					   bytes[i+1] >= 0x80 && bytes[i+1] <= 0xbf )
					{
						newBytes[newByteCounter++]	= bytes[i];
						newBytes[newByteCounter++]	= bytes[i+1];
					}else
					{
						Debug.LogWarning( "un specific char 0x" + bytes[i].ToString("X") + bytes[i+1].ToString("X") );
					}
				}
				i	+= 1;
			} else
			if( (bytes[i] >= 0x00) && (bytes[i] <= 0x7f) )
			{
				// ASCII bytes are copied as they are.
				newBytes[newByteCounter++]	= bytes[i];
			} else
			{
				// A stray continuation byte, or 0xC0 or 0xC1, is dropped and marks the text as
				// changed.
				Debug.LogWarning( "un specific char 0x" + bytes[i].ToString("X") );
				result	= false;
			}
		}

		// Example: "A😀" encodes to 41 F0 9F 98 80. Only 41 is kept, so newText is "A" and the
		// method returns false.
		if( !result )
		{
			// 新規文字列生成
			byte[] newByte		= new byte[newByteCounter];
			for( int i = 0 ; i < newByteCounter ; i++ ) 
			{
				newByte[i]	= newBytes[i];
			}
			
			newText	= System.Text.Encoding.UTF8.GetString( newByte );
		}else
		{
			newText	= text;
		}

		return result;
	}

}
