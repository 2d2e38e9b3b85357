using Prime31;

/// <summary>
/// Exchanging one takes number off the player's gifts: 3 less 2 leaves 1.
/// </summary>
public class GiftsData : DTOBase {
	public int id;
	public string icon;
	public string description;
	public int number;//gifts it costs.
}
