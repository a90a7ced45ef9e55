/// <summary>
/// One track, as RoadTemplateManager.LoadTemplates fills it; the comments there say what each
/// field holds.
/// </summary>
public class RoadTemplate
{
    public int abs;
    public string abt;
    public int abu;
    public string abv;
    public float[] ࡡ;
    public int[][] abw;
    public float[][] abx;
    public int ࢡ;
    public int[] ࠌ;
    public int aby;
    public string[] abz;
    public int[][] aca;
    public int[][] acb;
    public int acc;
    public int acd;
    public int[] ࡉ;
    public float[][] ace;
    public float[] ࡎ;
    public int[] acf;
    public float[][] ࡻ;
    public float[] ࡐ;
    public int acg;
    public int ࣄ;
}
