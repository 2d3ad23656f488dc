/*
 * Checks that the sound and lighting switches in the settings window act at once and survive a
 * restart that keeps the same data folder. It also checks that timed effect windows close, fade,
 * turn and animate on schedule as frames are stepped by hand.
 */
using UnityEngine;
using Xunit;
using static Game;

public class SettingsTests
{
    /// <summary>
    /// The camera is looked up on every read, so after a restart it comes from the new scene's
    /// GameSystemSettings.
    /// </summary>
    static Camera UICamera { get { return GameObject.FindWithTag("GameData").GetComponent<GameSystemSettings>().uiCamera; } }

    [Fact]
    public void SoundAndLightingSwitchedOffStayOffAfterARestart()
    {
        using (Game game = new Game().Start())
        {
            game.Until(() => Shown("Panel-StartWindow"), "the start window");
            game.Click("Panel-StartWindow/Btn_Config");
            game.Until(() => Shown("Panel-GameConfigWindow/m_Obj_Sound_On"), "the settings");
            Assert.Equal("声音", game.Text("Panel-GameConfigWindow/m_Label_Sound"));
            game.Click("Panel-GameConfigWindow/Btn_Sound");
            game.Click("Panel-GameConfigWindow/Btn_Light");
            Assert.True(Shown("Panel-GameConfigWindow/m_Obj_Sound_Off"));
            Assert.True(Shown("Panel-GameConfigWindow/m_Obj_Light_Off"));
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(256, UICamera.cullingMask);

            // Engine.Reset followed by a new Start acts as a restart. The Game keeps its DataPath,
            // so the saved switches are read back from the same folder.
            Engine.Reset();
            game.Start();
            game.Until(() => Shown("Panel-StartWindow"), "the start window");
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(256, UICamera.cullingMask);
            Assert.False(GameObject.FindWithTag("GameData").GetComponent<GameSystemSettings>().ProFlareSetupMain.activeSelf);

            // 再打开设置,两项都切回开
            game.Click("Panel-StartWindow/Btn_Config");
            // Waiting for the Off mark shows that the window opens in the saved state.
            game.Until(() => Shown("Panel-GameConfigWindow/m_Obj_Sound_Off"), "the settings again");
            game.Click("Panel-GameConfigWindow/Btn_Sound");
            game.Click("Panel-GameConfigWindow/Btn_Light");
            Assert.Equal(1f, AudioListener.volume);
            Assert.Equal(1280, UICamera.cullingMask);
            game.Click("Panel-GameConfigWindow/Btn_Close");
            Assert.False(Shown("Panel-GameConfigWindow"));
        }
    }

    [Fact]
    public void EffectsCloseFadeTurnAndAnimate()
    {
        using (Game game = new Game().Start())
        {
            GameObject tip = Base.GetInit().GetWindow("Panel-PrizeTip-1v1");
            tip.SetActive(true);
            tip.SendMessage("Reset");
            // Thirty-nine steps of 0.1 s leave the tip up at 3.9 s, and 0.2 s more (4.1 s in all)
            // closes it.
            for (int i = 0; i < 39; i++) Engine.Step(0.1f);
            Assert.True(tip.activeSelf);
            Engine.Step(0.2f);
            Assert.False(tip.activeSelf);

            GameObject cover = Base.GetInit().GetWindow("Panel-WhiteCover");
            // Three Resets are sent in a row before any frame runs; the checks below follow the
            // cover from the 0.05 s step onward.
            cover.SendMessage("Reset", 3);
            cover.SendMessage("Reset", 1);
            cover.SendMessage("Reset", 0);
            Engine.Step(0.05f);
            UITexture fade = cover.GetComponentInChildren<Cover_Fade>().GetComponent<UITexture>();
            Transform turn = cover.GetComponentInChildren<selfRotate>().transform;
            Renderer flash = cover.GetComponentInChildren<uv_animation>().renderer;
            Assert.Equal(new Vector2(0.25f, 0.5f), flash.material.mainTextureScale);
            // At 1.05 s the fade is near half and the turn near 90 degrees, with the flash on. At
            // 2.25 s the fade is gone and the flash is off.
            for (int i = 0; i < 10; i++) Engine.Step(0.1f);
            Assert.InRange(fade.alpha, 0.45f, 0.55f);
            Assert.InRange(turn.localEulerAngles.z, 85f, 100f);
            Assert.True(flash.enabled);
            for (int i = 0; i < 12; i++) Engine.Step(0.1f);
            Assert.Equal(0f, fade.alpha);
            Assert.False(flash.enabled);
        }
    }
}
