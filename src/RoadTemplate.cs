/// <summary>
/// One track, as RoadTemplateManager.LoadTemplates fills it; the comments there say what each
/// field holds.
/// </summary>
public class RoadTemplate
{
    public int m_nRoadID;
    public string m_szName;
    public int m_nMoveDir;
    public string m_szIcon;
    public float[] m_fPlayerStart;
    public int[][] m_nPathItems;
    public float[][] abx;
    public int m_nMapType;
    public int[] m_nRankTimes;
    public int m_nTaskCount;
    public string[] m_szTaskTexts;
    public int[][] m_nTasks;
    public int[][] m_nRewards;
    public int m_nLaps;
    public int acd;
    public int[] m_nAiMotoIDs;
    public float[][] m_fAiStart;
    public float[] m_fAiSpeed;
    public int[] m_nCarIDs;
    public float[][] m_fCarStart;
    public float[] m_fCarSpeed;
    public int m_nMapID;
    public int m_nBgMode;
}
