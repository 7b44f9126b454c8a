/*
 * Finds a car by its id.
 */
public static class CarsExtensionMethods
{
	public static DataTypes.Car GetCar(this DataTypes.Car[] inCars, string inID)
	{
		foreach (DataTypes.Car car in inCars)
		{
			if (car.id == inID)
			{
				return car;
			}
		}
		
		return null;
	}
}
