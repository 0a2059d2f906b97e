/*
 * Loads all base map and field object definitions, fills the dropdown with map names, and caches
 * each field object's model keyed by its Id as text. For the team-one chooser,
 * adjustCharacterPosition moves the scene manager relative to CurrentMap's size. For the team-two
 * chooser, team2Adjustment needs the opponent chooser's map, places and turns the field parent,
 * and starts environment generation for both maps.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class EventCharacterSceneMapChooser : MonoBehaviour
{
	[SerializeField]
	private Dropdown dropDown;

	public CSO_BaseMapDef CurrentMap{ get; private set; }

	private List<CSO_BaseMapDef> mapDefList;

	[SerializeField]
	private EventCharacterSceneMapChooser opponentTeamField;
	
	[SerializeField]
	private bool isTeam2;

	private Dictionary<string,GameObject> fieldObjectMap;

	private GameObject createdFieldDaddy;

	private void Start ()
	{
		setupOptions ();
	}

	private void setupOptions ()
	{
		mapDefList = new List<CSO_BaseMapDef>();

		mapDefList.AddRange (Resources.LoadAll<CSO_BaseMapDef> ("ScriptableObjects/BaseMapDef"));

		fieldObjectMap = new Dictionary<string, GameObject>();

		var allFieldObjDef = Resources.LoadAll<CSO_FieldObjectDef> ("ScriptableObjects/FieldObjDef");

		for (int i = 0; i < allFieldObjDef.Length; i++) 
		{
			var go = Resources.Load<GameObject> (allFieldObjDef [i].m_Def.modelResPath);

			// The Id is used as text, so repeated Ids would throw on Add.
			fieldObjectMap.Add (string.Empty + allFieldObjDef [i].m_Def.Id, go);
		}
		
		var readableMapList = new List<string> ();
		for (int i = 0; i < mapDefList.Count; i++)
		{
			readableMapList.Add (mapDefList [i].m_Def.Name);
		}
		
		dropDown.AddOptions (readableMapList);
		
		dropDown.onValueChanged.AddListener (OnSelectOption);

		
	}
	
	private void OnSelectOption(int index)
	{
	}
	
	private void adjustCharacterPosition()
	{
		// Only the team-one chooser repositions the characters.
		if (isTeam2)
		{
			return;	
		}

		var mapSize = CurrentMap.m_Def.MapSize;

		// For a map size with x 20 and z 30, the target is (10, 0, 30): the middle of the width at
		// the far edge.
		Vector3 adjustPosition = new Vector3 (mapSize.x / 2, 0, mapSize.z);

		EventCharacterSceneManager.instance.adjustPosition (adjustPosition);
	}

	private void team2Adjustment()
	{
		if (!isTeam2)
		{
			return;
		}

		// Without the opponent's map there is nothing to combine, so this logs a message and
		// stops.
		if (opponentTeamField.CurrentMap == null)
		{
			Debug.Log ("============================================");
			Debug.Log ("Map1 を設定してから　もう一回設定し直して下さい");
			return;
		}

		var fieldSize = SIVectorXZ.AddXBond(CurrentMap.m_Def.mapSize,opponentTeamField.CurrentMap.m_Def.mapSize);
		
		createdFieldDaddy.transform.position = fieldSize.getWorldPosition();

		// The field parent faces backward, toward negative Z.
		createdFieldDaddy.transform.forward = Vector3.back;

		StartCoroutine (EnvironmentGenerateHelper.generateEnvironment(opponentTeamField.CurrentMap,CurrentMap));
	}
	
}
