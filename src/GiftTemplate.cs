/// <summary>
/// One gift pack, as GiftTemplateManager.Create fills it. Each m_Content entry is a pair of item
/// kind and count.
/// </summary>
public class GiftTemplate
{
    public int m_GiftID;
    public string m_Name;
    public int m_SdkID;
    public string m_Decorate;
    public string m_TagName;
    public float m_PayCount;
    public int[][] m_Content;
    public string m_ShowBg;
    public string m_Text;
}
