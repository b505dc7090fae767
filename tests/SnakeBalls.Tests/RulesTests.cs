/*
 * Checks the stored data and helpers much of the game rests on: coins and their change event, skin
 * and theme unlocks, the best score, pool reuse, CSV parsing, and the folder, time and vector
 * helpers. The data tests boot the game on a new folder first; the CSV and helper tests use their
 * classes without a boot.
 */
using System;
using System.IO;
using GameFramework.SimpleGame;
using UniUtilities;
using UnityEngine;
using Xunit;

namespace SnakeBalls.Tests
{
    /// The rules that many jobs rest on, through the real classes of the booted game.
    public class RulesTests
    {
        /// <summary>
        /// Two changes must call the listener twice and leave 300 - 120 = 180 coins; the listener
        /// is removed after the two changes.
        /// </summary>
        [Fact]
        public void CoinsChangeAndTellTheirListeners()
        {
            Play.Boot();
            int told = 0;
            System.Action listener = () => told++;
            PrefData.CoinChange += listener;
            PrefData.AddCoins(300);
            PrefData.ReduceCoins(120);
            PrefData.CoinChange -= listener;
            Assert.Equal(180, PrefData.GetCoins());
            Assert.Equal(2, told);
        }

        /// <summary>
        /// At first launch the current skin is owned, skins 6 and 10 are locked, and buying 6
        /// unlocks only it until all are unlocked; the base theme is owned and free, DarkBlue
        /// locked with a price.
        /// </summary>
        [Fact]
        public void OnlyTheDefaultSkinAndBaseThemeAreOwnedAtFirstStart()
        {
            Play.Boot();
            Assert.False(PrefData.IsLockedSkin(PrefData.GetCurrentSkin()));
            Assert.True(PrefData.IsLockedSkin(6));
            PrefData.BoughtSkin(6);
            Assert.False(PrefData.IsLockedSkin(6));
            Assert.True(PrefData.IsLockedSkin(10));
            Assert.False(PrefData.IsUnlockAllSkin());
            PrefData.UnlockAllSkin();
            Assert.True(PrefData.IsUnlockAllSkin());
            Assert.All(SkinConfig.Instance.Infos, info => Assert.False(PrefData.IsLockedSkin(info.skinIndex)));

            Assert.True(PrefData.IsUnLockedGameTheme(GameTheme.Base));
            Assert.Equal(0, PrefData.GetGameThemePrice(GameTheme.Base));
            Assert.False(PrefData.IsUnLockedGameTheme(GameTheme.DarkBlue));
            Assert.True(PrefData.GetGameThemePrice(GameTheme.DarkBlue) > 0);
            PrefData.SetUnLockGameTheme(GameTheme.DarkBlue);
            Assert.True(PrefData.IsUnLockedGameTheme(GameTheme.DarkBlue));
        }

        /// <summary>
        /// A new launch on the same folder starts the score at 0, and a lower score leaves the best
        /// at 30.
        /// </summary>
        [Fact]
        public void TheBestScoreOnlyRisesAndEachGameStartsFromZero()
        {
            string data = Play.Boot();
            ScoreManager.Instance.AddScoreT(30, null);
            Assert.Equal(30, ScoreManager.Instance.BestScore);

            Play.Boot(data);
            Assert.Equal(0, ScoreManager.Instance.Score);
            ScoreManager.Instance.AddScoreT(12, null);
            Assert.Equal(12, ScoreManager.Instance.Score);
            Assert.Equal(30, ScoreManager.Instance.BestScore);
        }

        /// <summary>
        /// A returned instance is made inactive and is handed out first, active again; with the
        /// pool empty, the next call gives a different object.
        /// </summary>
        [Fact]
        public void APoolHandsOutAReturnedInstanceBeforeMakingANewOne()
        {
            Play.Boot();
            var first = BallItemFactory.Instance.CreateBallItem();
            first.DestroyPoolInstance();
            Assert.False(first.gameObject.activeSelf);
            var second = BallItemFactory.Instance.CreateBallItem();
            Assert.Same(first, second);
            Assert.True(second.gameObject.activeSelf);
            Assert.NotSame(second, BallItemFactory.Instance.CreateBallItem());
        }

        [Fact]
        public void TheCsvLoaderKeepsQuotedCommasAndLineBreaksInOneCell()
        {
            // A header row and two data rows: the first quoted cell holds a comma, the second a
            // line break and doubled quotes that read as one quote each.
            var csv = new ZHCSVLoader();
            csv.ReadMultiLine("KEY,CN,EN\nkey_a,\"一,二\",\"one\nline \"\"two\"\"\"\nkey_b,三,three\n");
            // Three rows, counting the header.
            Assert.Equal(3, csv.GetRow());
            // The column of "EN" in row 0 is 2; a missing name gives -1.
            Assert.Equal(2, csv.GetFirstIndexAtRow("EN", 0));
            Assert.Equal(-1, csv.GetFirstIndexAtRow("FR", 0));
            // GetValueAt takes the column first, then the row.
            Assert.Equal("一,二", csv.GetValueAt(1, 1));
            Assert.Equal("one\nline \"two\"", csv.GetValueAt(2, 1));
            Assert.Equal("three", csv.GetValueAt(2, 2));
        }

        [Fact]
        public void TheFileTimeAndAxisHelpersDeleteNestedFoldersCountFromGmtAndSetTheCallersVector()
        {
            string root = Path.Combine(Path.GetTempPath(), "snakeballs-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "a", "b"));
            File.WriteAllText(Path.Combine(root, "a", "b", "f.txt"), "x");
            // The nested folders and file go, but the root itself stays, so the test deletes it.
            FunctionSn.DeleteFolder(root);
            Assert.Empty(Directory.GetFileSystemEntries(root));
            Directory.Delete(root);

            // A local clock east of GMT: 08:00 in Shanghai is 00:00 GMT.
            string tz = Environment.GetEnvironmentVariable("TZ");
            // The zone is set to UTC+8 and the cached zone data cleared so the new zone is used;
            // the finally block puts both back.
            Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
            TimeZoneInfo.ClearCachedData();
            try
            {
                // 08:00 local on 2 January 1970 in UTC+8 is midnight UTC, one day or 86400 s after
                // the epoch; converting 86400 to a time and back must give 86400 again.
                Assert.Equal(86400, Util.GetTimestamp(new DateTime(1970, 1, 2, 8, 0, 0, DateTimeKind.Local)));
                Assert.Equal(86400, Util.GetTimestamp(Util.GetTimer(86400)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }

            Vector3 v = Vector3.one;
            // Axis 1 is y, set through the ref: (1, 1, 1) becomes (1, 5, 1).
            _3DSpaceUtility.SetAxisValue(ref v, 1, 5);
            Assert.Equal(new Vector3(1, 5, 1), v);
        }
    }
}
