/*
 * Gives a component type one shared instance that survives scene loads. The first instance to
 * Awake claims the static slot and is kept across scenes, and any later one destroys its own
 * GameObject. GetInstance builds a new GameObject with the component when none exists, because
 * AddComponent runs Awake at once and fills the slot, but returns null once the application is
 * quitting.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    /// <summary>
    /// Each closed type, such as MonoSingleton&lt;AudioManager_AudioController&gt;, has its own
    /// static slot.
    /// </summary>
    private static T s_instance = null;
    private static bool s_quitting = false;

    protected MonoSingleton()
    {
    }

    protected virtual void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this as T;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    protected bool IsInstance()
    {
        return this == s_instance;
    }

    public static T GetInstance()
    {
        if (s_instance == null)
        {
            if (s_quitting == true)
            {
                // trying to re-spawn the instance when we're shutting down (e.g., OnApplicationQuit calling some method that
                // would call this, and this is a nontrivial object).  returning null because we don't know if our gameobject
                // has been unspawned yet.
                return null;
            }

            GameObject go = new GameObject();
            go.name = string.Concat("_", typeof(T).Name);
            go.AddComponent<T>();
        }
        return s_instance;
    }

    /// <summary>
    /// set a flag that says we're quitting the game, so you don't end up recreating your singleton instances even after
    /// Unity uninitializes things.
    /// </summary>
    void OnApplicationQuit()
    {
        s_quitting = true;
    }
}
