/// <summary>
/// One shared instance of a plain class.
/// </summary>
public class SingletonForScripts<T> where T : new()
{
	static readonly T instance = new T();

	public static T Instance
	{
		get { return instance; }
	}
}
