// The console player: does the phone's part for the game. It starts the stand-in engine on the game's
// scene and reads commands, one a line, from standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GameFramework.SimpleGame;
using SnakeBalls;
using SnakeBalls.Scenes;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        int i = Array.IndexOf(args, "--data");
        StandIn.DataPath = i >= 0 && i + 1 < args.Length ? args[i + 1]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SnakeBalls");
        Directory.CreateDirectory(StandIn.DataPath);
        GameScene.Start();
        StandIn.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            string[] word = line.Split(' ', 2);
            string rest = word.Length > 1 ? word[1].Trim() : "";
            try
            {
                switch (word[0])
                {
                    case "tap":
                        var target = Kit.Find(rest);
                        if (target == null || !StandIn.Tap(target)) Console.WriteLine("nothing to tap: " + rest);
                        StandIn.Frame();
                        break;
                    case "type":
                        string[] pathText = rest.Split(' ', 2);
                        var field = Kit.Find(pathText[0])?.GetComponent<InputField>();
                        if (field == null) { Console.WriteLine("no input field: " + pathText[0]); break; }
                        field.text = pathText.Length > 1 ? pathText[1] : "";
                        StandIn.Frame();
                        break;
                    case "drag":
                        string[] xy = rest.Split(' ');
                        StandIn.Press(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                        StandIn.Frame();
                        break;
                    case "release":
                        StandIn.Release();
                        StandIn.Frame();
                        break;
                    case "wait":
                        StandIn.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                        break;
                    case "show":
                        Show();
                        break;
                    case "quit":
                        return 0;
                    default:
                        Console.WriteLine("commands: tap NAME|PATH, type PATH TEXT, drag X Y, release, wait SECONDS, show, quit");
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
        return 0;
    }

    static void Show()
    {
        var ui = UISceneManager.Instance;
        Console.WriteLine("page: " + (ui != null ? ui.GetCurSceneName().ToString() : "-"));
        var parent = GameObject.Find("Canvas/SceneParent");
        if (parent != null)
            Kit.Walk(parent.transform, t =>
            {
                var text = t.GetComponent<Text>();
                if (text != null && t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
                    Console.WriteLine("  " + Kit.PathOf(t).Replace("Canvas/SceneParent/", "") + ": " + text.text.Replace("\n", " "));
            });
        var snake = BallSnake.Instance;
        if (snake != null && snake.BallCount > 0)
            Console.WriteLine("snake: " + snake.BallCount + " balls, head at " + Fmt(snake.MainBall.transform.position));
        var items = new List<string>();
        foreach (var root in StandIn.Roots())
            Kit.Walk(root.transform, t =>
            {
                if (!t.gameObject.activeInHierarchy) return;
                var block = t.GetComponent<Block>();
                if (block != null) items.Add("block " + block.Value + (block.furyBlock ? " fury" : "") + " at " + Fmt(t.position));
                var item = t.GetComponent<BallItem>();
                if (item != null) items.Add("item +" + item.Value + " at " + Fmt(t.position));
                if (t.GetComponent<Bar>() != null) items.Add("bar at " + Fmt(t.position));
            });
        foreach (var s in items) Console.WriteLine("  " + s);
        if (ScoreManager.Instance != null)
            Console.WriteLine("score: " + ScoreManager.Instance.Score + "  best: " + ScoreManager.Instance.BestScore);
        Console.WriteLine("coins: " + PrefData.GetCoins());
    }

    static string Fmt(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", v.x, v.y);
}
