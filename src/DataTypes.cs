/*
 * The game's data types: tracks, achievements, leaderboards, cars and car quotes.
 */
public class DataTypes
{
	/// <summary>
	/// Each value's name forms the key its distance record is saved under, so renaming a value
	/// loses that track's saved record.
	/// </summary>
	public enum Tracks
	{
		tutorial,
		coast,
		desert,
		city
	}
	
	public enum achievement
	{
		play_week
	}
	
	public enum leaderboards
	{
		distance
	}
	
	public class Car
	{
		/// <summary>
		/// Matched by GetCar, and saved as the selected car and in each car's ownership key.
		/// </summary>
		public string id;
		public string name;
		public string purchaseID;
		
		public Car(string inID, string inName, string inPurchaseID)
		{
			id = inID;
			name = inName;
			purchaseID = inPurchaseID;
		}
	}
	
	public class Quote
	{
		public string quote;
		public string who;
		
		public Quote(string inQuote, string inWho)
		{
			quote = inQuote;
			who = inWho;
		}
	}
}
