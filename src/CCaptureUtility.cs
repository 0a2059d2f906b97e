/*
 * Captures the current screen into an RGB24 texture with ReadPixels, can resample it by bilinear
 * sampling, and can encode it as a Base64 JPG string. The reverse path decodes such a string back
 * into a texture, or into a sprite with its pivot at the bottom-left. Intermediate textures are
 * destroyed before returning. The texture or sprite handed back belongs to the caller.
 */
using UnityEngine;
using System;

public static class CCaptureUtility
{
	public static Texture2D	CaptureScreenAsTexture()
	{
		Texture2D tmpTex = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false);
		// ReadPixels copies from whatever render target is active when it is called, so the caller
		// decides which frame content ends up in the texture.
		tmpTex.ReadPixels( new  Rect( 0, 0, Screen.width, Screen.height ), 0, 0 );
		return tmpTex;
	}
	
	public static Texture2D	CaptureScreenAsTexture( int i_Width, int i_Height )
	{
		Texture2D tmpTex = CaptureScreenAsTexture();
		Texture2D tmpScaledTex = ScaleTexture( tmpTex, i_Width, i_Height );
		UnityEngine.Object.Destroy( tmpTex );
		return tmpScaledTex;
	}
	
	public static String	CaptureScreenAsString()
	{
		Texture2D tmpTex = CaptureScreenAsTexture();
		String str = GetBase64JPG( tmpTex );
		UnityEngine.Object.Destroy( tmpTex );
		return str;
	}
	
	public static String	CaptureScreenAsString( int i_Width, int i_Height )
	{
		Texture2D tmpTex = CaptureScreenAsTexture( i_Width, i_Height );
		String str = GetBase64JPG( tmpTex );
		UnityEngine.Object.Destroy( tmpTex );
		return str;
	}
	
	public static String	GetBase64JPG( Texture2D i_Tex )
	{
		byte[] saveData = i_Tex.EncodeToJPG();
		return Convert.ToBase64String(saveData);
	}

	public static Texture2D	ScaleTexture( Texture2D i_Source, int i_TargetWidth, int i_TargetHeight )
	{
		Texture2D result = new Texture2D( i_TargetWidth, i_TargetHeight, i_Source.format, false );
		// Sampling steps through normalized coordinates. For a target width of 4, the x
		// coordinates read are 0, 0.25, 0.5 and 0.75.
		float incX = 1.0f / i_TargetWidth;
		float incY = 1.0f / i_TargetHeight;
		float w = 0.0f;
		float h = 0.0f;

		for ( int y = 0; y < result.height; y++ )
		{
			w = 0.0f;
			for ( int x = 0; x < result.width; x++ )
			{
				Color col = i_Source.GetPixelBilinear( w, h );
				result.SetPixel( x, y, col );
				w += incX;
			}
			h += incY;
		}

		result.Apply();
		return result;
	}
	
	public static Texture2D	CreateTextureFromString( String i_StrData, int i_Width, int i_Height )
	{
		if( String.IsNullOrEmpty( i_StrData ) )
		{
			return null;
		}
		
		Texture2D tex = new Texture2D( i_Width, i_Height );
		
		// Convert.FromBase64String throws FormatException on malformed input. LoadImage then
		// resizes the texture to the decoded image, so i_Width and i_Height only set the starting
		// size.
		byte[] dataImg = Convert.FromBase64String( i_StrData );
		if( tex.LoadImage( dataImg ) )
		{
			return tex;
		}
		return null;
	}
	
	public static Sprite	CreateSpriteFromString( String i_StrData, int i_Width, int i_Height )
	{
		Texture2D tex = CreateTextureFromString( i_StrData, i_Width, i_Height );
		if( tex.CheckNull() )
		{
			return null;
		}
		
		return Sprite.Create( tex, new Rect(0.0f, 0.0f, i_Width, i_Height ), new Vector2(0, 0) );
	}
}
