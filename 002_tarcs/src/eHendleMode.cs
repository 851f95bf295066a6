/// <summary>
/// How long a packet handle lives. The names stand in pairs of meaning: counted handles
/// (Count, Temporary, Once) are dropped once their Remnant is used up; persistent handles
/// (Loop, Stationed, Keep, Multiple) are never dropped.
/// </summary>
public enum eHendleMode
{
	Count,
	Loop,
	Temporary = Count,
	Once = Count,
	Stationed = Loop,
	Keep = Loop,
	Multiple = Loop,
}
