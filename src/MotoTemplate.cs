/// <summary>
/// One bike definition, as MotoTemplateManager.Create fills it.
/// </summary>
public class MotoTemplate
{
    public int m_nMotoID;
    public string m_szName;
    public int m_nType;
    public string m_szUi;
    public int m_nCash;
    public string m_szLogo;
    public float m_nSpeed;
    public float m_nRange;
    public string m_nIntroduce;
    public int m_nStatus;
}
