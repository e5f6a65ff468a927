/*
 * Runs the home and start scenes through the command runner and checks badges, the week-end
 * signals, objects kept across loads, music parameters, the fade and the version text. Keys are
 * set with call commands after the scene has loaded, so tests that need them read on enable toggle
 * the panel. Later scene loads are run in the same session to check which kept objects survive.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class HomeTests
    {
        [Fact]
        public void BadgesShowTheFinishedChaptersEachTimeThePanelIsEnabled()
        {
            // The keys are set after the panel has already been enabled, so badge2 stays off until
            // the panel is disabled and enabled again.
            Run("home", "call PlayerPrefs.SetInt DXC_hasFinished 1\ncall PlayerPrefs.SetInt hasFinishStudy 1");
            Assert.False(Find("badge2").GetComponent<Image>().enabled);
            Find("LevelPanel").SetActive(false);
            Find("LevelPanel").SetActive(true);
            Assert.True(Find("badge2").GetComponent<Image>().enabled);
            Assert.False(Find("badge1").GetComponent<Image>().enabled);
            Assert.True(Find("badge6").activeSelf);
        }

        [Fact]
        public void SeeYouNextWeekSetsTheKeyBroadcastsAndGoesHome()
        {
            // The signal sets hasFinishDigFloor to 1 and broadcasts the fade. Badge5 is still
            // hidden at 0.4 seconds and shown by 0.6.
            var output = Run("home", "call SendSignal SendSignal.SeeYouNextWeek hasFinishDigFloor global/fadeWhite\nwait 0.4\nshow\nwait 0.2\nshow");
            Assert.Contains("[playmaker] broadcast global/fadeWhite", output);
            Assert.Contains("    badge5 (0, 0) image=badge5 (hidden)\n", output);
            Assert.Contains("    badge5 (0, 0) image=badge5\n", output);
            Assert.Equal(1, PlayerPrefs.GetInt("hasFinishDigFloor"));

            // In DigFloorEnd, the dig signal resets the key to 0 and goes home within 0.6 seconds.
            output = Run("DigFloorEnd", "call SendSignal SendSignal.DigSeeYouNextWeek\nwait 0.6");
            Assert.Contains("[playmaker] broadcast global/fadeWhite", output);
            Assert.Equal(0, PlayerPrefs.GetInt("hasFinishDigFloor"));
            Assert.Equal("home", Host.ActiveSceneName);
        }

        [Fact]
        public void StartSceneDestroysKeptObjectsAndReloadsHome()
        {
            // Loading scene 0 clears reload_scene and leads back to home with its sound button
            // showing.
            var output = Run("home", "call PlayerPrefs.SetInt reload_scene 13\ncall SceneManager.LoadScene 0\nwait 0.1\nshow");
            Assert.Equal(0, PlayerPrefs.GetInt("reload_scene"));
            Assert.True(Find("soundBtn").activeSelf);
            Assert.Contains("[scene home]", output);

            // An upgrade click in shoot creates the kept player and upgrade canvas. Loading scene
            // 0 then removes every object with those tags.
            Run("shoot", "call WinPanelController WinPanelController.ClickUpgradeBtn\ncall SceneManager.LoadScene 0\nwait 0.1");
            Assert.DoesNotContain(Host.SceneObjects(), o => o.tag == "player_instance" || o.tag == "Canvas_Update");
        }

        [Fact]
        public void StageResetDeletesTheStageKeys()
        {
            // The stage key is deleted while the chapter finish key stays at 1.
            Run("start", "call PlayerPrefs.SetInt _Stage2Q4 3\ncall PlayerPrefs.SetInt hasFinishStudy 1\ncall SceneManager.LoadScene home\nwait 0.1");
            Assert.Equal(0, PlayerPrefs.GetInt("_Stage2Q4"));
            Assert.Equal(1, PlayerPrefs.GetInt("hasFinishStudy"));
        }

        [Fact]
        public void MusicFollowsTheSavedKeys()
        {
            // The Bicycle call sets shootEmo to 2 and then back to 0. The saved dxcEmo reaches the
            // music as 3.
            var output = Run("home", "call PlayerPrefs.SetFloat dxcEmo 3\ncall Music FmodCtrl.Bicycle_ShutdownPara shootEmo 2");
            Assert.Contains("[fmod] Music dxcEmo = 3", output);
            Assert.Contains("[fmod] Music shootEmo = 2\n[fmod] Music shootEmo = 0", output);
        }

        [Fact]
        public void FadingBlackSendsEnterSceneOnceAndFadeSpritesArePicked()
        {
            // Over the wait, enterScene is sent exactly once and the flag is cleared. The sprite
            // call with false picks fade1.
            var output = Run("home", "call PlayerPrefs.SetInt _Globe_FadingBlack 1\nwait 0.1\ncall fade GlobalFadeUI.SetFadeSprite false");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "FadeFSM: global/enterScene"));
            Assert.Equal(0, PlayerPrefs.GetInt("_Globe_FadingBlack"));
            Assert.Equal("fade1", Find("fade").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void VersionShowsTheApplicationVersion()
        {
            Run("home");
            Assert.Equal("当前版本：" + Application.version, Text("version"));
        }

        [Fact]
        public void KeptObjectsSurviveAndLaterCopiesAreDestroyed()
        {
            // Holds the first Config, DontDestroy and Dig.EventManager. After each later load,
            // Assert.Single returns the only instance left, and Assert.Same shows it is the
            // original one.
            Run("dig_floor", "call SceneManager.LoadScene home\nwait 0.1");
            var config = Find("Config").GetComponent<Config>();
            var setting = Find("homeSetting").GetComponent<DontDestroy>();
            var hub = Find("EventManager").GetComponent<Dig.EventManager>();
            Example.Commands.Execute("call SceneManager.LoadScene dig_map");
            Example.Commands.Execute("wait 0.1");
            Assert.Same(hub, Assert.Single(Host.FindAll<Dig.EventManager>()));
            Example.Commands.Execute("call SceneManager.LoadScene home");
            Example.Commands.Execute("wait 0.1");
            Assert.Same(config, Assert.Single(Host.FindAll<Config>()));
            Assert.Same(setting, Assert.Single(Host.FindAll<DontDestroy>()));
        }
    }
}
