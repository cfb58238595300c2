/// <summary>
/// A monster that ends a dungeon stage; its hit points per endurance point start at HPFACTOR.
/// </summary>
public class Boss : Monster
{
	public static int HPFACTOR = 3;
}
