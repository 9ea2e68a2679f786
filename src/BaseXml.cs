/// <summary>
/// Hands out one lazily created T through mInstance; subclasses override the empty LoadData hook.
/// </summary>
public class BaseXml<T> : IReloadable where T : new()
{
    protected string path;
    
	private static T instance;
	public static T mInstance
	{
		get{ 

			if(null == instance)
			{
				instance = new T();
			}
			return instance;

		}
	}

	public virtual void LoadData () {}
}
