/// <summary>
/// What an IInterractable offers; an NPCBehaviour turns from Enemy to Food at death.
/// </summary>
public enum InterractableType {
	Food,
	Enemy,
	Ally
}
