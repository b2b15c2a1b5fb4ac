// The host's part: what a Unity scene and the engine loop would do for each script, and no more.
// It creates the objects a scene would hold, sends the engine's messages through the stand-in in
// stubs/, and prints one line a script with what it computed.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Time.deltaTime = 0.1f;

// Bezier curve
Vector3 p0 = new Vector3(0, 0, 0), p1 = new Vector3(1, 2, 0), p2 = new Vector3(2, 0, 0);
Console.WriteLine($"Bezier: point at t 0.5 {Bezier.GetPoint(p0, p1, p2, 0.5f)}, at t 1.5 {Bezier.GetPoint(p0, p1, p2, 1.5f)}; tangent at t 0 {Bezier.GetFirstDerivative(p0, p1, p2, 0f)}, at t 1.5 {Bezier.GetFirstDerivative(p0, p1, p2, 1.5f)}");

// CSV sheet
CsvSheet sheet = new CsvSheet("nombre,club\n\"Ruiz, Ana\",Betis\n");
Console.WriteLine($"CSV sheet: {sheet.Count} rows; row 2 has {sheet[1].Count} fields: [{sheet[1][0]}] [{sheet[1][1]}]");

// Customization spin: the camera carries the script, the player model stands in front of it.
GameObject camObj = new GameObject("Main Camera");
camObj.transform.position = new Vector3(0, 0, -10);
Camera.main = camObj.AddComponent<Camera>();
CustomizationRotation spin = camObj.AddComponent<CustomizationRotation>();
GameObject model = new GameObject("Player");
spin.player = model.transform;
spin.inputCollider = model.AddComponent<Collider>();
spin.inputCollider.extents = new Vector3(50, 100, 1);
spin.accelerationRate = 5;
spin.deccelerationRate = 100;
camObj.SendMessage("Start");
Frame(camObj, true, false, false, 0);
Frame(camObj, false, true, false, 10);
float released = model.transform.eulerAngles.y;
Frame(camObj, false, false, true, 10);
for (int i = 0; i < 5; i++)
    Frame(camObj, false, false, false, 10);
float coasted = model.transform.eulerAngles.y;
Frame(camObj, true, false, false, 500);
Frame(camObj, false, true, false, 520);
Console.WriteLine($"Customization spin: yaw {released} after the drag, {coasted} after coasting; a press off the model leaves it at {model.transform.eulerAngles.y}");

// Fade out
GameObject fx = new GameObject("Fx");
fx.AddComponent<MeshRenderer>().sharedMaterial = new Material();
fx.AddComponent<FadeOut>();
fx.SetActive(false);
fx.SendMessage("Awake");
fx.SetActive(true);
Console.WriteLine($"Fade out: _TintColor alpha {fx.GetComponent<MeshRenderer>().sharedMaterial.GetColor("_TintColor").a:0.###}, active {fx.activeSelf}");

// Facebook friends list, with one entry without id and one picture (Luis's) that cannot be fetched
string png = Path.Combine(Path.GetTempPath(), "friend.png");
File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAADCAAAAACcgYFdAAAADUlEQVR42mNoaGAAIwANiQMB6UHnOwAAAABJRU5ErkJggg=="));
MonoBehaviour menu = new GameObject("FriendsMenu").AddComponent<MonoBehaviour>();
FriendsManager friends = new FriendsManager();
friends.ParseFriends("{\"data\":[{\"id\":\"1\",\"first_name\":\"Ana\"},{\"first_name\":\"SinId\"},{\"id\":\"2\",\"first_name\":\"Luis\"},{\"id\":\"3\",\"first_name\":\"Marta\"},"
    + "{\"id\":\"4\",\"first_name\":\"Pablo\"},{\"id\":\"5\",\"first_name\":\"Sara\"},{\"id\":\"6\",\"first_name\":\"Diego\"},{\"id\":\"7\",\"first_name\":\"Lucia\"}]}");
string rounds = "";
for (int round = 0; round < 3; round++)
{
    if (round > 0)
        friends.PrepareToLoadMoreFriends();
    friends.FillFriendList();
    rounds += $"{friends.CurrentLoadedFriends()} (more {friends.HasMoreFriends()}) ";
}
string names = string.Join(",", Enumerable.Range(0, friends.Count()).Select(i => friends.GetFriendName(i) + "#" + friends.GetFriendId(i)));
for (int i = 0; i < friends.Count(); i++)
{
    friends.SetFriendId(100 + i);
    menu.StartCoroutine(friends.FriendPicture(new Uri(i == 1 ? png + ".missing" : png).AbsoluteUri));
}
friends.FriendDataNotFound(0);
friends.GetFriendPicture(0, out Texture2D failed);
friends.GetFriendPicture(1, out Texture2D fetched);
string afterRemoval = $"{friends.Count()} left, {friends.GetFriendName(0)} DB id {friends.GetFriendDBID(0)} picture {failed.width}x{failed.height}, {friends.GetFriendName(1)} DB id {friends.GetFriendDBID(1)} picture {fetched.width}x{fetched.height}";
friends.CleanFriends();
Console.WriteLine($"Friends list: {names}; rounds loaded {rounds}; after Ana not found {afterRemoval}; after CleanFriends {friends.Count()} friends, {friends.CurrentLoadedFriends()} loaded");

// Saved player data
GamePersistentData data = new GamePersistentData();
data.Coins = -5;
data.XSueldo = -1.5f;
data.Entrenador = 130;
data.Aficion = 60;
data.Potencia = 130;
Console.WriteLine($"Saved player data: Coins {data.Coins}, XSueldo {data.XSueldo}, Entrenador {data.Entrenador}, Aficion {data.Aficion}, Liderazgo {data.Liderazgo}, Potencia {data.Potencia} (stored {data.potencia})");

// In-app controller
GameObject store = new GameObject("InApp");
store.AddComponent<InAppController>();
store.SendMessage("Start");
Console.WriteLine($"In-app controller: attached {store.GetComponent<InAppController>() != null}, started with nothing more to do");

// Life icon flight
GameObject lifeTarget = new GameObject("LivesCounter");
lifeTarget.transform.position = new Vector3(3, 4, 0);
GameObject life = new GameObject("Life");
life.transform.localScale = new Vector3(2, 2, 2);
life.AddComponent<LifeMoveToTarget>().TargetPos = lifeTarget.transform;
life.SendMessage("Start");
Console.WriteLine($"Life icon flight: position {life.transform.position}, scale {life.transform.localScale}");

// Level path line, the children added out of order
GameObject levels = new GameObject("Levels");
foreach (int n in new[] { 3, 1, 2 })
{
    GameObject level = new GameObject("Level (" + n + ")");
    level.transform.position = new Vector3(n, n * 2, 0);
    level.transform.SetParent(levels.transform);
}
GameObject path = new GameObject("Path");
LineRenderer line = path.AddComponent<LineRenderer>();
path.AddComponent<LineCreator>().LevelsParent = levels.transform;
path.SendMessage("Start");
Console.WriteLine($"Level path line: {string.Join(" ", Enumerable.Range(0, line.positionCount).Select(line.GetPosition))} on layer {line.sortingLayerName}, order {line.sortingOrder}");

// Camera aim
GameObject aimTarget = new GameObject("Ball");
aimTarget.transform.position = new Vector3(10, 5, 0);
GameObject aim = new GameObject("Aim");
aim.AddComponent<LookAtEditorCamera>().t = aimTarget.transform;
aim.SendMessage("Start");
aim.SendMessage("Update");
Console.WriteLine($"Camera aim: main camera angles {Camera.main.transform.eulerAngles}");

// Menu toggle button
MainButtonScript menuButton = new GameObject("MainButton").AddComponent<MainButtonScript>();
menuButton.Items = new[] { new GameObject("Shop"), new GameObject("Options"), new GameObject("Missions") };
menuButton.Click();
string shown = string.Join(",", menuButton.Items.Select(item => item.activeSelf));
menuButton.Click();
Console.WriteLine($"Menu toggle button: first Click {shown}; second Click {string.Join(",", menuButton.Items.Select(item => item.activeSelf))}");

// Missions set-up
MissionInitializer missions = new GameObject("Missions").AddComponent<MissionInitializer>();
missions.missions = Enumerable.Range(1, 3).Select(i => new GameObject("Mission " + i).AddComponent<SingleMissionScript>()).ToArray();
foreach (SingleMissionScript mission in missions.missions)
    mission.gameObject.SetActive(false);
missions.InitializeAll();
Console.WriteLine($"Missions set-up: active {string.Join(",", missions.missions.Select(m => m.gameObject.activeSelf))}");

// Prefab attribute
Console.WriteLine("Prefab attribute: " + string.Join("; ", new[] { typeof(Hud), typeof(BigHud), typeof(Popup) }.Select(type =>
{
    PrefabAttribute prefab = type.GetCustomAttribute<PrefabAttribute>(true);
    return $"{type.Name} -> {prefab.Name}, persistent {prefab.Persistent}";
})));

// Braking goal net: the back net under the moving goal, a ball passing through it
GameObject goal = new GameObject("Goal");
goal.AddComponent<Rigidbody>().velocity = new Vector3(1, 1, 3);
GameObject net = new GameObject("NetBack");
net.transform.SetParent(goal.transform);
RedFrenador brake = net.AddComponent<RedFrenador>();
brake.netPosition = RedFrenador.NET_POS.BACK;
brake.ghostColliders = new[] { new GameObject("Ghost 1"), new GameObject("Ghost 2") };
net.SendMessage("Start");
GameObject ball = new GameObject("Ball");
ball.tag = "Ball";
Rigidbody ballBody = ball.AddComponent<Rigidbody>();
ballBody.velocity = new Vector3(4, 8, 20);
Collider ballCollider = ball.AddComponent<Collider>();
net.SendMessage("OnTriggerEnter", ballCollider);
string entered = $"{ballBody.velocity} ghosts {brake.ghostColliders[0].activeSelf}";
net.SendMessage("OnTriggerStay", ballCollider);
Vector3 stayed = ballBody.velocity;
net.SendMessage("OnTriggerExit", ballCollider);
Console.WriteLine($"Braking goal net: enter {entered}, stay {stayed}, exit {ballBody.velocity} ghosts {brake.ghostColliders[0].activeSelf}");

// Tutorial phases, with TutorialScriptNEW beside TutorialScript on level 1
GameObject tutObj = new GameObject("Tutorial");
tutObj.AddComponent<Animation>();
TutorialScript tut = tutObj.AddComponent<TutorialScript>();
TutorialScriptNEW tutNew = tutObj.AddComponent<TutorialScriptNEW>();
tut.goalKeeper = new GameObject("GoalKeeper");
tut.gradas = new[] { new GameObject("Gradas") };
tut.buttons = new[] { new GameObject("Pause") };
tut.superShoot = new GameObject("SuperShoot");
tut.wallParent = new GameObject("Wall");
new GameObject("Defender").transform.SetParent(tut.wallParent.transform);
GameObject fingerObj = new GameObject("Finger");
fingerObj.AddComponent<RectTransform>();
tut.finger = fingerObj.AddComponent<Image>();
tut.fingerPhases = new[] { new Sprite(), new Sprite() };
tutNew.tutorialText = new GameObject("TutorialText").AddComponent<Text>();
tutNew.puntos = new GameObject("Puntos");
tutNew.marcadoresPuntuacion = new GameObject("Marcadores");
tutNew.phases = new[] { new TutorialScript.Phase { hasWall = true, hasPoints = false, marcadoresPuntuacion = true, fingerAnimName = "Swipe", shootingPos = new Vector3(0, 0, 20), tutorialText = "Desliza para chutar" } };
tut.EnableTut(0);
tut.SwitchSprite(1);
Console.WriteLine($"Tutorial phases: keeper {tut.goalKeeper.activeSelf}, stands {tut.gradas[0].activeSelf}, super shot {tut.superShoot.activeSelf}, buttons {tut.buttons[0].activeSelf}, wall {tut.wallParent.transform.GetChild(0).gameObject.activeSelf}, "
    + $"finger playing Swipe {tutObj.GetComponent<Animation>().IsPlaying("Swipe")}, text \"{tutNew.tutorialText.text}\", points {tutNew.puntos.activeSelf}, markers {tutNew.marcadoresPuntuacion.activeSelf}, "
    + $"sprite {Array.IndexOf(tut.fingerPhases, tut.finger.sprite)}, shooting position {tut.GetPosition()}");

// One frame: the fire button pressed this frame, held, released, and the pointer at (x, 0).
static void Frame(GameObject target, bool down, bool held, bool up, float x)
{
    Input.SetFrame("Fire1", down, held, up, new Vector2(x, 0));
    target.SendMessage("Update");
}

[Prefab("Hud", true)]
class Hud : MonoBehaviour { }

class BigHud : Hud { }

[Prefab("Popup")]
class Popup : MonoBehaviour { }
