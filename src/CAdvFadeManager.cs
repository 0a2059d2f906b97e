/*
 * Fades UI overlay images and 3D models over time, with a per-frame closure driven by FadeWait
 * until time runs out, after which the finish action runs. FadeModel moves a model onto a free
 * layer that only a temporary child camera renders into a texture, and blends that texture over
 * the main camera. When a model fade ends, its layer is set back and the temporary camera, texture
 * and blend component are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class CAdvFadeManager : MonoBehaviour
{
	// フェードのレイヤー
	public enum EFadeLayer {
		Screen=0,
		Stage,
		Background,
	};

	//フェード 種別
	public enum EFadeType {
		In=0,
		Out,
	};

	// フェード用Image
	[SerializeField] private Image[] m_FadeImages=null;

	Vector2 m_ScreenSize=Vector2.zero;

	/// <summary>
	/// フェード開始
	/// </summary>
	public void StartFade( EFadeType type, EFadeLayer layer, Color color, float duration, Action finishAction )
	{

		// Screenの場合、使用しない
		if( layer==EFadeLayer.Screen)
		{
			// Staticキャンバスを取得
			CUIStaticCanvas staticCanvas = CUIManager.Instance.StaticCanvas;

			return;
		}

		// Stage uses the first image and Background uses the second.
		Image image = m_FadeImages[ layer==EFadeLayer.Stage ? 0:1 ];

		float passTime;

		if( duration > 0 )
		{
			passTime = 0;
		}
		else
		{
			// A zero or negative duration becomes an instant fade: passTime equals duration, so
			// the first update already shows the end state.
			duration = 1;
			passTime = duration;
		}

		Action update = null;

		if( type == EFadeType.In )
		{
			update = () =>
			{
				// Fading in lowers the overlay alpha from 1 to 0; for example, halfway through a 2
				// second fade it is 0.5. At 0 the image is deactivated.
				color.a = Mathf.Clamp01((duration - passTime) / duration);
				image.color = color;

				if( image.color.a<=0 ) 
				{
					image.gameObject.SetActive( false );
				}
			};
		}
		else
		{
			update = () =>
			{
				color.a = Mathf.Clamp01( passTime / duration );
				image.color = color;
			};
		}

		// 有効化
		image.gameObject.SetActive( true );
		update();

		StartCoroutine( FadeWait( 
			() =>
			{
				passTime += Time.deltaTime;
				update();
				return passTime < duration;
			},
			finishAction
		) );
	}

	IEnumerator FadeWait( Func<bool> checkFunc, Action finishAction )
	{
		// 処理終了待ち
		do
		{
			// Waits at least one frame before the first check, so even an instant fade finishes
			// one frame later.
			yield return null;
		} while( checkFunc() );

		// 終了通知
		finishAction();
	}

	/// <summary>
	/// ３Ｄモデルのフェード（透過）
	/// </summary>
	public void FadeModel( EFadeType type, GameObject model, Color bgColor, float duration )
	{
		// 画面サイズを取得
		if( m_ScreenSize==Vector2.zero )
		{
			m_ScreenSize = m_FadeImages[0].transform.parent.GetComponent<RectTransform>().sizeDelta;
		}

		Camera mainCamera = Camera.main;
		// Only layers 24 to 31 are tried, and a layer counts as used when a child camera of the
		// main camera culls it.
		int layerIndex = 24;

		// 未使用レイヤーを取得
		for( ; layerIndex<32; layerIndex++ )
		{
			Func<bool> isUsedLayer = () =>
			{
				foreach( Camera camera in mainCamera.GetComponentsInChildren<Camera>() )
				{
					if( camera != mainCamera )
					{
						if((camera.cullingMask & 1<<layerIndex)!=0)
						{
							return true;
						}

						if((camera.cullingMask & 1<<model.layer)!=0)
						{
							// If a child camera already renders the model's layer, layerIndex is
							// pushed past 31 and the fade is skipped.
							layerIndex = int.MaxValue;
							break;
						}
					}
				}

				return false;
			};

			if( !isUsedLayer() ) break;
		}

		// 範囲内に未使用レイヤーがない場合は終了(見た目に影響ないため)
		if( layerIndex>=32 )
		{
			return;
		}

		// フェード用Camera生成
		Camera fadeCamera = new GameObject( "FadeCamera" ).AddComponent<Camera>();
		fadeCamera.transform.SetParent( mainCamera.transform );
		fadeCamera.transform.localPosition = Vector3.zero;
		fadeCamera.transform.localRotation = Quaternion.Euler( Vector3.zero );
		fadeCamera.transform.localScale = Vector3.one;
		fadeCamera.clearFlags = CameraClearFlags.SolidColor;
		fadeCamera.backgroundColor = new Color( bgColor.r, bgColor.g, bgColor.b, 0 );
		fadeCamera.targetTexture = new RenderTexture((int)m_ScreenSize.x, (int)m_ScreenSize.y, 24, RenderTextureFormat.ARGB32 );
		// The main camera stops drawing the chosen layer, and the fade camera draws only that
		// layer over the given color at zero alpha.
		mainCamera.cullingMask &= ~(1<<layerIndex);
		fadeCamera.cullingMask = 1<<layerIndex;

		// 使用レイヤーを設定
		int beforeLayer = model.layer;
		SetLayerDescent( model, layerIndex );

		// フェード用Filter
		UnityStandardAssets.ImageEffects.ScreenBlend blend = mainCamera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.ScreenBlend>();
		blend.texture = fadeCamera.targetTexture;

		float passTime;

		if( duration > 0 )
		{
			passTime = 0;
		}
		else
		{
			duration = 1;
			passTime = duration;
		}

		Action update = null;
		if( type == EFadeType.In )
		{
			update = () =>
			{
				fadeCamera.fieldOfView = mainCamera.fieldOfView;
				// Fading in raises the blend intensity from 0 to 1. The field of view is copied
				// every frame so both cameras stay aligned.
				blend.intensity = Mathf.Clamp01(passTime / duration);
			};
		}
		else
		{
			update = () =>
			{
				fadeCamera.fieldOfView = mainCamera.fieldOfView;
				blend.intensity = Mathf.Clamp01((duration - passTime) / duration);
			};
		}

		update();

		StartCoroutine( FadeWait( 
			() =>
			{
				passTime += Time.deltaTime;
				update();
				return passTime < duration;
			},
			() =>
			{
				// 使用レイヤーを戻す
				SetLayerDescent( model, beforeLayer );

				// フェード用Filter削除
				GameObject.Destroy( blend );

				// フェード用Camera削除
				GameObject.Destroy( fadeCamera.targetTexture );
				GameObject.Destroy( fadeCamera.gameObject );
			}
		) );
	}

	/// <summary>
	/// 親以下の子に対して、レイヤーを設定（再帰）
	/// </summary>
	void SetLayerDescent( GameObject parent, int layer )
	{
		parent.layer = layer;

		// 再帰
		foreach( Transform child in parent.transform )
		{
			SetLayerDescent( child.gameObject, layer );
		}
	}
}
