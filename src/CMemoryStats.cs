/*
 * Draws an on-screen box of managed-memory figures on each OnGUI pass. It watches the generation-0
 * collection count to time collections and to record heap size at that point, and it tracks
 * current and peak GC memory. It samples an allocation figure every 0.3 seconds and adds the Unity
 * profiler heap sizes, plus optional FPS and screen size. ExecuteInEditMode lets it run outside
 * play mode, where m_bShowInEditor decides whether anything is drawn.
 */
using UnityEngine;
using System.Text;

using UnityEngine.Profiling;

[ExecuteInEditMode]
public class CMemoryStats : CMonoBehaviour
{
	public bool m_bShow = true;
	public bool m_bShowFPS;
	public bool m_bShowInEditor;
	public bool m_bShowScreenInfo;

	// for allocation rate
    private float m_LastCollect = 0f;

    private float m_LastCollectNum = 0;

    private float m_Delta = 0f;

    private float m_LastDeltaTime = 0f;

    private int m_AllocRate = 0;
    private int m_LastAllocMemory = 0;
    /// <summary>
    /// Starting far in the past makes the first pass take an allocation sample at once.
    /// </summary>
    private float m_LastAllocSet = -9999f;
	private int m_AllocMem = 0;
    private int m_CollectAlloc = 0;
    private int m_PeakAlloc = 0;

    public GUISkin skin;

	public void Start()
	{
        useGUILayout = false;
    }

    public void OnGUI()
    {
        if (m_bShow == false)
        {
            return;
        }

        if (!Application.isPlaying) {
            if (!m_bShowInEditor) {
                return;
            }
        }

        // A changed count means at least one collection ran since the last pass. m_AllocMem still
        // holds the previous pass's value here, so it is recorded as the memory at the last
        // collect.
        int collNum = System.GC.CollectionCount(0);
        if (m_LastCollectNum != collNum)
        {
            m_LastCollectNum = collNum;
            m_Delta = Time.realtimeSinceStartup - m_LastCollect;
            m_LastCollect = Time.realtimeSinceStartup;
            m_LastDeltaTime = Time.deltaTime;
            m_CollectAlloc = m_AllocMem;
        }

        // currently allocated
        m_AllocMem = (int)System.GC.GetTotalMemory(false);

        // peak allocation
        m_PeakAlloc = (m_AllocMem > m_PeakAlloc) ? m_AllocMem : m_PeakAlloc;

        // allocation rate
        if (Time.realtimeSinceStartup - m_LastAllocSet > 0.3F)
        {
            int diff = m_AllocMem - m_LastAllocMemory;
            m_LastAllocMemory = m_AllocMem;
            m_LastAllocSet = Time.realtimeSinceStartup;

            // A negative difference means memory was freed in the window, so the previous figure
            // is kept. The figure is bytes gained over about 0.3 seconds.
            if (diff >= 0)
            {
                m_AllocRate = diff;
            }
        }

        StringBuilder sb = new StringBuilder();
        sb.Append("Currently allocated\t"); sb.Append(((float)(m_AllocMem / (1024 * 1024.0f))).ToString("0.0")); sb.Append("MB\n");
        sb.Append("Peak allocated\t"); sb.Append(((float)(m_PeakAlloc / (1024 * 1024.0f))).ToString("0.0")); sb.Append("MB (last collect "); sb.Append(((float)(m_CollectAlloc / (1024 * 1024.0f))).ToString("0.0")); sb.Append("MB)\n");
        sb.Append("Used Heap            \t"); sb.Append(((float)((Profiler.usedHeapSize) / (1024 * 1024.0f))).ToString("0.0") + "MB\n");
        sb.Append("Mono Heap            \t"); sb.Append(((float)((Profiler.GetMonoHeapSize()) / (1024 * 1024.0f))).ToString("0.0") + "MB\n");
        sb.Append("Allocation rate\t"); sb.Append(((float)(m_AllocRate / (1024 * 1024.0f))).ToString("0.0")); sb.Append("MB\n");
        sb.Append("Collection frequency\t"); sb.Append(m_Delta.ToString("0.00")); sb.Append("s\n");
		sb.Append("Last collect delta\t"); sb.Append(m_LastDeltaTime.ToString("0.000")); sb.Append("s ("); sb.Append((1 / m_LastDeltaTime).ToString("0.0")); sb.Append(" fps)\n");
		sb.Append("Collection Num\t"); sb.Append(m_LastCollectNum.ToString() + "\n");
		if (m_bShowFPS)
		{
			sb.Append("\n" + (1F / Time.deltaTime).ToString("0.0") + " fps");
		}
        if(m_bShowScreenInfo)
        {
            sb.Append("\n"+" height = "+Screen.height +" width = "+ Screen.width);
        }
        // The box is 16 pixels taller when the FPS line is added. skin must be assigned, since its
        // styles are read here.
        GUI.Box(new Rect(5, 5, 500, 246 + (m_bShowFPS ? 16 : 0)), string.Empty, skin.box);
        GUI.Label (new Rect(10, 10, 1100, 300), sb.ToString(), skin.label);
    }
}
