/// <summary>
/// The fight's seeded source of chance. It draws with the 48-bit linear congruential generator of
/// java.util.Random (the fight logic is a port from Java), so the same seed always gives the same
/// stream of numbers, and so the same fight.
/// </summary>
public class RandomTool
{
	private const long MULTIPLIER = 0x5DEECE66DL;
	private const long ADDEND = 0xBL;
	private const long MASK = (1L << 48) - 1;

	private long seed;

	public RandomTool(long seed)
	{
		this.seed = (seed ^ MULTIPLIER) & MASK;
	}

	private int next(int bits)
	{
		seed = (seed * MULTIPLIER + ADDEND) & MASK;
		return (int)(seed >> (48 - bits));
	}

	/// <summary>
	/// A whole number from 0 to limit - 1, each equally likely (java.util.Random.nextInt(limit)).
	/// </summary>
	public long getRandomLimit(int limit)
	{
		if (limit <= 0)
		{
			throw new System.ArgumentException("limit must be positive");
		}
		if ((limit & -limit) == limit)
		{
			return (int)((limit * (long)next(31)) >> 31);
		}
		int bits, val;
		do
		{
			bits = next(31);
			val = bits % limit;
		} while (bits - val + (limit - 1) < 0);
		return val;
	}
}
