using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary class="Scenes">
/// the host's part: builds each scene that the scripts load and the resources they use, as the
/// project's scenes and settings would hold them (missing art is left blank)
/// </summary>
public static class Scenes
{
    static readonly AudioClip gunshot = new AudioClip { name = "gunshot" };
    static readonly AudioClip reload = new AudioClip { name = "reload" };
    static GameObject bullet;

    /// <summary function="Register">
    /// registers the layers, the prefabs and a builder for every scene name the scripts load
    /// </summary>
    public static void Register()
    {
        LayerMask.names[8] = "Terrain";

        bullet = Make("Bullet", "Bullet", null, Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f));
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Collider>();
        Resources.Register("Bullet", bullet);

        var capsule = Make("Capsule", "Untagged", null, Vector3.zero, new Vector3(1f, 2f, 1f));
        capsule.AddComponent<Collider>();
        Resources.Register("Capsule", capsule);

        // The enemy's weapon stays unturned where it is made, so its barrel points the bullets
        // along -z, toward the player, from outside the enemy's box.
        var weaponEnnemie = new GameObject("WeaponEnnemie");
        var arme = weaponEnnemie.AddComponent<WeaponEnnemie>();
        arme.gunBarrel = Make("Barrel", "Untagged", weaponEnnemie, new Vector3(0f, -0.4f, -1f)).transform;
        arme.bulletPrefab = bullet;
        arme.audioGun = Sounds(weaponEnnemie);
        Resources.Register("WeaponEnnemiePrefab", weaponEnnemie);

        SceneManager.Register("MainMenu", () => new GameObject("Menu").AddComponent<MainMenu>());
        SceneManager.Register("SettingsMenu", () => new GameObject("Menu").AddComponent<MainMenu>());
        foreach (string screen in new[] { "win", "menuMort", "menu" })
            SceneManager.Register(screen, () => new GameObject("Buttons").AddComponent<SceneLoader>());
        SceneManager.Register("SampleScene", SampleScene);
    }

    /// <summary function="SampleScene">
    /// the game: the ground, the player with its camera, weapon and light, the ammo text, the
    /// terrain logger, the spawner and two enemies, one ahead and one to the right
    /// </summary>
    static void SampleScene()
    {
        var terrain = Make("Terrain", "Untagged", null, new Vector3(0f, -0.5f, 0f), new Vector3(200f, 1f, 200f));
        terrain.layer = 8;
        terrain.AddComponent<Collider>();

        var player = Make("Player", "Player", null, new Vector3(0f, 0.5f, 0f));
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<PlayerController>();

        var camera = Make("Main Camera", "MainCamera", player, new Vector3(0f, 1f, 0f));
        camera.AddComponent<Camera>();

        var weapon = Make("Weapon", "Weapon", camera, new Vector3(0f, -0.3f, 0.5f));
        var arme = weapon.AddComponent<Weapon>();
        // The barrel faces back toward the player, since bullets leave along its -forward.
        arme.gunBarrel = Make("Barrel", "Untagged", weapon, new Vector3(0f, 0f, 0.5f)).transform;
        arme.gunBarrel.localRotation = Quaternion.Euler(0f, 180f, 0f);
        arme.bulletPrefab = bullet;
        arme.fireRate = 0.1f;
        arme.audioGun = Sounds(weapon);

        // Pitched down so that every ray meets the ground or an enemy within 10 units; off at first.
        var spotlight = Make("Spotlight", "spotlight", camera, Vector3.zero);
        spotlight.transform.localRotation = Quaternion.Euler(15f, 0f, 0f);
        spotlight.AddComponent<Light>().enabled = false;
        spotlight.AddComponent<logicLight>();

        var canvas = new GameObject("Canvas");
        canvas.AddComponent<AffichageBalle>().texteBalle = canvas.AddComponent<Text>();
        new GameObject("TerrainCollision").AddComponent<TerrainCollision>();
        new GameObject("Spawner").AddComponent<SpawnerScript>().capsulePrefab = Resources.Load<GameObject>("Capsule");

        Enemy(new Vector3(0f, 1f, 4f));
        Enemy(new Vector3(4f, 1f, 0f));
    }

    static void Enemy(Vector3 position)
    {
        var ennemie = Make("Ennemie", "ennemie", null, position, new Vector3(1f, 2f, 1f));
        ennemie.AddComponent<Rigidbody>();
        ennemie.AddComponent<Collider>();
        ennemie.AddComponent<Ennemie>();
    }

    static GameObject Make(string name, string tag, GameObject parent, Vector3 localPosition, Vector3? localScale = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = localPosition;
        made.transform.localScale = localScale ?? new Vector3(1f, 1f, 1f);
        return made;
    }

    static SoundController Sounds(GameObject weapon)
    {
        weapon.AddComponent<AudioSource>();
        var sons = weapon.AddComponent<SoundController>();
        sons.gunshotSound = gunshot;
        sons.reload = reload;
        return sons;
    }
}
