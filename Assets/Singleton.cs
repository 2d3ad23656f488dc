/// <summary>
/// One shared instance of a helper, made on first use.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T pInstance;

    public static T InStance()
    {
        if (pInstance == null)
            pInstance = new T();
        return pInstance;
    }
}
