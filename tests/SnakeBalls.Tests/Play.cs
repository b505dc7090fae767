using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SnakeBalls;
using SnakeBalls.Scenes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SnakeBalls.Tests
{
    /// Starts the real scene in a fresh data folder and plays it the way the host does.
    static class Play
    {
        static List<(FieldInfo field, object value)> firstStatics;

        /// A new start of the game, as if the app were launched again: the game's statics are put back
        /// as they were at the first launch of this process, then the scene boots on the data folder.
        public static string Boot(string dataPath = null)
        {
            if (firstStatics == null)
                firstStatics = GameStatics().Select(f => (f, f.GetValue(null))).ToList();
            else
                foreach (var (field, value) in firstStatics) field.SetValue(null, value);
            dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "snakeballs-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            StandIn.DataPath = dataPath;
            // The same numbers at every run, so that a test's field is the same each time.
            UnityEngine.Random.InitState(1);
            GameScene.Start();
            StandIn.Frame();
            return dataPath;
        }

        static IEnumerable<FieldInfo> GameStatics()
        {
            return typeof(UISceneManager).Assembly.GetTypes()
                .Where(t => !t.ContainsGenericParameters && t.Namespace != "SnakeBalls.Scenes")
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
        }

        public static void Tap(string path)
        {
            var target = Kit.Find(path);
            Assert.True(target != null, "nothing named " + path);
            Assert.True(StandIn.Tap(target), "cannot tap " + path);
            StandIn.Frame();
        }

        public static UISceneManager.SceneName Page => UISceneManager.Instance.GetCurSceneName();

        /// Fails with the first exception that game code threw since the boot.
        public static void NoErrors()
        {
            Assert.True(StandIn.Exceptions.Count == 0, StandIn.Exceptions.Count == 0 ? "" : StandIn.Exceptions[0].ToString());
        }
    }
}
