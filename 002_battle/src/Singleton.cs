/// <summary>
/// One instance per type, made on first use of Instance.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new T();
            }
            return mInstance;
        }
    }
}
