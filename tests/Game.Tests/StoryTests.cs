/*
 * Runs the story teller on a scene built by Scene, which names the script to load. The lines
 * checked here come from the Intro script, and the voice clips from the streaming assets folder.
 * Next presses Return for three frames and releases it for a fourth, which is how the dialogue is
 * stepped forward. The tests read back which clips the audio sources hold or play as one-shots,
 * the subtitle texts and panels, and the fade image's alpha.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests : Host
{
    readonly AudioClip birds = new AudioClip { name = "birds" }, ringtone = new AudioClip { name = "ring" }, boom = new AudioClip { name = "boom" };
    AudioSource ambiance, sfx, tails, amy;
    TMP_Text tailsText, amyText;
    GameObject tailsPanel, amyPanel;
    RawImage fade;

    void Scene(string script)
    {
        ambiance = Add<AudioSource>(Go("Ambiance"));
        sfx = Add<AudioSource>(Go("Sfx"));
        tails = Add<AudioSource>(Go("TailsVoice"));
        amy = Add<AudioSource>(Go("AmyVoice"));
        tailsText = Add<TMP_Text>(Go("TailsText"));
        amyText = Add<TMP_Text>(Go("AmyText"));
        tailsPanel = Go("TailsPanel");
        amyPanel = Go("AmyPanel");
        fade = Add<RawImage>(Go("Fade"));
        GameObject tailsBody = Go("Tails");
        // Tails's body is kinematic, so physics leaves it in place during the scene.
        Add<StoryTeller>(Go("Story"), "characterAnimator", Add<Animator>(tailsBody), "cam", Add<Camera>(Go("Camera")),
            "tailsRigidbody", Add<Rigidbody>(tailsBody, "isKinematic", true), "sfxAudioSource", sfx, "ambianceSource", ambiance,
            "birdsAudioClip", birds, "ringtone", ringtone, "explosion", boom, "sceneScriptName", script, "fadeImage", fade,
            "fadOutDuration", 1f, "tailsAudioSource", tails, "tailsSubtitles", tailsText, "tailsSubtitlePanel", tailsPanel,
            "amyAudioSource", amy, "amySubtitles", amyText, "amySubtitlePanel", amyPanel);
    }

    void Next()
    {
        Input.Press(KeyCode.Return);
        Engine.Run(0.06f);
        Input.Release(KeyCode.Return);
        Engine.Step();
    }

    [Fact]
    public void TheIntroPlaysItsSoundsFadesInAndReturnWalksTheDialogue()
    {
        Scene("Intro");
        // Two clips serve Amy's two lines.
        string third = Application.streamingAssetsPath + "/Audio/VoiceLines/Amy_VO/Amy_03.ogg";
        // The clip is moved aside only for the first second, and finally moves it back even if the
        // run throws.
        File.Move(third, third + ".off");
        try
        {
            Engine.Run(1);
        }
        finally
        {
            File.Move(third + ".off", third);
        }
        Assert.Equal(birds, ambiance.clip);
        Assert.True(ambiance.isPlaying);
        // From the start the birds play on the ambiance source at volume 0.2. The looped ringtone
        // starts on sfx only after about 4 s.
        Assert.Equal(0.2f, ambiance.volume, 2);
        Assert.False(sfx.isPlaying);
        Engine.Run(3.1f);
        Assert.True(sfx.isPlaying && sfx.loop);
        Assert.Equal(ringtone, sfx.clip);

        // By 8.2 s the first line shows with Tails_01 as its only one-shot. By 9.2 s the
        // one-second fade is fully clear.
        Engine.Run(4.1f);
        Assert.Equal("Is that my phone ringing? Who calls this early?", tailsText.text);
        Assert.Equal("Tails_01.ogg", Assert.Single(tails.oneShots).name);
        Assert.True(tailsPanel.activeSelf);
        Engine.Run(1);
        Assert.Equal(0, fade.canvasRenderer.GetAlpha());

        // Return while her line still plays steps nothing.
        tails.Play();
        Next();
        tails.Stop();
        // Once the clip is stopped, Return shows the answering line and ends the ringtone.
        Next();
        Assert.Equal("Hello? Tails speaking.", tailsText.text);
        Assert.False(sfx.isPlaying);
        Next();
        Next();
        Assert.Equal("Tails, it's Amy! Are you at the workshop?", amyText.text);
        Assert.Equal("Amy_01.ogg", Assert.Single(amy.oneShots).name);
        // Amy's line shows only her panel, with Tails's panel hidden.
        Assert.True(amyPanel.activeSelf && !tailsPanel.activeSelf);
        Next();
        Assert.Equal("Hi Amy! Yes, I'm fixing the plane.", tailsText.text);
        Next();
        // This step plays the explosion once, not looped.
        Assert.True(sfx.isPlaying && !sfx.loop);
        Assert.Equal(boom, sfx.clip);
        Next();
        Assert.Equal("What was that noise?!", amyText.text);
        Next();
        Assert.Equal("Something blew up near the beach. I'm on my way!", tailsText.text);
        Assert.Equal("Tails_03.ogg", tails.oneShots[3].name);
        // Past the end, Return starts nothing.
        Next();
        Assert.Equal(4, tails.oneShots.Count);
    }

    [Fact]
    public void WithNoScriptItSaysSoAndReturnStartsNoLine()
    {
        // A script name with no file logs the message. After the intro time and a Return, the text
        // is still null and no clip has played.
        Scene("Missing");
        Engine.Run(8.2f);
        Next();
        Assert.Contains("No Script Found for Current Scene", log);
        Assert.Null(tailsText.text);
        Assert.Empty(tails.oneShots);
    }
}
