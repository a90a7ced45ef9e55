/// <summary>
/// One row of the item table that ItemTemplateManager.CreateItem_Template fills.
/// </summary>
public class ItemTemplate
{
	public int ID;
	public string Name;
	public int Type;
	public int IsEffect;
	public string Model;
	public float[] Score;
	public string Effect;
	public int CanBreak;
}
