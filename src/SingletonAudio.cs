using UnityEngine;

/// <summary>
/// Keeps one audio object across scene loads and removes any later copy.
/// </summary>
public class SingletonAudio : MonoBehaviour
{
    public static SingletonAudio __self;

    // Start is called before the first frame update
    void Start()
    {
        if (__self == null)
        {
            __self = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (__self != this)
        {
            // A copy loaded with a new scene destroys itself, so the music already playing goes
            // on.
            DestroyImmediate(gameObject);
        }
    }
}
