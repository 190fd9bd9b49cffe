// One kind of alien that CreateObj may spawn: its prefab name under Prefabs/GO/ and its share of the spawns.
public class GOEntry
{
	public string Prefab;
	public float Probability;
}
