/// <summary>
/// Stores one evolution material row as five read-only integers: the evolving character id, the row
/// number no, and the data kind, id and quantity.
/// </summary>
public class MstCharaEvolutionMaterialData
{
	public MstCharaEvolutionMaterialData (AppData appData)
	{
		this.evolutionCharaId = (int)appData["evolution_chara_id"];
		this.no = (int)appData["no"];
		this.dataKind = (int)appData["data_kind"];
		this.dataId = (int)appData["data_id"];
		this.dataQuantity = (int)appData["data_quantity"];
	}
	
	
	public int evolutionCharaId { get; private set; }
	
	public int no { get; private set; }
	
	public int dataKind { get; private set; }
	
	public int dataId { get; private set; }
	
	public int dataQuantity { get; private set; }
}
