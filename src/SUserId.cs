/*
 * Holds a 16-byte user id as a value type, built from a 32-digit hex string or a 16-byte array and
 * turned back into either form. The bytes live in sixteen separate fields, so copies never share
 * storage. Equality, hashing and ordering all walk the fields from m_V0 on, and ordering by
 * unsigned byte value matches an ordinal comparison of the lowercase ToString output.
 */
using System;
using UnityEngine;

public struct SUserId : IComparable, IComparable<SUserId> {

	/// <summary>
	/// Byte i of the id; m_V0 is the first byte of both the hex string and ToByteArray.
	/// </summary>
	byte m_V0; byte m_V1; byte m_V2; byte m_V3;
	byte m_V4; byte m_V5; byte m_V6; byte m_V7;
	byte m_V8; byte m_V9; byte m_V10; byte m_V11;
	byte m_V12; byte m_V13; byte m_V14; byte m_V15;

	public const int BYTEARRAYCOUNT = 16;

	/// <summary>
	/// Expects exactly 32 hex digits; each pair, read base 16, fills one byte in order, so a string
	/// starting 0aff starts with bytes 10 and 255. A wrong length logs an error and sets every byte
	/// to zero, the same value as Empty; a right-length string with a non-hex pair makes
	/// Convert.ToByte throw.
	/// </summary>
	public SUserId( string i_UserId ) {
		if ( i_UserId.Length != BYTEARRAYCOUNT * 2 ) {
			Debug.LogError("Invalid UserId string :" + i_UserId );
			m_V0 = m_V1 = m_V2 = m_V3 = m_V4 = m_V5 = m_V6 = m_V7 = m_V8 = m_V9 = m_V10 = m_V11 = m_V12 = m_V13 = m_V14 = m_V15 = 0;
			return;
		}

		// 配列に変換
		var valueArray = new byte[BYTEARRAYCOUNT];
		for( int i = 0; i < BYTEARRAYCOUNT; i++ ) {
			string val = i_UserId.Substring( i * 2, 2 );
			valueArray[i] = Convert.ToByte( val, 16 );
		}

		m_V0  = valueArray[0];
		m_V1  = valueArray[1];
		m_V2  = valueArray[2];
		m_V3  = valueArray[3];
		m_V4  = valueArray[4];
		m_V5  = valueArray[5];
		m_V6  = valueArray[6];
		m_V7  = valueArray[7];
		m_V8  = valueArray[8];
		m_V9  = valueArray[9];
		m_V10 = valueArray[10];
		m_V11 = valueArray[11];
		m_V12 = valueArray[12];
		m_V13 = valueArray[13];
		m_V14 = valueArray[14];
		m_V15 = valueArray[15];
	}

	/// <summary>
	/// Copies the 16 bytes in index order; any other length logs an error and sets every byte to
	/// zero.
	/// </summary>
	public SUserId( byte[] i_aUserId ) {
		if ( i_aUserId.Length != BYTEARRAYCOUNT ) {
			Debug.LogError("Invalid UserId array size");
			m_V0 = m_V1 = m_V2 = m_V3 = m_V4 = m_V5 = m_V6 = m_V7 = m_V8 = m_V9 = m_V10 = m_V11 = m_V12 = m_V13 = m_V14 = m_V15 = 0;
			return;
		}

		m_V0  = i_aUserId[0];
		m_V1  = i_aUserId[1];
		m_V2  = i_aUserId[2];
		m_V3  = i_aUserId[3];
		m_V4  = i_aUserId[4];
		m_V5  = i_aUserId[5];
		m_V6  = i_aUserId[6];
		m_V7  = i_aUserId[7];
		m_V8  = i_aUserId[8];
		m_V9  = i_aUserId[9];
		m_V10 = i_aUserId[10];
		m_V11 = i_aUserId[11];
		m_V12 = i_aUserId[12];
		m_V13 = i_aUserId[13];
		m_V14 = i_aUserId[14];
		m_V15 = i_aUserId[15];
	}

	/// <summary>
	/// The default value, every byte zero.
	/// </summary>
	public static SUserId Empty {
		get { return new SUserId(); }
	}

	/// <summary>
	/// A new random id from a fresh Guid's 16 bytes on every read; Guid.ToByteArray's byte order
	/// differs from the Guid's own text, so ToString won't match it.
	/// </summary>
	public static SUserId DebugUniqueId {
		get {
 			byte[] val = Guid.NewGuid().ToByteArray();
			return new SUserId( val );
		}
	}

	/// <summary>
	/// 32 lowercase hex digits, two per byte in field order, which the string constructor reads
	/// back to the same value.
	/// </summary>
	public override String ToString()
	{
		return m_V0.ToString("x2") +
			m_V1.ToString("x2")  + m_V2.ToString("x2")  + m_V3.ToString("x2")  + m_V4.ToString("x2")  +
			m_V5.ToString("x2")  + m_V6.ToString("x2")  + m_V7.ToString("x2")  + m_V8.ToString("x2")  +
			m_V9.ToString("x2")  + m_V10.ToString("x2") + m_V11.ToString("x2") + m_V12.ToString("x2") +
			m_V13.ToString("x2") + m_V14.ToString("x2") + m_V15.ToString("x2");
	}

	/// <summary>
	/// Returns a new array each call, so changing it leaves this id untouched.
	/// </summary>
	public byte[] ToByteArray() {
		byte[] ret = new byte[BYTEARRAYCOUNT];

		ret[0]  = m_V0;
		ret[1]  = m_V1;
		ret[2]  = m_V2;
		ret[3]  = m_V3;
		ret[4]  = m_V4;
		ret[5]  = m_V5;
		ret[6]  = m_V6;
		ret[7]  = m_V7;
		ret[8]  = m_V8;
		ret[9]  = m_V9;
		ret[10] = m_V10;
		ret[11] = m_V11;
		ret[12] = m_V12;
		ret[13] = m_V13;
		ret[14] = m_V14;
		ret[15] = m_V15;

		return ret;
	}
	/// <summary>
	/// Packs each run of four bytes into one int with the first byte highest (BYTEARRAYCOUNT is 16,
	/// so it shifts the second byte by 16), then XORs the four ints. Example: bytes 01 02 03 04
	/// give 0x01020304 for the first group.
	/// </summary>
	public override int GetHashCode()
	{
		int hash0 = m_V0 << 24 | m_V1 << BYTEARRAYCOUNT | m_V2 << 8 | m_V3 << 0;
		int hash1 = m_V4 << 24 | m_V5 << BYTEARRAYCOUNT | m_V6 << 8 | m_V7 << 0;
		int hash2 = m_V8 << 24 | m_V9 << BYTEARRAYCOUNT | m_V10 << 8 | m_V11 << 0;
		int hash3 = m_V12 << 24 | m_V13 << BYTEARRAYCOUNT | m_V14 << 8 | m_V15 << 0;
		return hash0^hash1^hash2^hash3;
	}
	
	/// <summary>
	/// False for null or any other type; otherwise compares all sixteen bytes.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null || GetType() != obj.GetType()) return false;

		SUserId comp = (SUserId)obj;
		if ( m_V0 != comp.m_V0 ) return false;
		if ( m_V1 != comp.m_V1 ) return false;
		if ( m_V2 != comp.m_V2 ) return false;
		if ( m_V3 != comp.m_V3 ) return false;
		if ( m_V4 != comp.m_V4 ) return false;
		if ( m_V5 != comp.m_V5 ) return false;
		if ( m_V6 != comp.m_V6 ) return false;
		if ( m_V7 != comp.m_V7 ) return false;
		if ( m_V8 != comp.m_V8 ) return false;
		if ( m_V9 != comp.m_V9 ) return false;
		if ( m_V10 != comp.m_V10 ) return false;
		if ( m_V11 != comp.m_V11 ) return false;
		if ( m_V12 != comp.m_V12 ) return false;
		if ( m_V13 != comp.m_V13 ) return false;
		if ( m_V14 != comp.m_V14 ) return false;
		if ( m_V15 != comp.m_V15 ) return false;
		return true;
	}

	/// <summary>
	/// Byte-by-byte comparison without boxing, agreeing with Equals.
	/// </summary>
	public static bool operator==( SUserId i_A, SUserId i_B ) {
		if ( i_A.m_V0 != i_B.m_V0 ) return false;
		if ( i_A.m_V1 != i_B.m_V1 ) return false;
		if ( i_A.m_V2 != i_B.m_V2 ) return false;
		if ( i_A.m_V3 != i_B.m_V3 ) return false;
		if ( i_A.m_V4 != i_B.m_V4 ) return false;
		if ( i_A.m_V5 != i_B.m_V5 ) return false;
		if ( i_A.m_V6 != i_B.m_V6 ) return false;
		if ( i_A.m_V7 != i_B.m_V7 ) return false;
		if ( i_A.m_V8 != i_B.m_V8 ) return false;
		if ( i_A.m_V9 != i_B.m_V9 ) return false;
		if ( i_A.m_V10 != i_B.m_V10 ) return false;
		if ( i_A.m_V11 != i_B.m_V11 ) return false;
		if ( i_A.m_V12 != i_B.m_V12 ) return false;
		if ( i_A.m_V13 != i_B.m_V13 ) return false;
		if ( i_A.m_V14 != i_B.m_V14 ) return false;
		if ( i_A.m_V15 != i_B.m_V15 ) return false;

		return true;
	}

	/// <summary>
	/// Exact negation of ==: true as soon as any byte differs.
	/// </summary>
	public static bool operator!=( SUserId i_A, SUserId i_B ) {
		if ( i_A.m_V0 != i_B.m_V0 ) return true;
		if ( i_A.m_V1 != i_B.m_V1 ) return true;
		if ( i_A.m_V2 != i_B.m_V2 ) return true;
		if ( i_A.m_V3 != i_B.m_V3 ) return true;
		if ( i_A.m_V4 != i_B.m_V4 ) return true;
		if ( i_A.m_V5 != i_B.m_V5 ) return true;
		if ( i_A.m_V6 != i_B.m_V6 ) return true;
		if ( i_A.m_V7 != i_B.m_V7 ) return true;
		if ( i_A.m_V8 != i_B.m_V8 ) return true;
		if ( i_A.m_V9 != i_B.m_V9 ) return true;
		if ( i_A.m_V10 != i_B.m_V10 ) return true;
		if ( i_A.m_V11 != i_B.m_V11 ) return true;
		if ( i_A.m_V12 != i_B.m_V12 ) return true;
		if ( i_A.m_V13 != i_B.m_V13 ) return true;
		if ( i_A.m_V14 != i_B.m_V14 ) return true;
		if ( i_A.m_V15 != i_B.m_V15 ) return true;

		return false;
	}

    /// <summary>
    /// Lexicographic: the first differing byte from m_V0 on decides, compared as unsigned values,
    /// so an id starting 00 ff sorts before one starting 01 00.
    /// </summary>
    private static int Compare( ref SUserId i_A, ref SUserId i_B ) {
		if ( i_A.m_V0 < i_B.m_V0 ) { return -1; }
		if ( i_A.m_V0 > i_B.m_V0 ) { return  1; }
		if ( i_A.m_V1 < i_B.m_V1 ) { return -1; }
		if ( i_A.m_V1 > i_B.m_V1 ) { return  1; }
		if ( i_A.m_V2 < i_B.m_V2 ) { return -1; }
		if ( i_A.m_V2 > i_B.m_V2 ) { return  1; }
		if ( i_A.m_V3 < i_B.m_V3 ) { return -1; }
		if ( i_A.m_V3 > i_B.m_V3 ) { return  1; }
		if ( i_A.m_V4 < i_B.m_V4 ) { return -1; }
		if ( i_A.m_V4 > i_B.m_V4 ) { return  1; }
		if ( i_A.m_V5 < i_B.m_V5 ) { return -1; }
		if ( i_A.m_V5 > i_B.m_V5 ) { return  1; }
		if ( i_A.m_V6 < i_B.m_V6 ) { return -1; }
		if ( i_A.m_V6 > i_B.m_V6 ) { return  1; }
		if ( i_A.m_V7 < i_B.m_V7 ) { return -1; }
		if ( i_A.m_V7 > i_B.m_V7 ) { return  1; }
		if ( i_A.m_V8 < i_B.m_V8 ) { return -1; }
		if ( i_A.m_V8 > i_B.m_V8 ) { return  1; }
		if ( i_A.m_V9 < i_B.m_V9 ) { return -1; }
		if ( i_A.m_V9 > i_B.m_V9 ) { return  1; }
		if ( i_A.m_V10 < i_B.m_V10 ) { return -1; }
		if ( i_A.m_V10 > i_B.m_V10 ) { return  1; }
		if ( i_A.m_V11 < i_B.m_V11 ) { return -1; }
		if ( i_A.m_V11 > i_B.m_V11 ) { return  1; }
		if ( i_A.m_V12 < i_B.m_V12 ) { return -1; }
		if ( i_A.m_V12 > i_B.m_V12 ) { return  1; }
		if ( i_A.m_V13 < i_B.m_V13 ) { return -1; }
		if ( i_A.m_V13 > i_B.m_V13 ) { return  1; }
		if ( i_A.m_V14 < i_B.m_V14 ) { return -1; }
		if ( i_A.m_V14 > i_B.m_V14 ) { return  1; }
		if ( i_A.m_V15 < i_B.m_V15 ) { return -1; }
		if ( i_A.m_V15 > i_B.m_V15 ) { return  1; }
		return 0;
    }
    /// <summary>
    /// Null sorts before this id, so 1 is returned; any object that isn't a SUserId throws
    /// ArgumentException.
    /// </summary>
    public int CompareTo( object obj ) {
        if ( obj == null ) { return 1; }
		if ( GetType() != obj.GetType() ) throw new System.ArgumentException( "Object is not a SUserId" );

		SUserId comp = (SUserId)obj;
		return Compare( ref this, ref comp );
    }

    /// <summary>
    /// Typed overload that skips the boxing and type check.
    /// </summary>
    public int CompareTo( SUserId i_Other ) {
		return Compare( ref this, ref i_Other );
    }
}
