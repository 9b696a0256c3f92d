using EpicToonFX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 19: screen fitting, the effect scripts and the Arabic input field.</summary>
public class EffectsTests : GameTest
{
    static ScreenResolutionHelper Fitting(int width, int height)
    {
        Host.SetScreen(width, height);
        ScreenResolutionHelper fit = Wire.Fill(new GameObject("Room").AddComponent<ScreenResolutionHelper>());
        Host.Frame();
        return fit;
    }

    [Fact]
    public void TheRoomIsScaledAndItsWallSetChosenByTheScreenRatio()
    {
        ScreenResolutionHelper tall = Fitting(2436, 1125);
        Assert.Equal(0.8f, tall.bg.transform.localScale.x, 3);
        Assert.True(tall.normalCrappyWallCeilingFloor.activeSelf);
        Assert.False(tall.ipadCrappyWallCeilingFloor.activeSelf);

        ScreenResolutionHelper wide = Fitting(1920, 1080);
        Assert.Equal(1f, wide.before.transform.localScale.x, 3);
        Assert.True(wide.ipadCrappyWallCeilingFloorGame.activeSelf);

        ScreenResolutionHelper ipad = Fitting(2048, 1536);
        Assert.Equal(0.95f, ipad.bg.transform.localScale.x, 3);
        Assert.True(ipad.ipadCrappyWallCeilingFloor.activeSelf);
    }

    [Fact]
    public void EffectsFadeTheirLightRotateAndVaryTheirPitch()
    {
        GameObject fx = new GameObject("fx");
        Light light = fx.AddComponent<Light>();
        light.intensity = 2;
        fx.AddComponent<ETFXLightFade>().life = 0.2f;
        ETFXRotation spin = fx.AddComponent<ETFXRotation>();
        spin.rotateVector = new Vector3(0, 0, 90);
        AudioSource sound = fx.AddComponent<AudioSource>();
        fx.AddComponent<ETFXPitchRandomizer>();

        Host.Frame();
        Assert.InRange(sound.pitch, 0.9f, 1.1f);
        Assert.InRange(light.intensity, 0.01f, 1.99f);
        Host.Wait(1);
        Assert.True(fx.GetComponent<Light>() == null);
        Assert.InRange(fx.transform.localEulerAngles.z, 80f, 100f);
    }

    [Fact]
    public void TheArabicInputFieldShowsTheTypedTextRightToLeft()
    {
        GameObject box = new GameObject("box");
        InputField field = box.AddComponent<InputField>();
        Arabic_UGUI_InputField arabic = box.AddComponent<Arabic_UGUI_InputField>();
        field.text = "abc";
        arabic.CopyText();
        arabic.CorrectText();
        Assert.Equal("cba", field.text);
    }
}
