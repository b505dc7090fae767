/*
 * Keeps a single GameTool alive across scene loads and destroys any later copy; IsReplay is a
 * shared static flag.
 */
using UnityEngine;

public class GameTool : MonoBehaviour
{
    public static GameTool Instance;
    public static bool IsReplay = false;
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
    }
}
