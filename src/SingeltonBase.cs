using UnityEngine;
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    // The scene's T, looked up again once the one held is destroyed.
    public static T Instance
    {
        get
        {
            if (!instance)
            {
                instance = (T)UnityEngine.Object.FindObjectOfType(typeof(T));
            }
            return instance;
        }
    }
}
