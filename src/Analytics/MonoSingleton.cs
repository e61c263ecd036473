/*
 * Lazy singleton for components. Instance returns an object of type T from the scene or creates
 * one that persists across scene loads. Once an instance is destroyed, Instance returns null for
 * the rest of the run, because the static s_IsDestroyed flag is never set back.
 */
using UnityEngine;

namespace Analytics
{
  public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
  {
    private static T s_Instance;
    private static bool s_IsDestroyed;

    public static T Instance
    {
      get
      {
        if (s_IsDestroyed)
        {
          return null;
        }
        if (s_Instance == null)
        {
          s_Instance = FindObjectOfType(typeof(T)) as T;
          if (s_Instance == null)
          {
            var go = new GameObject(typeof(T).Name);
            DontDestroyOnLoad(go);
            s_Instance = go.AddComponent(typeof(T)) as T;
          }
        }
        return s_Instance;
      }
    }

    protected virtual void OnDestroy ()
    {
      if (s_Instance)
      {
        Destroy (s_Instance);
      }
      s_Instance = null;
      s_IsDestroyed = true;
	  }
  }
}
