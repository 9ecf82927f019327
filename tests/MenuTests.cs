/*
 * Plays the main menu (scene 0) and the first level through the Play and More helpers imported
 * from PuzzleTests, then checks the text they return and the state left on the stub engine's
 * objects and static fields. Find looks up objects by name in Engine.objects, the list every
 * GameObject joins when built. Some tests skip the helpers and set Engine fields,
 * Application.platform, SteamManager.Initialized or SteamUserStats.storeResult directly, and put
 * back the static flags they switch so later tests see the defaults.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity.Example;
using SolriVia;
using Steamworks;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static PuzzleTests;

// Level labels, decorations, menus, purchases and services.
public class MenuTests
{
    /// <summary>
    /// Throws when no object has the name, since First finds none; gives null when the first object
    /// with that name has no T component.
    /// </summary>
    static T Find<T>(string name) { return Engine.objects.First(o => o.name == name).GetComponent<T>(); }

    [Fact]
    public void LevelShowsItsNumberFramesPerSecondAndTutorial()
    {
        string look = Play(1, "wait 1", "look");
        Assert.Contains("Level: Level 1\n", look);
        // The expected 64 is one second divided by Engine.frameTime of 1/64 second.
        Assert.Contains("FPS: 64\n", look);
        Assert.Equal(Color.green, Find<Text>("FPS").color);
        Assert.Contains("Tutorial(Clone): Drag the dog to its bowl", look);
        // The tutorial clone is expected under the Canvas, not at the scene root.
        Assert.Equal("Canvas", Find<Text>("Tutorial(Clone)").transform.parent.name);
    }

    [Fact]
    public void DecorationsMoveAndTheDogBarks()
    {
        Play(1, "wait 0.5");
        Transform treat = Find<Transform>("Treat");
        // Half a second in, the decorations are expected to have lifted the treat, grown it and
        // turned it away from identity, whose w is 1.
        Assert.True(treat.localPosition.y > 0 && treat.localScale.x > 1 && treat.rotation.w < 1);
        AnimateObject shaker = treat.GetComponent<AnimateObject>();
        // Bobbing is switched off so that only the shake moves localPosition.
        shaker.bob = false;
        shaker.Shake(0.1f, 5);
        // The one-second Shake starts while the first still runs; the later check expects the
        // treat back at zero 0.25 seconds in, so the longer call must not keep shaking it that
        // long.
        shaker.Shake(1f, 5);
        More("wait 0.05");
        Assert.NotEqual(0, treat.localPosition.x);
        More("wait 0.2");
        Assert.Equal(Vector3.zero, treat.localPosition);

        var output = new StringWriter();
        // Output is captured because the stub AudioSource reports PlayOneShot by logging "sound: "
        // and the clip name through Debug.Log to the console.
        Console.SetOut(output);
        Find<PupAnimEventHandler>("Front").gameObject.SendMessage("Bark");
        Assert.Equal("sound: Bark\n", output.ToString());

        var dog = new GameObject("Dog");
        // The dog starts inactive so AddComponent does not wake the Animator; SetActive(true) then
        // wakes it, and its OnEnable calls OnStateEnter on each default state behaviour.
        dog.SetActive(false);
        Animator animator = dog.AddComponent<Animator>();
        animator.SetInteger("Idle", -1);
        animator.defaultStateBehaviours.Add(new SMB_RandomizeInt { intParameter = "Idle", maxValue = 2 });
        dog.SetActive(true);
        // The -1 set before is expected to be replaced by 0 or 1, below maxValue 2.
        Assert.InRange(animator.GetInteger("Idle"), 0, 1);
    }

    [Fact]
    public void LevelSelectPagesAndLoads()
    {
        string look = Play(0, "click PageUp", "look");
        // After one PageUp the buttons are expected to read 21 to 40, twenty levels past the first
        // page.
        Assert.Contains("LevelButton1: 21\n", look);
        Assert.Contains("LevelButton20: 40\n", look);
        Assert.Contains("PageDown", look);
        Assert.DoesNotContain("PageUp", look);
        look = More("click PageDown", "look");
        Assert.Contains("LevelButton1: 1\n", look);
        Assert.DoesNotContain("PageDown", look);
        // Two more pages up are expected to leave no level buttons to show.
        Find<GUILevelSwapper>("LevelSelect").IncrementUpLevels();
        Find<GUILevelSwapper>("LevelSelect").IncrementUpLevels();
        Assert.DoesNotContain("LevelButton", More("look"));
        // The first argument to Play is the build index; LevelButton3 on the first page is
        // expected to load scene 3.
        Play(0, "click LevelButton3");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EscapeTogglesTheOptionsWhichCloseThemselves()
    {
        // Options that are opened are expected to close on their own: a 3-second wait finds them
        // closed, while touching Music 2 seconds after opening keeps them open 2 seconds longer
        // and they are closed 1.1 seconds after that.
        Assert.Contains("options open", Play(0, "key Escape", "look"));
        Assert.Contains("options closed", More("key Escape", "look"));
        Assert.Contains("options closed", More("key Escape", "wait 3", "look"));
        Assert.Contains("options open", More("key Escape", "wait 2", "toggle Music", "wait 2", "look"));
        Assert.Contains("options closed", More("wait 1.1", "look"));
    }

    [Fact]
    public void AudioTogglesMuteTheirChannelWithSounds()
    {
        // Each toggle plays a feedback sound, and the mixer line gives -80 for a muted channel and
        // 0 for an audible one.
        string look = Play(0, "toggle Music", "look");
        Assert.Contains("sound: Accept", look);
        Assert.Contains("mixer: MusicVol -80 SoundVol 0", look);
        look = More("toggle Music", "toggle Sound", "look");
        Assert.Contains("mixer: MusicVol 0 SoundVol -80", look);
        Assert.Contains("sound: Reject", More("toggle Sound"));
        Assert.Contains("sound: Accept", More("click Restore"));

        var mixer = new AudioMixer();
        // MusicVol starts muted; with invert set, turning the toggle on is expected to unmute it
        // to 0.
        mixer.exposed["MusicVol"] = -80;
        var go = new GameObject("Inverted");
        Toggle toggle = go.AddComponent<Toggle>();
        UIAudioMuter muter = go.AddComponent<UIAudioMuter>();
        muter.mixer = mixer;
        muter.isMusic = muter.invert = true;
        toggle.onValueChanged.AddListener(muter.ToggleMusicChannel);
        More("wait 0");
        Assert.False(toggle.isOn);
        toggle.isOn = true;
        Assert.Equal(0, mixer.exposed["MusicVol"]);
    }

    [Fact]
    public void QuitWindowOpensClosesAndQuits()
    {
        // Exit is expected to show Quit and Back side by side; Back hides them again, and Quit
        // ends in the flag that the stub's Application.Quit sets.
        Assert.Contains(" Quit Back ", Play(0, "click Exit", "look"));
        Assert.DoesNotContain("Quit", More("click Back", "look"));
        More("click Exit", "click Quit");
        Assert.True(Engine.quit);
        // Engine.quit is static, so it is cleared for the tests that follow.
        Engine.quit = false;
    }

    [Fact]
    public void MenuShowsVersionAndScalesItsCanvas()
    {
        string look = Play(0, "look");
        // The stub's Application.version reads the Assembly-CSharp assembly version, cut to three
        // parts.
        Assert.Contains("Version: Version 1.0.0\n", look);
        Assert.DoesNotContain("WebGLOnly", look);
        // The platform is static, so it is set back to LinuxPlayer right after the WebGL menu is
        // played.
        Application.platform = RuntimePlatform.WebGLPlayer;
        look = Play(0, "look");
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.Contains("WebGLOnly: Play in the browser", look);
        // 2880 is the reference width the menu is expected to set, where the stub CanvasScaler
        // starts at 800.
        Assert.Equal(2880, Find<CanvasScaler>("Canvas").referenceResolution.x);
    }

    [Fact]
    public void RemovingAdsIsDeclinedUntilAPurchaseIsDelivered()
    {
        Play(0);
        Assert.Equal(0, PlayerPrefs.GetInt("remove_ads"));
        // Until a purchase is delivered, RemoveAds is expected to report PaymentDeclined; only a
        // product with the id remove_ads then stores 1 under that key, after which level 1 shows
        // no AdBanner.
        Assert.Contains("PaymentDeclined", More("click RemoveAds"));
        Assert.Contains("Not supported on this platform", More("click Restore"));
        Purchaser purchaser = Find<Purchaser>("Store");
        purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("gems"))));
        Assert.Equal(0, PlayerPrefs.GetInt("remove_ads"));
        purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("remove_ads"))));
        Assert.Equal(1, PlayerPrefs.GetInt("remove_ads"));
        Assert.DoesNotContain("AdBanner", More("click LevelButton1", "look"));
        Assert.False(GameManager.instance.showAd);
    }

    [Fact]
    public void PayIsAnsweredCancelled()
    {
        // No scene is played: the next Engine.Frame runs OnGUI, where the stub GUILayout hands
        // "coins" to the first TextField and reports the "Call Pay" button as pressed once.
        Pay pay = new GameObject("Pay").AddComponent<Pay>();
        Engine.typedText = "coins";
        Engine.pressedButton = "Call Pay";
        Engine.Frame();
        Assert.Contains("Cancelled", pay.LastResponse);
        Assert.Contains("coins", pay.LastResponse);
    }

    [Fact]
    public void StatsAndAchievementsReachSteam()
    {
        Play(0);
        Assert.True(CheevoManager.stats.ContainsKey(eStats.Test));
        // 4 plus one increment gives the stored 5, and the unknown stat 99 is expected not to be
        // added.
        CheevoManager.SetStat(eStats.Test, 4);
        CheevoManager.IncrementStat(eStats.Test);
        CheevoManager.IncrementStat((eStats)99);
        Assert.Contains("Steam stored stat Test = 5", More("wait 1.1"));
        Assert.False(CheevoManager.stats.ContainsKey((eStats)99));

        // With a failed store result the value is expected to stay at the last stored 5 rather
        // than the unsent 9.
        SteamUserStats.storeResult = EResult.k_EResultInvalidParam;
        CheevoManager.SetStat(eStats.Test, 9);
        More("wait 1.1");
        SteamUserStats.storeResult = EResult.k_EResultOK;
        Assert.Equal(5, CheevoManager.stats[eStats.Test].value);

        // An achievement unlocked while Steam is not initialized is expected to be dropped, and
        // one unlocked afterwards to be stored.
        SteamManager.Initialized = false;
        CheevoManager.UnlockAchievement(eAchievements.COMPLETE_SPECIAL_LEVEL_80);
        SteamManager.Initialized = true;
        CheevoManager.UnlockAchievement(eAchievements.COMPLETE_SPECIAL_LEVEL_75);
        More("wait 1.1");
        SteamUserStats.GetAchievement("COMPLETE_SPECIAL_LEVEL_80", out bool dropped);
        SteamUserStats.GetAchievement("COMPLETE_SPECIAL_LEVEL_75", out bool stored);
        Assert.False(dropped);
        Assert.True(stored);

        // Wiping is expected to reset each stat's value, Test included, to 0.
        CheevoManager.WipeUserStats();
        Assert.Equal(0, CheevoManager.stats[eStats.Test].value);
    }
}
