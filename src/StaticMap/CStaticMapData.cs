/*
 * Scene component, also active in edit mode, that holds a static map's environment, user map info,
 * scene name and the list of captured field objects. Editor preview copies live under one root
 * transform that rendererParent creates on first use. IsEditorPreview and CleanEditorObjects both
 * rely on that root.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Linq;

namespace StaticMap
{
	[ExecuteInEditMode]
	public class CStaticMapData : MonoBehaviour 
	{
		public CStaticMapData()
		{
		}

		#region environment
		[SerializeField]
		CSO_EnvironmentDef m_Environment;
		public CSO_EnvironmentDef environment
		{
			get{ return m_Environment;}
			set{ 
				m_Environment = value;
			}
		}
		#endregion environment

		[SerializeField]
		CUserMapInfo m_MapInfo;

		public CUserMapInfo mapInfo
		{
			get{ return m_MapInfo;}
		}

		CFieldGrid mapFieldGrid
		{
			get{ 
				if (mapInfo == null)
					return null;
				CFieldGrid fieldGrid = mapInfo.FieldGrid;
				return fieldGrid;
			}
		}

		[SerializeField]
		[HideInInspector]
		Transform m_Background;

		public Transform background{
			get{ return m_Background; }
		}

		[SerializeField]
		[HideInInspector]
		Transform m_Ground;

		[SerializeField]
		[HideInInspector]
		string m_SceneName = string.Empty;
		public string sceneName
		{
			get{ return m_SceneName; }
		}

		public int sceneId
		{
			// Drops the first eight characters and parses the rest, so "BaseMap_12" gives 12.
			// Names shorter than the prefix give 0, and a remainder that is not an integer makes
			// int.Parse throw.
			get{ return m_SceneName.Length >= "BaseMap_".Length ? int.Parse (m_SceneName.Remove (0, "BaseMap_".Length)) : 0; }
		}

		public void SetActiveScene()
		{
			var scene = SceneManager.GetSceneByName (m_SceneName);
			SceneManager.SetActiveScene (scene);
		}

		[SerializeField]
		List< CStaticFieldObject > m_StaticFieldObjList = new List< CStaticFieldObject >();


		#region private   
		[SerializeField]
		[HideInInspector]
		Transform m_EditorRenderer;

		const float PLANE_SCALE = 5.0f;
		#endregion private

		internal CStaticFieldObject[] GetStaticFieldObjects()
		{
			return m_StaticFieldObjList.ToArray();
		}
			
		public void CleanEditorObjects()
		{
			if( m_EditorRenderer != null )
				Destroy( m_EditorRenderer.gameObject );
			
			// Destroys each captured original that still exists; the list itself keeps its
			// entries.
			foreach( var staticFieldObj in m_StaticFieldObjList )
			{
				CFieldObject fieldObj = staticFieldObj.FieldObject;
				
				if( fieldObj == null )
					continue;
				
				Destroy( fieldObj.gameObject );
			}
		}

		public bool IsEditorPreview( Transform i_ObjectTransform )
		{
			// Reading rendererParent creates the root if it is missing, so this check can add an
			// empty object to the scene.
			return i_ObjectTransform.IsChildOf( rendererParent );
		}

		internal Transform rendererParent
		{
			get 
			{ 
				if( m_EditorRenderer == null )
				{
					// Created at the scene root at world origin, so preview copies parented
					// directly to it keep their local values as world positions.
					m_EditorRenderer = new GameObject( "Editor Renderer" ).transform;
					m_EditorRenderer.position = Vector3.zero;
				}
				
				return m_EditorRenderer; 
			}
		}
	}
}
