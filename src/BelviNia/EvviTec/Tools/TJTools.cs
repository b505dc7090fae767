using UnityEngine;

namespace BelviNia.EvviTec.Tools
{
    /// <summary>
    /// SDK helpers; the pay channels' default exit quits the application.
    /// </summary>
    public class TJTools
    {
        public static readonly TJTools Instance = new TJTools();

        public void QuitGame()
        {
            Application.Quit();
        }
    }
}
