/*
 * The game's data: its leaderboards and its cars, the first one owned from the start.
 */
public class Data : DataTypes
{
	public static leaderboards[] leaderboard = { leaderboards.distance };
	
	public static Car[] Cars =
	{
		new Car("hatch", "Hatchback", "car_hatch"),
		new Car("coupe", "Coupe", "car_coupe"),
		new Car("pickup", "Pickup", "car_pickup"),
		new Car("muscle", "Muscle", "car_muscle")
	};
}
