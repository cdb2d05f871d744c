namespace ZalraNix
{
	/// <summary>
	/// Seeded from the clock; Next() is never negative and Next(n) lies in [0, n), as System.Random
	/// gives.
	/// </summary>
	public class RandomValueGenerator : System.Random
	{
		public RandomValueGenerator()
		{
		}
	}
}
