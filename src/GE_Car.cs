/*
 * The player's car: its x is its place across the road and its z the distance driven.
 */
public class GE_Car : MGBaseObject
{
	/// <summary>
	/// An invincible car is kept on the road instead of crashing.
	/// </summary>
	public bool invincible = false;
}
