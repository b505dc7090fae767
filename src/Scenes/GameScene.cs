// Editor stand-in (not game code): the start that loads the scene and registers the prefabs, as the player would.
using UnityEngine;

namespace SnakeBalls.Scenes
{
    /// <summary>
    /// The start: registers the game's one scene and every prefab with the stand-in engine (once
    /// per process), then boots the scene. The host and the tests call Start after setting
    /// StandIn.DataPath.
    /// </summary>
    public static class GameScene
    {
        public const string Name = "Main";

        static bool registered;

        public static void Start()
        {
            if (!registered)
            {
                registered = true;
                WorldPrefabs.Register();
                Pages.Register();
                StandIn.RegisterScene(Name, World.Build);
            }
            StandIn.Boot(Name);
        }
    }
}
