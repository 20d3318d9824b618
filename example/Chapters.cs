// The four chapters and the Standard Assets demo, built in code in place of Unity's scene files.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Arena sets these and Enemy and Spawner read them, so every scene builder must call Arena
    /// before building enemies. Otherwise these still hold the previous scene's objects, or null.
    /// </summary>
    private static Animator playerAnim;
    private static Collider dagger, spear;
    private static PlayerHealth playerHealth;

    /// <summary>
    /// Registers the four chapter scenes and the demo. The chapter builders differ only in their
    /// enemies, and two of them give Spawner a single enemy as its template.
    /// </summary>
    private static void Chapters()
    {
        Scene("DeathArena", () =>
        {
            Arena();
            foreach (string name in new[] { "Drachen", "Drachen2", "DrachenInAir" }) Enemy<DrachenHealth, DrachenMovement>(name);
        });
        Scene("DragonBoss", () =>
        {
            Arena();
            foreach (string name in new[] { "DragonBossParent", "DragonBossParent2" }) Enemy<DragonBossHealth, DragonBossMovement>(name);
        });
        // Enemy runs as an argument after Arena, so its bindings see this scene's player. The
        // total is read from the static field when the scene is built.
        Scene("DragonoidArmy", () => { Arena(); Spawner(Enemy<DragonoidHealth, DragonoidMovement>("Dragonoid"), DragonoidHealth.totalNumOfDragonoids); });
        Scene("RedSky", () => { Arena(); Spawner(Enemy<RedDragonHealth, RedDragonMovement>("RedDragon"), RedDragonHealth.totalNumOfRedDragons); });
        Scene("Demo", Demo);
    }

    // What every chapter holds: the player with weapons, arrows and shield, the ground and the score.
    private static void Arena()
    {
        GameObject player = Obj("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(10f, 0f, 5f);
        playerHealth = player.AddComponent<PlayerHealth>();
        PlayerActions actions = player.AddComponent<PlayerActions>();
        playerAnim = player.AddComponent<Animator>();
        // This is the player's own collider. The dagger and spear have their colliders on child
        // objects, kept in the static fields for Enemy to bind.
        player.AddComponent<Collider>();
        dagger = Add<Collider>("Dagger", player);
        spear = Add<Collider>("Spear", player);
        foreach (string arrow in new[] { "Arrow", "DivineArrow", "ArcaneArrow", "CrossBowArrow", "DualCrossBowArrow1", "DualCrossBowArrow2" })
        {
            // Each arrow is a root object, not placed under the player, and its collider sits on a
            // child.
            GameObject released = Add<Arrow>(arrow).gameObject;
            // Only the divine and arcane arrows get the Released prefix: "ArcaneArrow" gives
            // "ReleasedArcaneArrowCollider", and "Arrow" gives "ArrowCollider".
            string collider = arrow == "DivineArrow" || arrow == "ArcaneArrow" ? "Released" + arrow + "Collider" : arrow + "Collider";
            Add<Collider>(collider, released);
        }
        Shield shield = Add<Shield>("Shield", player);
        shield.playerActions = actions;
        shield.playerAnim = playerAnim;
        Add<Collider>("Ground");
        // The Text is added before ScoreManager, so the manager finds it on the same object.
        Add<Text>("Score").gameObject.AddComponent<ScoreManager>();
    }

    // An enemy with its flame and hit effect, and its scripts' public fields set as in the Inspector.
    private static GameObject Enemy<THealth, TMovement>(string name) where THealth : MonoBehaviour, new() where TMovement : MonoBehaviour, new()
    {
        GameObject enemy = Obj(name);
        enemy.tag = name;
        enemy.AddComponent<Animator>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Collider>();
        Add<ParticleSystem>("Flame", enemy);
        Add<ParticleSystem>("HitEffect", enemy);
        foreach (MonoBehaviour script in new MonoBehaviour[] { enemy.AddComponent<THealth>(), enemy.AddComponent<TMovement>() })
        {
            // Public fields are matched by type or by name. Each EnemySoundManager field gets its
            // own child sound object named after the field, the three player fields get the values
            // Arena stored, and any other field keeps its default.
            foreach (FieldInfo field in script.GetType().GetFields())
            {
                if (field.FieldType == typeof(EnemySoundManager)) field.SetValue(script, Sound(field.Name, enemy));
                else if (field.Name == "playerAnim") field.SetValue(script, playerAnim);
                else if (field.Name == "daggerCollider") field.SetValue(script, dagger);
                else if (field.Name == "spearCollider") field.SetValue(script, spear);
            }
        }
        // Returned so Spawner can use the enemy as its template.
        return enemy;
    }

    private static void Spawner(GameObject template, int total)
    {
        // The template stays in the scene, but inactive.
        template.SetActive(false);
        EnemyManager manager = Add<EnemyManager>("EnemyManager");
        manager.totalNumOfEnemies = total;
        manager.playerHealth = playerHealth;
        manager.enemy = template;
        manager.spawnPoints = new[] { Obj("SpawnPoint1").transform, Obj("SpawnPoint2").transform };
        manager.spawnPoints[1].position = new Vector3(50f, 0f, 50f);
    }

    /// <summary>
    /// Only the first of the menu's three objects starts active. The timed entries carry delays of
    /// 1, 2, 3 and 5. ActivatedObject starts inactive so its Activate entry has something to
    /// change, and the ReloadLevel entry has no target.
    /// </summary>
    private static void Demo()
    {
        SimpleActivatorMenu menu = Add<SimpleActivatorMenu>("SimpleActivatorMenu");
        menu.camSwitchButton = Add<GUIText>("CamSwitchButton");
        menu.objects = new[] { Obj("FirstObject"), Obj("SecondObject"), Obj("ThirdObject") };
        menu.objects[1].SetActive(false);
        menu.objects[2].SetActive(false);
        TimedObjectActivator activator = Add<TimedObjectActivator>("TimedObjectActivator");
        GameObject activated = Obj("ActivatedObject");
        activated.SetActive(false);
        activator.entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = activated, action = TimedObjectActivator.Action.Activate, delay = 1f },
            new TimedObjectActivator.Entry { target = Obj("DeactivatedObject"), action = TimedObjectActivator.Action.Deactivate, delay = 2f },
            new TimedObjectActivator.Entry { target = Obj("DestroyedObject"), action = TimedObjectActivator.Action.Destroy, delay = 3f },
            new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 5f },
        };
    }
}
