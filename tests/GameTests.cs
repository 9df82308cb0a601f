/*
 * The tests drive the game through Host.Run commands, as a player would, then read the scene's
 * objects and the played sounds directly. The constructor resets the static level and sound flags
 * before creating a Host, because the Host loads the scene at once and Start reads those flags.
 * ClipOf finds the clip whose numbers match a tile's texts, and Solve uses it to drag each of the
 * three tiles onto its own clip and drop it, which finishes a level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, through the host. Static fields outlive a test: each starts at level 0 with the
// sounds on, and all stay in one class so that none run in parallel.
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts with a freshly loaded level
    /// 0.
    /// </summary>
    readonly Host host;
    static bgManager_add_fractions_on_numberline Game => Host.Game;

    public GameTests()
    {
        bgManager_add_fractions_on_numberline.CurrentLevel = 0;
        speaker_and_music_Controller_Script_faon.speakerHit = speaker_and_music_Controller_Script_faon.music_hit = false;
        speaker_and_music_Controller_Script_faonadd.speakerHit = speaker_and_music_Controller_Script_faonadd.music_hit = false;
        host = new Host();
    }

    static string[] Values(GameObject clip)
    {
        var v = clip.GetComponent<validationValues_add_fractions_on_numberline>();
        return new[] { v.Value1, v.Value2, v.Value3, v.Value4 };
    }

    /// <summary>
    /// The texts come in the same order as Value1 to Value4, numerators then denominators, so
    /// SequenceEqual compares the same sum.
    /// </summary>
    static string[] Texts(answerText_add_fractions_on_numberline a) => new[] { a.upText1.text, a.upText2.text, a.downText1.text, a.downText2.text };

    // The number of the clip that tile t answers.
    static int ClipOf(int t) => 1 + Game.questionClips.FindIndex(c => Values(c).SequenceEqual(Texts(Game.answers[t - 1])));

    void Solve()
    {
        for (int t = 1; t <= 3; t++)
        {
            host.Run($"drag {t} {ClipOf(t)}");
            host.Run("drop");
        }
    }

    [Fact]
    public void LevelGivesEachClipOneMatchingTile()
    {
        // Level 3 gives a denominator of 3 + 4 = 7, and loading again reruns Start with it.
        bgManager_add_fractions_on_numberline.CurrentLevel = 3;
        Application.LoadLevel("bgfractions_add_on_numberline");
        foreach (GameObject clip in Game.questionClips)
        {
            int[] v = Values(clip).Select(int.Parse).ToArray();
            Assert.Single(Game.answers, a => Texts(a).SequenceEqual(Values(clip)));
            Assert.True(v[0] >= 1 && v[1] >= 1 && v[0] + v[1] <= 7 && v[2] == 7 && v[3] == 7);
        }
    }

    [Fact]
    public void DraggingOntoAClipSelectsItUntilItMovesOff()
    {
        // Tile 1 moves onto clip 2, which is selected and sounds one collision. A second drag onto
        // the same clip plays nothing, and moving off to CLIP 0 frees it.
        host.Run("drag 1 2");
        Assert.Equal(1, Game.questionClips[1].GetComponent<Animator>().GetInteger("transition"));
        Assert.All(Game.questionClips, c => Assert.Equal("1", c.tag));
        Assert.Equal(new[] { "collision" }, AudioSource.played);
        host.Run("drag 1 2");
        Assert.Empty(AudioSource.played);
        host.Run("drag 1 0");
        Assert.Equal(0, Game.questionClips[1].GetComponent<Animator>().GetInteger("transition"));
        Assert.All(Game.questionClips, c => Assert.Equal("GameController", c.tag));
        Assert.StartsWith("commands:", host.Run("drag 1 4"));
    }

    [Fact]
    public void DropPlacesTheRightTileAndSendsOthersBack()
    {
        Transform tile = Game.answers[0].transform, other = Game.answers[1].transform;
        Vector3 start = tile.position, otherStart = other.position;
        int right = ClipOf(1);
        // right % 3 + 1 is always a different clip: 1 gives 2, 2 gives 3, 3 gives 1.
        host.Run($"drag 1 {right % 3 + 1}");
        host.Run("drop");
        Assert.Equal(start, tile.position);
        Assert.True(Host.Shows("wrong mark"));
        Assert.Equal(new[] { "wrong" }, AudioSource.played);
        host.Run("drag 1 0");
        host.Run("drop");
        Assert.Equal(start, tile.position);

        host.Run($"drag 1 {right}");
        host.Run("drop");
        GameObject clip = Game.questionClips[right - 1];
        // A right drop sets the tile 0.22 units below its clip.
        Assert.Equal(clip.transform.position.y - 0.22f, tile.position.y);
        Assert.Equal(new[] { "Finish", "Finish" }, new[] { clip.tag, tile.gameObject.tag });
        Assert.True(Host.Shows("right mark"));
        Assert.Equal(new[] { "correct" }, AudioSource.played);
        // One waited second hides the right mark again.
        host.Run("wait");
        Assert.False(Host.Shows("right mark"));

        Vector3 placed = tile.position;
        // A placed tile stays put when dragged, and with helpSet true an unplaced tile does not
        // move either.
        host.Run("drag 1 0");
        Assert.Equal(placed, tile.position);
        Game.helpSet = true;
        host.Run("drag 2 0");
        Assert.Equal(otherStart, other.position);
    }

    [Fact]
    public void LastRightAnswerShowsTheTotalTime()
    {
        // The wait comes first so the truncated time is 1: about one second passes between Start
        // and the last drop.
        host.Run("wait");
        Solve();
        Assert.Equal("endScreen_add_fractions_on_numberline", Application.loadedLevelName);
        Assert.Equal("Total time taken: 1 seconds", GameObject.Find("total time").GetComponent<Text>().text);
    }

    [Fact]
    public void EndScreenButtonsLeadOn()
    {
        Solve();
        // Next Level shows at level 0. After "next" and a wait the game loads at level 1. At level
        // 3 the end screen hides it.
        Assert.True(Host.Shows("next level"));
        host.Run("next");
        Assert.Equal(new[] { "click" }, AudioSource.played);
        host.Run("wait");
        Assert.Equal(1, bgManager_add_fractions_on_numberline.CurrentLevel);
        Assert.NotNull(Game);
        bgManager_add_fractions_on_numberline.CurrentLevel = 3;
        Solve();
        Assert.False(Host.Shows("next level"));
        host.Run("again");
        host.Run("wait");
        Assert.Equal(0, bgManager_add_fractions_on_numberline.CurrentLevel);
        Solve();
        // Escape on the end screen also leads back to the game.
        host.Run("escape");
        Assert.NotNull(Game);
        Solve();
        host.Run("back");
        Assert.Equal(new[] { "navigation" }, AudioSource.played);
        host.Run("wait");
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void SpeakerButtonMutesTheSounds()
    {
        // With the speaker off, a whole level plays no sound, and the icon stays off after the
        // scene reloads. Turning it on again leaves the add screen's flag false as well.
        host.Run("speaker");
        Assert.Equal("speaker off", Host.Icon("speaker"));
        Solve();
        Assert.Empty(AudioSource.played);
        host.Run("again");
        Assert.Equal("speaker off", Host.Icon("speaker"));
        host.Run("speaker");
        Assert.Equal("speaker on", Host.Icon("speaker"));
        Assert.False(speaker_and_music_Controller_Script_faonadd.speakerHit);
    }

    [Fact]
    public void MusicButtonStopsAndRestartsTheMusic()
    {
        AudioSource music = GameObject.Find("music").GetComponent<AudioSource>();
        // The music starts on load because the music flag starts false.
        Assert.True(music.isPlaying);
        host.Run("music");
        Assert.False(music.isPlaying);
        Assert.Equal("music off", Host.Icon("music"));
        host.Run("music");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void PressingThePanelDrawsItFirst()
    {
        // Pressing the panel moves it to the first child of ui.
        host.Run("panel");
        Assert.Equal("panel", GameObject.Find("ui").transform.children[0].gameObject.name);
    }
}
