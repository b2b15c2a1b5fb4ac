// One test for each thing the scripts do, set up through the stand-in as example/ does, then the
// rules and branches those rest on. The engine's state (Input, Time, Camera.main, LevelManager,
// DataSaver) is static, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Time.deltaTime = 0.1f;
        LevelManager.LevelInt = 1;
        DataSaver.instance.completedLevels = 0;
    }

    // One frame: the fire button pressed this frame, held, released, and the pointer at (x, 0).
    static void Frame(GameObject target, bool down, bool held, bool up, float x)
    {
        Input.SetFrame("Fire1", down, held, up, new Vector2(x, 0));
        target.SendMessage("Update");
    }

    // --- Bezier ---

    [Fact]
    public void Bezier_point_clamps_t_and_tangent_does_not()
    {
        Vector3 p0 = new Vector3(0, 0, 0), p1 = new Vector3(1, 2, 0), p2 = new Vector3(2, 0, 0);
        Assert.Equal(1f, Bezier.GetPoint(p0, p1, p2, 0.5f).y, 4);
        Assert.Equal(2f, Bezier.GetPoint(p0, p1, p2, 1.5f).x, 4);
        Assert.Equal(0f, Bezier.GetPoint(p0, p1, p2, -1f).x, 4);
        Assert.Equal(4f, Bezier.GetFirstDerivative(p0, p1, p2, 0f).y, 4);
        Assert.Equal(-8f, Bezier.GetFirstDerivative(p0, p1, p2, 1.5f).y, 4);
    }

    // --- CSV sheet ---

    [Fact]
    public void CsvSheet_gives_a_row_a_line_and_quoted_fields_keep_commas_and_quotes()
    {
        CsvSheet sheet = new CsvSheet("nombre,club\r\n\"Ruiz, \"\"La Flecha\"\"\",Betis,\n");
        Assert.Equal(2, sheet.Count);
        Assert.Equal(2, sheet[0].Count);
        Assert.Equal(3, sheet[1].Count);
        Assert.Equal("Ruiz, \"La Flecha\"", sheet[1][0]);
        Assert.Equal("Betis", sheet[1][1]);
        Assert.Equal("", sheet[1][2]);
        Assert.Equal(new[] { "nombre", "Ruiz, \"La Flecha\"" }, sheet.Select(row => row[0]));
        Assert.Equal(0, new CsvSheet("").Count);
    }

    // --- Customization spin ---

    static (GameObject cam, CustomizationRotation spin, Transform model) SpinScene()
    {
        GameObject camObj = new GameObject("Main Camera");
        camObj.transform.position = new Vector3(0, 0, -10);
        camObj.AddComponent<Camera>();
        CustomizationRotation spin = camObj.AddComponent<CustomizationRotation>();
        GameObject model = new GameObject("Player");
        spin.player = model.transform;
        spin.inputCollider = model.AddComponent<Collider>();
        spin.inputCollider.extents = new Vector3(50, 100, 1);
        spin.accelerationRate = 5;
        spin.deccelerationRate = 100;
        camObj.SendMessage("Start");
        return (camObj, spin, model.transform);
    }

    [Fact]
    public void CustomizationRotation_drag_on_the_model_spins_it_and_it_coasts_to_a_stop()
    {
        var (cam, spin, model) = SpinScene();
        Frame(cam, true, false, false, 0);
        Frame(cam, false, true, false, 10);
        Assert.Equal(-5f, model.eulerAngles.y, 3);
        Frame(cam, false, false, true, 10);
        Assert.Equal(-9f, model.eulerAngles.y, 3);
        for (int i = 0; i < 5; i++)
            Frame(cam, false, false, false, 10);
        Assert.Equal(-15f, model.eulerAngles.y, 3);
        Assert.True(spin.rotationSpeed <= 0);
    }

    [Fact]
    public void CustomizationRotation_left_drag_turns_positive_speed_is_capped_and_a_press_off_the_model_does_nothing()
    {
        var (cam, spin, model) = SpinScene();
        Frame(cam, true, false, false, 0);
        Frame(cam, false, true, false, -45);
        Assert.Equal(18f, model.eulerAngles.y, 3);
        Assert.Equal(170f, spin.rotationSpeed, 3);

        var (cam2, spin2, model2) = SpinScene();
        Frame(cam2, true, false, false, 500);
        Frame(cam2, false, true, false, 520);
        Frame(cam2, false, false, true, 520);
        Assert.Equal(0f, model2.eulerAngles.y);
        Assert.Equal(0f, spin2.rotationSpeed);
    }

    // --- Fade out ---

    [Fact]
    public void FadeOut_fades_the_shared_material_and_turns_the_object_off()
    {
        GameObject fx = new GameObject("Fx");
        Material shared = new Material();
        fx.AddComponent<MeshRenderer>().sharedMaterial = shared;
        fx.AddComponent<FadeOut>();
        fx.SetActive(false);
        fx.SendMessage("Awake");
        fx.SetActive(true);
        Assert.InRange(shared.GetColor("_TintColor").a, -0.0101f, 0f);
        Assert.False(fx.activeSelf);
    }

    // --- Facebook friends list ---

    const string SevenFriends = "{\"data\":[{\"id\":\"1\",\"first_name\":\"Ana\"},{\"first_name\":\"SinId\"},{\"id\":\"2\",\"first_name\":\"Luis\"},"
        + "{\"id\":\"3\",\"first_name\":\"Marta\"},{\"id\":\"4\",\"first_name\":\"Pablo\"},{\"id\":\"5\",\"first_name\":\"Sara\"},"
        + "{\"id\":\"6\",\"first_name\":\"Diego\"},{\"id\":\"7\",\"first_name\":\"Lucia\"}]}";

    [Fact]
    public void FriendsManager_parses_loads_in_rounds_keeps_lists_aligned_and_cleans()
    {
        string png = Path.Combine(Path.GetTempPath(), "friend-test.png");
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAADCAAAAACcgYFdAAAADUlEQVR42mNoaGAAIwANiQMB6UHnOwAAAABJRU5ErkJggg=="));
        MonoBehaviour menu = new GameObject("FriendsMenu").AddComponent<MonoBehaviour>();
        FriendsManager friends = new FriendsManager();
        friends.ParseFriends(SevenFriends);
        Assert.Equal(7, friends.Count());
        Assert.Equal("Luis", friends.GetFriendName(1));
        Assert.Equal("2", friends.GetFriendId(1));

        int[] loaded = new int[3];
        bool[] more = new bool[3];
        for (int round = 0; round < 3; round++)
        {
            if (round > 0)
                friends.PrepareToLoadMoreFriends();
            friends.FillFriendList();
            loaded[round] = friends.CurrentLoadedFriends();
            more[round] = friends.HasMoreFriends();
        }
        Assert.Equal(new[] { 3, 6, 7 }, loaded);
        Assert.Equal(new[] { true, true, false }, more);

        for (int i = 0; i < friends.Count(); i++)
        {
            friends.SetFriendId(100 + i);
            menu.StartCoroutine(friends.FriendPicture(new Uri(i == 1 ? png + ".missing" : png).AbsoluteUri));
        }
        friends.FriendDataNotFound(0);
        Assert.Equal(6, friends.Count());
        friends.GetFriendPicture(0, out Texture2D failed);
        friends.GetFriendPicture(1, out Texture2D fetched);
        Assert.Equal(("Luis", 101, 0), (friends.GetFriendName(0), friends.GetFriendDBID(0), failed.width));
        Assert.Equal(("Marta", 102, 2, 3), (friends.GetFriendName(1), friends.GetFriendDBID(1), fetched.width, fetched.height));

        friends.CleanFriends();
        Assert.Equal(0, friends.Count());
        Assert.Equal(0, friends.CurrentLoadedFriends());
        friends.GetFriendPicture(0, out Texture2D none);
        Assert.Equal(0, none.width);
    }

    [Fact]
    public void FriendsManager_clean_start_loads_five_an_empty_result_keeps_the_friends_and_bad_input_throws()
    {
        FriendsManager friends = new FriendsManager();
        Assert.Throws<NullReferenceException>(() => friends.HasMoreFriends());
        friends.ParseFriends(SevenFriends);
        friends.CleanFriends();
        friends.ParseFriends(SevenFriends);
        friends.FillFriendList();
        Assert.Equal(5, friends.CurrentLoadedFriends());
        Assert.True(friends.HasMoreFriends());
        friends.ParseFriends("{\"data\":[]}");
        Assert.Equal(7, friends.Count());
        Assert.Throws<KeyNotFoundException>(() => friends.ParseFriends("{}"));
    }

    // --- Saved player data ---

    [Fact]
    public void GamePersistentData_clamps_caps_and_averages()
    {
        GamePersistentData data = new GamePersistentData();
        data.Coins = -5;
        data.XSueldo = -1.5f;
        data.Entrenador = 130;
        data.Aficion = 60;
        data.Potencia = 130;
        Assert.Equal(0, data.Coins);
        Assert.Equal(0f, data.XSueldo);
        Assert.Equal(100f, data.Entrenador);
        Assert.Equal(80f, data.Liderazgo);
        Assert.Equal(100, data.Potencia);
        Assert.Equal(130, data.potencia);
    }

    [Fact]
    public void GamePersistentData_caps_stats_on_read_only_and_refuses_a_null_name()
    {
        GamePersistentData data = new GamePersistentData();
        Assert.Equal(1, data.Jornada);
        data.Aficion = -20;
        Assert.Equal(0f, data.Aficion);
        data.Potencia = 130;
        data.Potencia -= 20;
        Assert.Equal(80, data.potencia);
        data.precision = 150;
        data.Resistencia = 99;
        Assert.Equal((100, 99), (data.Precision, data.Resistencia));
        data.Textura = null;
        Assert.Throws<NullReferenceException>(() => data.Nombre = null);
    }

    // --- In-app controller ---

    [Fact]
    public void InAppController_attaches_and_starts()
    {
        GameObject store = new GameObject("InApp");
        store.AddComponent<InAppController>();
        store.SendMessage("Start");
        Assert.NotNull(store.GetComponent<InAppController>());
    }

    // --- Life icon flight ---

    [Fact]
    public void LifeMoveToTarget_reaches_the_target_at_unit_scale()
    {
        GameObject target = new GameObject("LivesCounter");
        target.transform.position = new Vector3(3, 4, 0);
        GameObject life = new GameObject("Life");
        life.transform.localScale = new Vector3(2, 2, 2);
        life.AddComponent<LifeMoveToTarget>().TargetPos = target.transform;
        Time.deltaTime = 0.3f;
        life.SendMessage("Start");
        Assert.Equal((3f, 4f), (life.transform.position.x, life.transform.position.y));
        Assert.Equal(1f, life.transform.localScale.x);
    }

    // --- Level path line ---

    [Fact]
    public void LineCreator_runs_through_the_levels_in_order_on_the_UI_layer()
    {
        GameObject levels = new GameObject("Levels");
        foreach (int n in new[] { 3, 1, 2 })
        {
            GameObject level = new GameObject("Level (" + n + ")");
            level.transform.position = new Vector3(n, 0, 0);
            level.transform.SetParent(levels.transform);
        }
        GameObject path = new GameObject("Path");
        LineRenderer line = path.AddComponent<LineRenderer>();
        path.AddComponent<LineCreator>().LevelsParent = levels.transform;
        path.SendMessage("Start");
        Assert.Equal(new[] { 1f, 2f, 3f }, Enumerable.Range(0, line.positionCount).Select(i => line.GetPosition(i).x));
        Assert.Equal(("UI", 4), (line.sortingLayerName, line.sortingOrder));
    }

    // --- Camera aim ---

    [Fact]
    public void LookAtEditorCamera_turns_the_main_camera_to_t_and_stays_without_t()
    {
        Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
        GameObject ball = new GameObject("Ball");
        ball.transform.position = new Vector3(10, 0, 10);
        GameObject aim = new GameObject("Aim");
        LookAtEditorCamera look = aim.AddComponent<LookAtEditorCamera>();
        aim.SendMessage("Start");
        aim.SendMessage("Update");
        Assert.Equal(0f, Camera.main.transform.eulerAngles.y);
        look.t = ball.transform;
        aim.SendMessage("Update");
        Assert.Equal(45f, Camera.main.transform.eulerAngles.y, 3);
    }

    // --- Menu toggle button ---

    [Fact]
    public void MainButtonScript_click_shows_every_item_and_the_next_hides_them()
    {
        MainButtonScript button = new GameObject("MainButton").AddComponent<MainButtonScript>();
        button.Items = new[] { new GameObject("Shop"), new GameObject("Options") };
        button.Items[1].SetActive(false);
        button.Click();
        Assert.All(button.Items, item => Assert.True(item.activeSelf));
        button.Click();
        Assert.All(button.Items, item => Assert.False(item.activeSelf));
    }

    // --- Missions set-up ---

    [Fact]
    public void MissionInitializer_sets_up_one_mission_a_frame()
    {
        MissionInitializer initializer = new GameObject("Missions").AddComponent<MissionInitializer>();
        initializer.missions = Enumerable.Range(1, 3).Select(i => new GameObject("Mission " + i).AddComponent<SingleMissionScript>()).ToArray();
        foreach (SingleMissionScript mission in initializer.missions)
            mission.gameObject.SetActive(false);
        var frames = initializer.InitializeMissions();
        frames.MoveNext();
        Assert.Equal(new[] { true, false, false }, initializer.missions.Select(m => m.gameObject.activeSelf));
        initializer.InitializeAll();
        Assert.All(initializer.missions, m => Assert.True(m.gameObject.activeSelf));
    }

    // --- Prefab attribute ---

    [Prefab("Hud", true)]
    class Hud : MonoBehaviour { }

    class BigHud : Hud { }

    [Prefab("Popup")]
    class Popup : MonoBehaviour { }

    [Fact]
    public void PrefabAttribute_reads_back_and_is_inherited()
    {
        PrefabAttribute hud = typeof(Hud).GetCustomAttribute<PrefabAttribute>(true);
        PrefabAttribute big = typeof(BigHud).GetCustomAttribute<PrefabAttribute>(true);
        PrefabAttribute popup = typeof(Popup).GetCustomAttribute<PrefabAttribute>(true);
        Assert.Equal(("Hud", true), (hud.Name, hud.Persistent));
        Assert.Equal(("Hud", true), (big.Name, big.Persistent));
        Assert.Equal(("Popup", false), (popup.Name, popup.Persistent));
    }

    // --- Braking goal net ---

    static (GameObject net, RedFrenador brake) NetScene(RedFrenador.NET_POS position)
    {
        GameObject goal = new GameObject("Goal");
        goal.AddComponent<Rigidbody>().velocity = new Vector3(1, 1, 3);
        GameObject net = new GameObject("Net");
        net.transform.SetParent(goal.transform);
        RedFrenador brake = net.AddComponent<RedFrenador>();
        brake.netPosition = position;
        brake.ghostColliders = new[] { new GameObject("Ghost 1"), new GameObject("Ghost 2") };
        net.SendMessage("Start");
        return (net, brake);
    }

    static Collider Ball(string tag, Vector3 velocity)
    {
        GameObject ball = new GameObject("Ball");
        ball.tag = tag;
        ball.AddComponent<Rigidbody>().velocity = velocity;
        return ball.AddComponent<Collider>();
    }

    [Fact]
    public void RedFrenador_brakes_a_ball_through_the_back_net()
    {
        var (net, brake) = NetScene(RedFrenador.NET_POS.BACK);
        Assert.All(brake.ghostColliders, g => Assert.False(g.activeSelf));
        Collider ball = Ball("Ball", new Vector3(4, 8, 20));
        Rigidbody body = ball.GetComponent<Rigidbody>();
        net.SendMessage("OnTriggerEnter", ball);
        Assert.Equal((2f, 4f, 10f), (body.velocity.x, body.velocity.y, body.velocity.z));
        Assert.All(brake.ghostColliders, g => Assert.True(g.activeSelf));
        net.SendMessage("OnTriggerStay", ball);
        Assert.Equal((2f, 4f, 3f), (body.velocity.x, body.velocity.y, body.velocity.z));
        net.SendMessage("OnTriggerExit", ball);
        Assert.Equal((2f / 3f, 4f / 3f, 1f), (body.velocity.x, body.velocity.y, body.velocity.z));
        Assert.All(brake.ghostColliders, g => Assert.False(g.activeSelf));
    }

    [Fact]
    public void RedFrenador_takes_the_top_and_side_axes_and_ignores_other_colliders()
    {
        Collider ball = Ball("Ball", new Vector3(4, 8, 20));
        NetScene(RedFrenador.NET_POS.TOP).net.SendMessage("OnTriggerStay", ball);
        Assert.Equal(new Vector3(4, 1, 20).ToString(), ball.GetComponent<Rigidbody>().velocity.ToString());
        NetScene(RedFrenador.NET_POS.LEFT).net.SendMessage("OnTriggerStay", ball);
        Assert.Equal(new Vector3(1, 1, 10).ToString(), ball.GetComponent<Rigidbody>().velocity.ToString());

        var (net, brake) = NetScene(RedFrenador.NET_POS.RIGHT);
        Collider player = Ball("Player", new Vector3(4, 8, 20));
        net.SendMessage("OnTriggerEnter", player);
        Assert.All(brake.ghostColliders, g => Assert.False(g.activeSelf));
        brake.ghostColliders[0].SetActive(true);
        net.SendMessage("OnTriggerExit", player);
        Assert.True(brake.ghostColliders[0].activeSelf);
        Assert.Equal(20f, player.GetComponent<Rigidbody>().velocity.z);
    }

    // --- Tutorial phases ---

    static TutorialScript TutorialScene(bool withNew)
    {
        GameObject tutObj = new GameObject("Tutorial");
        tutObj.AddComponent<Animation>();
        TutorialScript tut = tutObj.AddComponent<TutorialScript>();
        tut.goalKeeper = new GameObject("GoalKeeper");
        tut.gradas = new[] { new GameObject("Gradas") };
        tut.buttons = new[] { new GameObject("Pause") };
        tut.superShoot = new GameObject("SuperShoot");
        tut.wallParent = new GameObject("Wall");
        new GameObject("Defender").transform.SetParent(tut.wallParent.transform);
        GameObject fingerObj = new GameObject("Finger");
        fingerObj.AddComponent<RectTransform>().localScale = new Vector3(3, 3, 3);
        tut.finger = fingerObj.AddComponent<Image>();
        tut.fingerPhases = new[] { new Sprite(), new Sprite() };
        tut.phases = new[] { new TutorialScript.Phase { hasGoalKeeper = true, hasGradas = true, hasSuperShoot = true, hasButtons = true, fingerAnimName = "" } };
        if (withNew)
        {
            TutorialScriptNEW tutNew = tutObj.AddComponent<TutorialScriptNEW>();
            tutNew.tutorialText = new GameObject("TutorialText").AddComponent<Text>();
            tutNew.puntos = new GameObject("Puntos");
            tutNew.marcadoresPuntuacion = new GameObject("Marcadores");
            tutNew.marcadoresPuntuacion.SetActive(false);
            tutNew.phases = new[] {
                new TutorialScript.Phase(),
                new TutorialScript.Phase { hasWall = true, hasPoints = false, marcadoresPuntuacion = true, fingerAnimName = "Swipe", shootingPos = new Vector3(0, 0, 20), tutorialText = "Desliza" } };
        }
        return tut;
    }

    [Fact]
    public void TutorialScript_new_tutorial_on_level_one_shows_the_phase()
    {
        TutorialScript tut = TutorialScene(true);
        TutorialScriptNEW tutNew = tut.GetComponent<TutorialScriptNEW>();
        tut.EnableTut(1);
        Assert.Same(tutNew.phases, tut.phases);
        Assert.False(tut.goalKeeper.activeSelf || tut.gradas[0].activeSelf || tut.superShoot.activeSelf || tut.buttons[0].activeSelf);
        Assert.True(tut.wallParent.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(tut.GetComponent<Animation>().IsPlaying("Swipe"));
        Assert.Equal((1f, 1f), (tut.finger.color.a, tut.finger.GetComponent<RectTransform>().localScale.x));
        Assert.Equal(("Desliza", false, true), (tutNew.tutorialText.text, tutNew.puntos.activeSelf, tutNew.marcadoresPuntuacion.activeSelf));
        tut.SwitchSprite(1);
        Assert.Same(tut.fingerPhases[1], tut.finger.sprite);
        Assert.Equal(20f, tut.GetPosition().z);
    }

    [Fact]
    public void TutorialScript_own_phases_other_levels_and_completed_levels()
    {
        TutorialScript own = TutorialScene(false);
        own.tutorial = false;
        LevelManager.LevelInt = 2;
        own.EnableTut(0);
        Assert.True(own.tutorial);
        Assert.True(own.goalKeeper.activeSelf && own.gradas[0].activeSelf && own.buttons[0].activeSelf);
        Assert.False(own.wallParent.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(own.finger.gameObject.activeSelf);

        TutorialScript other = TutorialScene(true);
        other.EnableTut(1);
        Assert.False(other.tutorial);
        Assert.True(other.goalKeeper.activeSelf);
        Assert.Null(other.GetComponent<TutorialScriptNEW>().tutorialText.text);

        LevelManager.LevelInt = 1;
        DataSaver.instance.completedLevels = 1;
        TutorialScript replay = TutorialScene(true);
        replay.EnableTut(1);
        Assert.True(replay.buttons[0].activeSelf);
        Assert.False(replay.goalKeeper.activeSelf);
    }
}
