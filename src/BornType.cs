/// <summary>
/// Form of the hero, Born or BabyBorn; the name is also the hero prefab's name.
/// </summary>
public enum BornType {
	Born,
	BabyBorn
}
