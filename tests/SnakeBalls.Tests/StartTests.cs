/*
 * Checks the first launch of the start page, that saved progress survives a relaunch on the same
 * data folder, and how the localisation table is read.
 */
using GameFramework.SimpleGame;
using SnakeBalls.Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SnakeBalls.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootShowsTheStartPageWithItsTextsAndTheBallModeLocked()
        {
            Play.Boot();
            Assert.Equal(UISceneManager.SceneName.StartView, Play.Page);
            var page = UISceneManager.Instance.GetCurSceneObj();
            // Pages are mounted under Canvas/SceneParent.
            Assert.Equal(GameObject.Find("Canvas/SceneParent").transform, page.transform.parent);
            Assert.Equal("去除广告", page.GetComponent<StartView>().removeAdText.text);
            var ball = page.GetComponent<StartView>().ballStartBtn;
            // The ball mode is locked at first: the button component is disabled and the Lock
            // overlay shows.
            Assert.False(ball.GetComponent<Button>().enabled);
            Assert.True(ball.Find("Lock").gameObject.activeSelf);
            Play.NoErrors();
        }

        [Fact]
        public void ProgressSurvivesARestartOnTheSameDataFolder()
        {
            string data = Play.Boot();
            PrefData.AddCoins(120);
            PrefData.BoughtSkin(6);
            PrefData.UpdateCurrentSkin(6);
            PrefData.SetUseGameTheme(GameTheme.Orange);
            // The best score is checked after the relaunch, so it must be saved to the data folder
            // along with the PrefData values.
            ScoreManager.Instance.AddScoreT(42, null);

            Play.Boot(data);
            Assert.Equal(120, PrefData.GetCoins());
            Assert.False(PrefData.IsLockedSkin(6));
            Assert.Equal(6, PrefData.GetCurrentSkin());
            Assert.Equal(GameTheme.Orange, PrefData.GetUseGameTheme());
            Assert.Equal(42, ScoreManager.Instance.BestScore);
        }

        [Fact]
        public void LocalisationReadsTheChineseColumnAndMarksUnknownKeys()
        {
            Play.Boot();
            // Keys that are missing come back as the key itself behind a [NoDefine] marker, not as
            // an empty string.
            Assert.Equal("[NoDefine]no_such_key", ZHLocalization.GetString("no_such_key"));
            Assert.Equal("去除广告", ZHLocalization.GetString("key_001"));
            // Swedish has no column of its own and falls back to the EN code.
            Assert.Equal("EN", ZHLocalization.GetLanguageAB(SystemLanguage.Swedish));
        }
    }
}
