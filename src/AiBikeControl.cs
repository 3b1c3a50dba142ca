/// <summary>
/// The thief's bike: the same drive, steered by AiBike.
/// </summary>
public class AiBikeControl : BikeControl
{
}
