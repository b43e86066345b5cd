/*
 * Drives a Unity game scene through text commands passed to example.run ("click", "wait", "hit",
 * "touch", "back") and asserts on the objects found by name, on the static stats fields, on
 * PlayerPrefs and on the lines the game writes to the console. The constructor resets the static
 * state and sends Console output to a per-test StringWriter, which the said property reads back
 * for lines such as "ads: ..." and "sound: ...". Each test then calls example.build before its
 * commands. The helpers only look things up, except drop, which instantiates a spawner prefab at
 * the spawn point.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and stats are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene with the example's commands, from a fresh start.
public class jobs
{
    /// <summary>
    /// Collects everything written to Console during one test, so said holds only that test's ads,
    /// sounds and intents.
    /// </summary>
    StringWriter log = new StringWriter();

    /// <summary>
    /// Clears player loop entries, saved prefs and the stats flags left by an earlier test. It also
    /// sets the form back to lion and the speed to 0.12, which the ground-offset check relies on.
    /// </summary>
    public jobs()
    {
        playerloop.clear();
        PlayerPrefs.DeleteAll();
        stats.currentanimal_obj = stats.currentanimalstat.lion;
        stats.is_Game_started = stats.is_popup_showing = stats.is_taturial_seen = stats.is_not_collided_yet = stats.reset = false;
        stats.speed = 0.12f;
        // SetOut is process-wide. Each test installs its own writer, and tests run one at a time,
        // so the output of different tests cannot mix.
        System.Console.SetOut(log);
    }

    static void play(params string[] lines)
    {
        // Commands run in the order given, so a "wait" only advances time after the clicks and
        // hits before it.
        foreach (var line in lines) example.run(line);
    }

    /// <summary>
    /// GameObject.Find returns null for missing or inactive objects, and Unity's implicit bool
    /// turns that into false.
    /// </summary>
    static bool shown(string name) => GameObject.Find(name);
    /// <summary>
    /// Throws, failing the test, if the object is absent or has no Text component.
    /// </summary>
    static string text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Counts by exact name so a test can tell a single panel from a duplicated one.
    /// </summary>
    static int count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
    /// <summary>
    /// Every godown component in the scene; the tests count these as the spawned pieces.
    /// </summary>
    static godown[] pieces => Object.FindObjectsOfType<godown>();
    string said => log.ToString();

    // Drops a piece from the spawn point, as spawnmanager does: face i (lion, dog, cheetah, cat)
    // or, with no index, thunder.
    static Transform drop(int face = -1)
    {
        var spawner = (spawnmanager)Object.FindObjectOfType(typeof(spawnmanager));
        // Any negative index picks hurdles[1]; otherwise faces[face], so drop(1) gives the dog
        // face.
        var prefab = face < 0 ? spawner.hurdles[1] : spawner.faces[face];
        return Object.Instantiate(prefab, spawner.spawnpoint.position, Quaternion.identity).transform;
    }

    [Fact]
    public void menu_shows_saved_scores_and_starts_ads()
    {
        // Saved before build so the menu reads these values when it is created.
        PlayerPrefs.SetInt("ttlscore", 200);
        PlayerPrefs.SetInt("highest_score", 50);
        example.build();
        Assert.All(new[] { "play", "exit", "rateus", "share", "more" }, b => Assert.True(shown(b)));
        Assert.Equal(("200", "50"), (text("total"), text("highest")));
        Assert.Contains("ads: initialize", said);
    }

    [Fact]
    public void play_starts_the_run_and_the_tutorials()
    {
        example.build();
        play("click play");
        Assert.Contains("ads: interstitial 0", said);
        Assert.True(GameObject.Find("pause").GetComponent<Button>().interactable);
        Assert.True(shown("Player") && shown("Ground") && shown("menucanvas(Clone)"));
        // Starting a run spawns exactly one piece straight away.
        Assert.Single(pieces);
        // Timeline after play: the menu canvas is gone by 1 s, tutorial shows by 2.1 s, tutorial2
        // by 3.1 s, and both are gone by 6.1 s.
        play("wait 1");
        Assert.False(shown("menucanvas(Clone)"));
        play("wait 1.1");
        Assert.True(shown("tutorial"));
        Assert.False(shown("tutorial2"));
        play("wait 1");
        Assert.True(shown("tutorial2"));
        Assert.Contains(Object.FindObjectsOfType<Collider2D>(), c => c.gameObject.tag == "animal");
        play("wait 3");
        Assert.False(shown("tutorial") || shown("tutorial2"));
    }

    [Fact]
    public void tap_cycles_the_forms_and_flashes_the_particle()
    {
        example.build();
        play("click play");
        // Starting from lion, each tap advances one form and wraps back to lion after cat; only
        // the body sprite of the current form stays enabled.
        foreach (var form in new[] { "dog", "cheetah", "cat", "lion" })
        {
            play("click tap");
            Assert.Equal(form, stats.currentanimal_obj.ToString());
            Assert.Equal(new[] { form + "body" }, Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.enabled).Select(s => s.gameObject.name));
        }
        Assert.True(shown("partical"));
        play("wait 0.4");
        Assert.False(shown("partical"));
    }

    [Fact]
    public void face_of_the_current_form_scores_10()
    {
        example.build();
        // One tap makes the form dog, so dropping face 1 (dog) gives a match: 10 points and no
        // crash ad.
        play("click play", "click tap");
        drop(1);
        play("hit Player dog");
        Assert.Contains("sound: face", said);
        Assert.Equal("10", text("points"));
        Assert.DoesNotContain("ads: interstitial 4", said);
    }

    [Fact]
    public void crash_stops_the_run_and_shows_the_failed_panel_later()
    {
        example.build();
        play("click play", "click spawn", "hit Player hurdle");
        Assert.Contains("sound: hit", said);
        Assert.Contains("ads: interstitial 4", said);
        Assert.True(shown("smack") && shown("headrotating"));
        Assert.False(GameObject.Find("lionbody").GetComponent<Animator>().enabled);
        // The failed panel appears between 1.4 s and 1.6 s after the crash, and only then are the
        // player and smack removed.
        play("wait 1.4");
        Assert.False(shown("failedpnl(Clone)"));
        play("wait 0.2");
        Assert.True(shown("failedpnl(Clone)"));
        Assert.False(shown("smack") || shown("Player") || stats.is_Game_started);
    }

    [Fact]
    public void another_forms_face_and_thunder_crash_with_the_thunder_sound()
    {
        example.build();
        play("click play");
        // With no tap the form is still lion, so hitting the dog face counts as a crash, not a
        // score.
        drop(1);
        play("hit Player dog", "wait 1.6");
        Assert.DoesNotContain("sound: face", said);
        Assert.True(shown("failedpnl(Clone)"));
        play("click restart");
        drop();
        play("hit Player thunder", "wait 1.6");
        // Splitting on n occurrences gives n + 1 parts, so this checks that the face crash and the
        // thunder crash each played the thunder sound once.
        Assert.Equal(2, said.Split("sound: thunder").Length - 1);
        Assert.True(shown("failedpnl(Clone)"));
    }

    [Fact]
    public void restart_and_home_save_best_and_total_and_clear_points()
    {
        PlayerPrefs.SetInt("highest_score", 50);
        PlayerPrefs.SetInt("ttlscore", 200);
        example.build();
        play("click play");
        drop(0);
        // Seven lion hits at 10 each make 70 points. That beats the saved best of 50, and the
        // total becomes 200 + 70 = 270.
        for (int i = 0; i < 7; i++) play("hit Player lion");
        play("click spawn", "hit Player hurdle", "wait 1.6", "click restart");
        Assert.Contains("ads: interstitial 5", said);
        Assert.Equal((70, 270), (PlayerPrefs.GetInt("highest_score"), PlayerPrefs.GetInt("ttlscore")));
        Assert.Equal("0", text("points"));
        Assert.True(shown("Player") && !shown("failedpnl(Clone)"));
        Assert.Empty(pieces);

        drop(0);
        // This run scores only 10, so the best stays 70 while the total grows to 280, as the menu
        // then shows.
        play("hit Player lion", "click spawn", "hit Player hurdle", "wait 1.6", "click home", "wait 0.1");
        Assert.Equal(("280", "70"), (text("total"), text("highest")));
        Assert.False(shown("Player"));
    }

    [Fact]
    public void pause_freezes_resume_continues_home_goes_back_to_the_menu()
    {
        example.build();
        play("click play", "wait 0.5", "click pause");
        Assert.Contains("ads: interstitial 2", said);
        Assert.True(shown("pausepnl(Clone)"));
        var piece = pieces[0].transform;
        var ground = GameObject.Find("Ground").GetComponent<Renderer>().material;
        var (y, offset) = (piece.position.y, ground.mainTextureOffset.y);
        play("wait 2");
        // With timeScale at 0, two seconds of waiting move neither the piece nor the ground
        // texture.
        Assert.Equal((0f, y, offset), (Time.timeScale, piece.position.y, ground.mainTextureOffset.y));
        play("click resume", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(shown("pausepnl(Clone)"));
        Assert.True(piece.position.y < y && ground.mainTextureOffset.y > offset);

        play("click pause", "click home");
        Assert.Contains("ads: interstitial 3", said);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(shown("play") && !shown("Player") && !stats.is_Game_started);
    }

    [Fact]
    public void pause_holds_the_failed_panel_delay()
    {
        example.build();
        // Pausing right after the crash stops the panel delay: 3 paused seconds show nothing, and
        // the full delay still runs after resume.
        play("click play", "click spawn", "hit Player hurdle", "click pause", "wait 3");
        Assert.False(shown("failedpnl(Clone)"));
        play("click resume", "wait 1.6");
        Assert.True(shown("failedpnl(Clone)"));
    }

    [Fact]
    public void back_pauses_a_run_opens_exit_on_the_menu_and_nothing_more_while_a_panel_shows()
    {
        example.build();
        // The second back is ignored because the exit panel is already showing.
        play("back", "back");
        Assert.Contains("ads: interstitial 1", said);
        Assert.Equal(1, count("exitpnl(Clone)"));
        play("click no", "click play", "back", "back");
        Assert.Equal(1, count("pausepnl(Clone)"));
        Assert.Equal(0f, Time.timeScale);
        // Once the failed panel is up, back opens no exit panel. After going home, back opens it
        // again.
        play("click resume", "click spawn", "hit Player hurdle", "wait 1.6", "back");
        Assert.Equal(0, count("exitpnl(Clone)"));
        play("click home", "back");
        Assert.Equal(1, count("exitpnl(Clone)"));
    }

    [Fact]
    public void exit_no_closes_the_panel_and_yes_quits()
    {
        example.build();
        play("click exit", "click no");
        Assert.False(shown("exitpnl(Clone)") || stats.is_popup_showing);
        Assert.DoesNotContain("quit", said);
        play("click exit", "click yes");
        Assert.Contains("quit", said);
    }

    [Fact]
    public void rate_and_more_open_the_store()
    {
        example.build();
        play("click rateus", "click more");
        Assert.Contains("open market://details?id=" + ids.PACKAGE_NAME, said);
        Assert.Contains("open " + ids.MORE_APPS_URL, said);
    }

    [Fact]
    public void share_sends_the_name_and_the_store_link()
    {
        example.build();
        play("click share");
        Assert.Contains("setAction(android.intent.action.SEND) setType(text/plain) putExtra(android.intent.extra.SUBJECT, " + ids.GAME_FULLNAME + ")", said);
        Assert.Contains("extra.TEXT, PLAY THIS AWESOME GAME. GET IT ON THE PLAYSTORE AT LINK https://play.google.com/store/apps/details?id=" + ids.PACKAGE_NAME + ")", said);
    }

    [Fact]
    public void world_moves_during_a_run_and_stops_on_a_crash()
    {
        example.build();
        play("click play");
        var thunder = drop();
        var ground = GameObject.Find("Ground").GetComponent<Renderer>().material;
        play("wait 1");
        // Thunder starts at y = 6 and falls 1.2 units per second, so it is at 4.8 after one
        // second. Its first child has turned to 90 degrees.
        Assert.Equal(6 - 1.2f, thunder.position.y, 2);
        Assert.Equal(90, thunder.GetChild(0).rotation.eulerAngles.z, 0);
        // The ground offset tracks Time.time times the 0.12 speed set in the constructor.
        Assert.Equal(Time.time * 0.12f, ground.mainTextureOffset.y, 3);
        play("hit Player thunder");
        var (y, offset) = (thunder.position.y, ground.mainTextureOffset.y);
        play("wait 1");
        Assert.Equal((y, offset), (thunder.position.y, ground.mainTextureOffset.y));
    }

    [Fact]
    public void destroyer_takes_the_group_on_a_solid_hit_and_pieces_expire()
    {
        example.build();
        play("click play", "click spawn");
        int before = pieces.Length;
        play("hit Destroyer hurdle");
        // A solid hurdle hit on the destroyer removes exactly one piece. The piece still left is
        // destroyed by itself within 7.1 s.
        Assert.Equal(before - 1, pieces.Length);
        var left = pieces[0].gameObject;
        play("wait 7.1");
        Assert.False(left);
    }

    [Fact]
    public void destroyer_takes_a_trigger_alone_and_only_layers_8_to_10()
    {
        example.build();
        play("click play");
        drop(0);
        int before = pieces.Length;
        // A trigger hit removes only the lion collider, not its piece, and hitting the Player
        // object destroys nothing.
        play("hit Destroyer lion", "hit Destroyer Player");
        Assert.Equal(before, pieces.Length);
        Assert.DoesNotContain(Object.FindObjectsOfType<Collider2D>(), c => c.gameObject.name == "lion");
        Assert.True(shown("Player"));
    }

    [Fact]
    public void loading_panel_shows_4_s_fades_over_2_s_then_hides()
    {
        example.build();
        play("wait 3.9");
        // Fully opaque at 3.9 s, transparent by 4.1 s but still active, and gone after 6.1 s.
        Assert.Equal(1, GameObject.Find("loading").GetComponent<Image>().alpha);
        play("wait 0.2");
        Assert.Equal(0, GameObject.Find("loading").GetComponent<Image>().alpha);
        Assert.True(shown("loading"));
        play("wait 2");
        Assert.False(shown("loading"));
    }

    [Fact]
    public void touch_shows_the_fingers_and_spawn_places_the_prefab()
    {
        example.build();
        play("touch 540 960");
        // One touch at the screen point is reported as one finger in the tgt text.
        Assert.Equal("User has 1 finger(s) touching the screen", text("tgt"));
        Assert.Equal(" 11", text("tst"));
        play("click spawn");
        // A spawned hurdle appears at the spawn height of about 6, the same height thunder falls
        // from.
        Assert.Equal(6, GameObject.Find("hurdle(Clone)").transform.position.y, 1);
    }

    [Fact]
    public void play_after_home_starts_no_second_spawn_loop()
    {
        example.build();
        // The first run is left after 0.5 s and a new one is started. If leaving by home kept the
        // first loop alive, more than three pieces would exist after 3.9 s.
        play("click play", "wait 0.5", "click pause", "click home", "click play", "wait 3.9");
        // One loop: hurdles at 2 and 4 s, the face at 3 s.
        Assert.Equal(3, pieces.Length);
    }
}
