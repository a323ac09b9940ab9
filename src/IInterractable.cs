/// <summary>
/// Anything InterractableSercher reports to the player when it comes within reach.
/// </summary>
public interface IInterractable {
	InterractableType interractale_type { get; }
}
