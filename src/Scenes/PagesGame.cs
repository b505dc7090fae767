// Editor stand-in (not game code): the GameView page prefab (round HUD) and its challenge checker prefab.
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls.Scenes
{
    public static partial class Pages
    {
        /// Round HUD, switched to without a fade; its CanvasGroup takes over the fade of a page it
        /// replaces at once (replay). Tappable: Pause, PauseMenu/{Resume, Home}, Sound,
        /// CloseBanner (shown when a banner is up; its click is added by GameView itself).
        static GameObject BuildGameView()
        {
            var page = Page("GameView");
            var view = page.AddComponent<GameView>();

            view.coinObj = Node("Coin", page);
            Kit.Ui<Image>("CoinImage", view.coinObj);
            view.coinText = Kit.Label("CoinText", view.coinObj);
            view.ScoreText = Kit.Label("Score", page, "0");
            view.chanllengeHintText = Kit.Label("ChallengeHint", page);
            view.checkerPre = ChallengeChecker;
            view.christmasSnow = Node("Snow", page, false);

            // Pause toggles the game's pause; the menu shows while paused.
            view.pauseBtn = Kit.Btn("Pause", page, view.ShowPause).gameObject;
            view.pauseGo = Node("PauseMenu", page, false);
            Kit.Btn("Resume", view.pauseGo, view.ShowPause);
            Kit.Btn("Home", view.pauseGo, view.Back);

            // The "On" icon shows while the music plays.
            var sound = Kit.Btn("Sound", page, view.SoundCon);
            view.soundGo = Kit.Ui<Image>("On", sound.gameObject).gameObject;

            view.closeBanBtn = Kit.Btn("CloseBanner", page).gameObject;
            return page;
        }

        /// Instantiated under GameView in a challenge: GameView adds the goal on TypeModel and hands
        /// it to the progress counter (a Text on the HUD) and the completion checker.
        static GameObject BuildChallengeChecker()
        {
            var checker = Kit.Go("ChallengeChecker", null, true);
            Kit.Go("TypeModel", checker.transform, true);
            var counter = Kit.Go("SkinItemApplicator_ChallengeProgressionCounter", checker.transform, true);
            counter.AddComponent<Text>();
            counter.AddComponent<SkinItemApplicator_ChallengeProgressionCounter>();
            Kit.Go("SkinItemApplicator_ChallengeCompletionChecker", checker.transform, true)
                .AddComponent<SkinItemApplicator_ChallengeCompletionChecker>();
            return checker;
        }
    }
}
