/// <summary>
/// 普通类单例基类：第一次取 Instance 时创建
/// </summary>
public class DortanorInstanceEasy<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
