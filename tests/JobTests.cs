/*
 * Checks each feature of the game through Example's builders and input helpers, one fact per
 * behaviour. Every test restarts with Begin on the scene it needs, drives it with clicks, drags,
 * keys and waits, and reads the outcome from static state: Application.loadedLevel,
 * Host.quitCalled, the Right and Wrong counts in PlayerPrefs, and colours, sprites and positions.
 * PlayerPrefs and Example's static fields outlive each test, so a test that reads the counts
 * starts from whatever it or Begin set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Example;

// The stand-in's state is static, as the engine's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/JOBS.md, through the example's scenes, then the branches they rest on.</summary>
public class JobTests
{
    /// <summary>
    /// The hover tint; record equality compares every channel exactly, alpha 1 included.
    /// </summary>
    static readonly Color darker = new Color(0.8f, 0.8f, 0.8f, 1);

    static NewsText Article(int paper) => newspapers[paper].GetComponentInChildren<NewsText>();

    /// <summary>
    /// A key that was never set reads 0.
    /// </summary>
    static (int, int) Score() => (PlayerPrefs.GetInt("Right"), PlayerPrefs.GetInt("Wrong"));

    /// <summary>
    /// Compares x and y to four decimal places; z is not checked.
    /// </summary>
    static void AssertAt(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 4);
        Assert.Equal(expected.y, actual.y, 4);
    }

    [Fact]
    public void Menu_QuitEndsTheProgram_StartLoadsTheGame()
    {
        Begin(0);
        // Quit only raises the flag, so the same menu still answers the start click.
        Click(quitButton);
        Assert.True(Host.quitCalled);
        Click(startButton);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SpriteButton_DarkensWhileHovered_FiresOnRelease_AndFromCode()
    {
        Begin(0);
        SpriteRenderer sr = quitButton.GetComponent<SpriteRenderer>();
        Point(quitButton);
        // Point runs two frames, so the hover tint is already applied.
        Assert.Equal(darker, sr.color);
        PointAt(new Vector3(3, 3));
        Assert.Equal(Color.white, sr.color);
        Point(quitButton);
        Hold(true);
        // Pressing alone does nothing; the button fires on release.
        Assert.False(Host.quitCalled);
        Hold(false);
        Assert.True(Host.quitCalled);

        // Press from code queues the load, which happens at the end of the next frame.
        startButton.Press();
        Play(1);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ArticleLayout_WrapsAndBlanksKnownWords_WithHiddenOptionsAtTheirPlace()
    {
        Begin(1);
        NewsText article = Article(0);
        // Each known word becomes underscores of its length, so "25" becomes "__", and each line
        // keeps its trailing space before the break.
        Assert.Equal("_____ the chocolate ration was \n_______ to __ grams a week and every \ncitizen ______ it with _____ ______ ",
            article.GetComponent<TextMesh>().text);
        WordOfInterest[] words = article.GetComponentsInChildren<WordOfInterest>();
        // The clickable words still show their own text, in reading order.
        Assert.Equal(new[] { "Today", "boosted", "25", "backed", "great", "liking" }, words.Select(w => w.GetComponent<TextMesh>().text));
        // The first word sits at the article's origin; "25", on the second line, is 1.1 to the
        // right and one line, 1/4.9, down.
        AssertAt(article.transform.position, words[0].transform.position);
        AssertAt(article.transform.position + new Vector3(1.1f, -1 / 4.9f), words[2].transform.position);
        // No options exist until a word is clicked.
        Assert.All(words, w => Assert.Empty(Options(w)));
    }

    [Fact]
    public void ArticleLayout_AWordThatWrapsIsClickableAtTheStartOfItsLine()
    {
        Begin(1);
        NewsText article = Article(0);
        // "boosted" does not fit on the first line, so its clickable word sits at x 0, one line
        // down.
        AssertAt(article.transform.position + new Vector3(0, -1 / 4.9f), Word(article, "boosted").transform.position);
        // A longer pick re-wraps the text: "liking" now starts the fourth line.
        Choose(article, "boosted", "increased");
        AssertAt(article.transform.position + new Vector3(0, -3 / 4.9f), Word(article, "liking").transform.position);
    }

    [Fact]
    public void WordChoice_ClicksToggleTheOptions_ThePickReplacesTheBlank()
    {
        Begin(1);
        NewsText article = Article(1);
        WordOfInterest word = Word(article, "Eurasia");
        Click(word);
        TextMesh[] options = Options(word);
        // The options come from the word's CheckWord list, in that order.
        Assert.Equal(new[] { "Eurasia", "Eastasia", "Disputed" }, options.Select(o => o.text));
        // Option i sits 0.25 × (i + 1) below the word, so the third is 0.75 below it.
        for (int i = 0; i < options.Length; i++)
            AssertAt(word.transform.position + new Vector3(0, -0.25f * (i + 1)), options[i].transform.position);
        // A second click on the word closes its options.
        Click(word);
        Assert.Empty(Options(word));

        Click(word);
        Point(options[1]);
        Assert.Equal(darker, options[1].color);
        Click(options[1]);
        // The pick takes the blank's place and the text is wrapped again.
        Assert.Equal("Oceania has always been at war with \nEastasia ", article.GetComponent<TextMesh>().text);
        // Picking destroys the word and its options; Object's bool conversion is false for
        // destroyed objects.
        Assert.False(word);
        Assert.False(options[0]);
    }

    [Fact]
    public void Dragging_TheHeldNoteFollowsTheCursorAndStaysWhereReleased()
    {
        Begin(1);
        Vector3 start = note.transform.position, moved = start + new Vector3(1, 1);
        Point(note);
        Hold(true);
        PointAt(moved);
        AssertAt(moved, note.transform.position);
        Hold(false);
        PointAt(start);
        AssertAt(moved, note.transform.position);

        // An empty spot: pressing there picks nothing up.
        PointAt(new Vector3(-5, -4));
        Hold(true);
        Assert.Null(cursor.heldObj);
        Hold(false);
    }

    [Fact]
    public void Delivery_ShrinksOverTheTube_ScoresEachNewspaper_ThenLoadsTheNextScene()
    {
        Begin(1);
        TextMesh tubeText = tube.GetComponentInChildren<TextMesh>();
        Choose(Article(1), "Eurasia", "Eastasia");
        NoteHandler paper = newspapers[1];
        Point(paper);
        Hold(true);
        PointAt(tube.transform.position);
        // Over the tube the held paper drops to half scale and snaps to the tube.
        Assert.Equal(0.5f, paper.transform.localScale.x);
        AssertAt(tube.transform.position, paper.transform.position);
        PointAt(new Vector3(0, -2.8f));
        Assert.Equal(1, paper.transform.localScale.x);
        PointAt(tube.transform.position);
        Hold(false);
        // A correct newspaper is consumed, adds one right and turns the tube text green.
        Assert.False(paper);
        Assert.Equal((1, 0), Score());
        Assert.Equal(Color.green, tubeText.color);

        // A note without the newspaper tag is consumed without scoring.
        Deliver(note);
        Assert.False(note);
        Assert.Equal((1, 0), Score());

        // The other newspaper still has blanks.
        Deliver(newspapers[0]);
        Assert.Equal((1, 1), Score());
        Assert.Equal(Color.red, tubeText.color);
        Assert.Equal(1, Application.loadedLevel);
        Wait(0.1f);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Reader_OpensTheZoomCamera_ScrollsIt_AndClosesWithEscapeOrTheButton()
    {
        Begin(1);
        Camera main = Host.ActiveCamera();
        Camera zoom = newspapers[0].zoomCam;
        // Escape with no reader open changes nothing.
        Key(KeyCode.Escape);
        Assert.True(main.enabled);
        Assert.False(zoom.gameObject.activeSelf);

        Reader(newspapers[0]);
        Assert.False(main.enabled);
        Assert.True(zoom.gameObject.activeSelf);
        float y = zoom.transform.position.y;
        Input.wheel = 0.1f;
        Play(1);
        // The next frame moves the zoom camera by the wheel value times GameController.scrollSpeed
        // and keeps its z.
        Assert.Equal(y + 0.1f * GameController.scrollSpeed, zoom.transform.position.y, 4);
        Assert.Equal(-10, zoom.transform.position.z);
        Key(KeyCode.Escape);
        Assert.True(main.enabled);
        Assert.False(zoom.gameObject.activeSelf);

        Reader(newspapers[0]);
        // Reader toggles, so a second click closes it.
        Reader(newspapers[0]);
        Assert.True(main.enabled);
        Assert.False(zoom.gameObject.activeSelf);
    }

    [Fact]
    public void Expand_TogglesTheSpriteAndTheExtension()
    {
        Begin(1);
        NoteHandler paper = newspapers[1];
        SpriteRenderer sr = paper.GetComponent<SpriteRenderer>();
        // Newspapers are built open, so the first Expand closes the paper and hides its extension.
        Expand(paper);
        Assert.Same(paper.closed, sr.sprite);
        Assert.False(paper.extension.activeSelf);
        Expand(paper);
        Assert.Same(paper.opened, sr.sprite);
        Assert.True(paper.extension.activeSelf);
    }

    [Fact]
    public void ScoreScreen_ShowsTheCounts_ThenLoadsTheCutsceneAfterThreeSeconds()
    {
        PlayerPrefs.SetInt("Right", 2);
        PlayerPrefs.SetInt("Wrong", 3);
        Begin(2);
        Assert.Contains("You corrected 2 newspapers", score.text);
        Assert.Contains("You messed up 3 newspapers", score.text);
        // After 2.9 s the score screen is still up; 0.1 s more passes the three-second mark.
        Wait(2.9f);
        Assert.Equal(2, Application.loadedLevel);
        Wait(0.1f);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void Cutscene_LoadsTheMenuAfterTenPointThreeSeconds()
    {
        Begin(3);
        // The same check as the score screen, around 10.3 s.
        Wait(10.2f);
        Assert.Equal(3, Application.loadedLevel);
        Wait(0.1f);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Music_SurvivesLoads_FollowsOnWhenATrackEnds_SkipsOnN_MutesOnM()
    {
        Begin(0);
        AudioSource source = music.GetComponent<AudioSource>();
        Assert.Same(music.music[0], source.playing);
        Click(startButton);
        // The music object survives the load into the game.
        Assert.True(music);
        // Track 1 lasts 3 s, so another track has followed by now, and it is not Track 1.
        Wait(3);
        AudioClip next = source.playing;
        Assert.Contains(next, music.music.Skip(1));
        Key(KeyCode.N);
        // N skips to the one track not yet played.
        Assert.Contains(source.playing, music.music.Except(new[] { music.music[0], next }));
        Key(KeyCode.M);
        Assert.True(source.mute);
        Key(KeyCode.M);
        Assert.False(source.mute);
    }

    [Fact]
    public void Music_PlaysEveryTrackBeforeRepeatingOne()
    {
        Begin(0);
        AudioSource source = music.GetComponent<AudioSource>();
        List<AudioClip> played = new List<AudioClip> { source.playing };
        // Thirty picks in all: the first track and 29 skips.
        for (int i = 1; i < 30; i++)
        {
            Key(KeyCode.N);
            played.Add(source.playing);
        }
        // Each run of three picks holds all three tracks, so no track repeats until every track
        // has played.
        for (int group = 0; group < 10; group++)
            Assert.Equal(3, played.Skip(3 * group).Take(3).Distinct().Count());
    }

    [Fact]
    public void CheckWord_IsNullForUnknownWords_AndCaseSensitive()
    {
        Begin(1);
        GameController controller = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>();
        // Only listed words get options, and the match is case-sensitive, so "today" gets none.
        Assert.Null(controller.CheckWord("Oceania"));
        Assert.Null(controller.CheckWord("today"));
        Assert.Equal(new[] { "Tomorrow", "Today", "Yesterday" }, controller.CheckWord("Today"));
    }

    [Fact]
    public void CheckYoSelf_IsFalseWhileAWordIsBlank_OrAWrongOptionIsPicked()
    {
        Begin(1);
        NewsText article = Article(1);
        // An unfilled blank keeps the article from checking out, and so does a wrong pick.
        Assert.False(article.CheckYoSelf());
        Choose(article, "Eurasia", "Disputed");
        Assert.False(article.CheckYoSelf());
    }

    [Fact]
    public void Delivery_CountsEachArticleOfANewspaper()
    {
        Begin(1);
        // The first article already reads as it should; the second keeps its Eurasia blank.
        NoteHandler paper = Newspaper(0.3f, -3, ("Big Brother is watching", "Big Brother is watching"),
            ("Oceania has always been at war with Eurasia", "Oceania has always been at war with Eastasia"));
        // One frame runs the new paper's Awake and Start before it is dragged.
        Play(1);
        Deliver(paper);
        // Each article counts on its own: one right and one wrong.
        Assert.Equal((1, 1), Score());
    }

    [Fact]
    public void Score_IsResetOnlyWhenTheGameSceneStarts()
    {
        PlayerPrefs.SetInt("Right", 4);
        PlayerPrefs.SetInt("Wrong", 2);
        Begin(0);
        // Building the game scene without a load leaves Application.loadedLevel at 0, and the
        // counts stay as set.
        BuildGame();
        Play(1);
        Assert.Equal((4, 2), Score());
        // Starting through the menu's button loads scene 1, which zeroes both counts.
        Click(startButton);
        Play(1);
        Assert.Equal((0, 0), Score());
    }
}
