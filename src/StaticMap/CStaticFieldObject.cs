/*
 * Records a placed field object as serializable map data: its definition, grid cell, rotation and
 * a reference to the object. In the scene it replaces that object with a copy that carries only
 * meshes and renderers. The constructor builds the copy and deactivates the original.
 * CoypLightmapTo later carries the copy's lightmap settings over to a field object whose hierarchy
 * matches it child for child.
 */
using UnityEngine;
using StaticMap;
using System;

namespace StaticMap
{
	[Serializable]
	class CStaticFieldObject
	{
		[SerializeField]
		[HideInInspector]
		CFieldObjectDef m_FieldObjectDef;

		[SerializeField]
		[HideInInspector]
		GameObject m_EditorRenderer;

		[SerializeField]
		[HideInInspector]
		CUserMapInfo.SFieldObjectInfo m_ObjectData = CUserMapInfo.SFieldObjectInfo.Invalid;

		public CStaticFieldObject( CFieldObject fieldObj, Transform parent )
		{
			m_FieldObjectDef = fieldObj.FieldObjectDef as CFieldObjectDef;

			m_ObjectData = new CUserMapInfo.SFieldObjectInfo( m_FieldObjectDef.Id, fieldObj.GridXZ,
				0, fieldObj.Rotation, fieldObj );

			// create copy editor renderer object
			{
				// A trailing "(Clone)" is cut from the original's name before copying, so
				// "Tree(Clone)" becomes "Tree" and the copy is named "Tree (Editor Renderer)".
				string objectName = fieldObj.name;
				if( objectName.Contains( "(Clone)" ) )
				{
					int index = objectName.IndexOf( "(Clone)" );
					fieldObj.name = objectName.Remove( index );
				}

				Transform fieldObjTransform = fieldObj.transform;
				m_EditorRenderer = CreateRendererCopy( fieldObjTransform, parent ).gameObject;
				// The copy mirrors the source's activeSelf, so it is switched on explicitly before
				// the original is hidden.
				m_EditorRenderer.SetActive( true );

				fieldObj.gameObject.SetActive( false );
			}
		}

		public bool isFieldObj( CFieldObject fieldObj )
		{
			return FieldObject == fieldObj;
		}

		public CFieldObject FieldObject
		{
			get { return m_ObjectData.FieldObject; }
		}
		
		public SIVectorXZ GridXZ
		{
			get { return m_ObjectData.SaveData.GridXZ;}
		}

		public EFieldRotation rotation
		{
			get { return m_ObjectData.SaveData.Rotate;}
		}
		
		public int fieldObjDefId
		{
			get { return m_ObjectData.SaveData.FieldObjectID;}
		}
		
		internal CFieldObjectDef fieldObjDef
		{
			get { return m_FieldObjectDef; }
		}
		#region Rendering
		public GameObject RendererObject { get { return m_EditorRenderer; } }
		
		public void CoypLightmapTo( CFieldObject targetFieldObj )
		{
			CopyLightMapInHierarchy( m_EditorRenderer.transform, targetFieldObj.transform );
		}

		private void CopyLightMapInHierarchy( Transform src, Transform dst )
		{
			MeshRenderer srcRenderer = src.GetComponent<MeshRenderer>();
			
			if( srcRenderer != null )
			{
				MeshRenderer dstRenderer = dst.GetComponent<MeshRenderer>();
				
				if( dstRenderer != null )
				{
					CopyLightmap( srcRenderer, dstRenderer );
					
				}
			}

			// Children are paired by index and the walk stops at the shorter child list. The two
			// hierarchies must therefore be in the same order for lightmaps to land on the right
			// meshes.
			for( int i = 0; i < src.childCount && i < dst.childCount; ++i )
				CopyLightMapInHierarchy( src.GetChild( i ), dst.GetChild( i ) );
		}
		
		private static void CopyLightmap( MeshRenderer src, MeshRenderer dst )
		{
			dst.lightmapIndex = src.lightmapIndex;
			dst.lightmapScaleOffset = src.lightmapScaleOffset;
		}
		
		public static Transform CreateRendererCopy( Transform srcObj, Transform parentObj )
		{
			Transform dstObj = new GameObject( srcObj.name + " (Editor Renderer)" ).transform;
			
			if( parentObj != null ){
				// The parent is set before the local values are copied, so they are taken relative
				// to the new parent; with no parent they act as world values.
				dstObj.SetParent( parentObj );
			}
			dstObj.localPosition = srcObj.localPosition;
			dstObj.localRotation = srcObj.localRotation;
			dstObj.localScale = srcObj.localScale;

			dstObj.gameObject.SetActive (srcObj.gameObject.activeSelf);

			// Only the MeshFilter and MeshRenderer are copied, and the mesh and materials are
			// shared rather than duplicated.
			MeshFilter meshFilter = srcObj.GetComponent<MeshFilter>();
			
			if( meshFilter != null )
			{
				MeshFilter newBlockMeshFilter = dstObj.gameObject.AddComponent<MeshFilter>();
				
				newBlockMeshFilter.sharedMesh = meshFilter.sharedMesh;
			}
			
			MeshRenderer renderer = srcObj.GetComponent<MeshRenderer>();
			
			if( renderer != null )
			{
				MeshRenderer newBlockRenderer = dstObj.gameObject.AddComponent<MeshRenderer>();
				
				newBlockRenderer.sharedMaterials = renderer.sharedMaterials;
				
				// Renderers that sit under a CFieldObject, as HasParentWithComponent reports, have
				// shadow receiving turned off on the copy.
				bool isInFieldObj = renderer.transform.HasParentWithComponent<CFieldObject>();

				newBlockRenderer.receiveShadows = renderer.receiveShadows && ! isInFieldObj;
				
				if( isInFieldObj )
				{
					newBlockRenderer.lightmapScaleOffset = Vector4.zero;
				}
				
				
				newBlockRenderer.shadowCastingMode = renderer.shadowCastingMode;
				
				CopyLightmap( renderer, newBlockRenderer );
			}

			// Recurses so each descendant gets its own copy under dstObj, keeping the source's
			// hierarchy and child order.
			for( int i = 0; i < srcObj.childCount; ++i )
				CreateRendererCopy( srcObj.GetChild( i ), dstObj );

			return dstObj;
		}
		#endregion Rendering
	}
}
