/// <summary>
/// Exposes a static showalert method whose body is empty, so calling it has no effect.
/// </summary>
public class Bonjour
{
	public static void showalert()
	{
	}
}
