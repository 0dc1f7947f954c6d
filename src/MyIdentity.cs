/// <summary>
/// Six members, valued 0 (Father) through 5 (GrandFather) in order.
/// </summary>
public enum MyIdentity
{
	Father,
	Boy,
	Mother,
	Girl,
	GrandMother,
	GrandFather
}
