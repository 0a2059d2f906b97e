/*
 * Keeps a fixed pool of tracer models built in Awake from a prefab and hands each Fire to an idle
 * model, or, when all are busy, to the one fired earliest. Awake also builds one hidden path-line
 * object, exposed through currentPathModel.
 */
using System.Collections.Generic;
using UnityEngine;

public class CBallisticLineModelsController : MonoBehaviour
{
	#region Privates

	[SerializeField] private GameObject                 m_ModelPrefab;
	[SerializeField] private int                        m_MaxModelCount = 0;
	private List<CBallisticLineModel>                   m_ModelList     = null;

    [SerializeField]
    GameObject playerPathLine;

    public PathModelController currentPathModel { get; private set; }

	#endregion



	#region Privates (Misc_Utils)

	/// <summary>
	/// Prefers any idle model in list order; otherwise picks the smallest LastFireTime, e.g. busy
	/// models fired at 1.0, 2.5 and 0.7 s give the 0.7 one, and ties keep the first in the list
	/// because the test is strict.
	/// </summary>
	private CBallisticLineModel FindInactiveOrOldestModel()
	{
		if (m_ModelList.IsNull()) return null;

		foreach (var model in m_ModelList)
		{
			if (false == model.IsPlayingAnimation)
			{
				return model;
			}
		}

		float minFireTime = float.MaxValue;
		CBallisticLineModel oldestModel = null;

		foreach (var model in m_ModelList)
		{
			float fireTime = model.LastFireTime;
			if (fireTime < minFireTime)
			{
				minFireTime  = fireTime;
				oldestModel  = model;
			}
		}

		return oldestModel;
	}

	#endregion



	#region Publics

    public void Fire(Vector3 i_vBeginPos, Vector3 i_vEndPos , float maxDistance , Vector3 bulletSize)
	{
		CBallisticLineModel model = FindInactiveOrOldestModel();

		// No pool exists when the prefab is missing, the count is zero or no copy had the
		// component, so Fire then does nothing.
		if (model.IsNull()) return;

        model.setBulletSize(bulletSize);
		model.Fire(i_vBeginPos, i_vEndPos, maxDistance);
	}

	#endregion



	#region UnityMsgs

	protected virtual void Awake()
	{
		if (m_ModelPrefab.IsValid() && 0 < m_MaxModelCount)
		{
			for (int i = 0; i < m_MaxModelCount; ++i)
			{
				GameObject newObj = GameObject.Instantiate(m_ModelPrefab) as GameObject;
				CBallisticLineModel newModel = newObj.IsNull() ? null : newObj.GetComponent<CBallisticLineModel>();

				// Copies lacking the component are destroyed and skipped, so the pool can end up
				// smaller than m_MaxModelCount.
				if (newModel.IsNull())
				{
					if (newObj.IsValid()) GameObject.Destroy(newObj);
					continue;
				}

				newModel.gameObject.SetActive(false);
				newModel.transform.SetParent(transform);

				if (m_ModelList.IsNull())
				{
					m_ModelList = new List<CBallisticLineModel>();
				}

				m_ModelList.Add(newModel);
			}
		}

        createPlayerPathModel();
	}

    void createPlayerPathModel()
    {
        var obj = GameObject.Instantiate(playerPathLine) as GameObject;
        obj.SetActive(false);
        obj.transform.SetParent(transform);
        currentPathModel = obj.GetComponent<PathModelController>();
    }

	#endregion
}
//END OF FILE
