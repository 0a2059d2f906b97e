/// <summary>
/// Lazily creates one shared T on first Instance read; the setter replaces it.
/// </summary>
public class SingletonBase<T> where T : new() {
	private static T instance;

	public static T Instance {
		get{
			if( instance == null ) {
				instance = new T();
			}
			return instance;
		}
		set{ instance = value; }
	}
}
