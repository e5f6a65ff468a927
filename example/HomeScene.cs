using FMODUnity;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>Scene 0: only the clean-up that runs when the game starts over.</summary>
        static void Start()
        {
            var setting = Button("settingBtn", Go("Canvas"));
            Go("DeleteDialogueSystem").Add<DeleteDialogueSystem>(d => d.settingBtn = setting.gameObject);
        }

        /// <summary>Scene 13: the camera, the badges of the finished chapters, the version, the fades,
        /// the music and the objects kept across scenes.</summary>
        static void Home()
        {
            Camera();
            var canvas = Go("Canvas");
            var panel = Go("LevelPanel", canvas);
            var badges = new GameObject[6];
            // Badge i+1 uses sprite badge(i+1), and array index 0..5 maps to
            // level1ImgGo..level6ImgGo.
            for (int i = 0; i < 6; i++) badges[i] = Image("badge" + (i + 1), panel, "badge" + (i + 1)).gameObject;
            panel.Add<LevelImageController>(l =>
            {
                l.level1ImgGo = badges[0];
                l.level2ImgGo = badges[1];
                l.level3ImgGo = badges[2];
                l.level4ImgGo = badges[3];
                l.level5ImgGo = badges[4];
                l.level6ImgGo = badges[5];
            });
            Text("version", canvas).gameObject.Add<Globe_GetVersion>();
            var fade = Image("fade", canvas);
            fade.gameObject.Add<GlobalFadeUI>(g =>
            {
                g.sprites = Sprites("fade1", "fade2", "fade3");
                g.targetSprite = fade;
            });

            var fading = Go("Globe_Fading");
            // Globe_Fading is handed the FSM named FadeFSM, added just above on the same object.
            var fsm = fading.Add<PlayMakerFSM>(f => f.FsmName = "FadeFSM");
            fading.Add<Globe_Fading>(g => g.fsm = fsm);
            var music = Go("Music");
            music.Add<StudioEventEmitter>();
            music.Add<FmodCtrl>();
            Go("ResetController").Add<ResetController>();
            Go("Config").Add<Config>();
            Go("SendSignal").Add<SendSignal>();

            // homeSetting carries the homeSetting tag and is kept across scene loads. Its sound
            // and exit buttons start hidden.
            var homeSetting = Go("homeSetting", tag: "homeSetting");
            homeSetting.Add<DontDestroy>();
            Button("soundBtn", homeSetting, label: "音量").gameObject.SetActive(false);
            Button("exitBtn", homeSetting, label: "退出").gameObject.SetActive(false);
        }
    }
}
