// The scenes that Unity would load from its scene files, built from the names the scripts look up:
// each script on the object that holds it, public fields set as Unity's inspector would.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // Each entry is a builder that Engine.Load runs after it clears the old objects; Register
        // may run again on every Start, since assigning by key replaces the entry.
        Engine.Scenes["GameStart"] = GameStartScene;
        Engine.Scenes["LevelSelect"] = () => Add<LevelSelect>("LevelSelect");
        Engine.Scenes["Loading"] = LoadingScene;
        Engine.Scenes["Level1"] = RunScene;
        Engine.Scenes["Level2"] = RunScene;
        Engine.Scenes["GameFail"] = GameFailScene;
    }

    /// <summary>
    /// The parent is set first, so x, y and z end up local to it: the parent setter keeps the world
    /// position, and localPosition then overwrites it.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

    static void AddAll<T>(params string[] names) where T : Component, new()
    {
        foreach (string name in names)
            Add<T>(name);
    }

    // The music on Sound itself, each effect on a child of it.
    static void Sound(params string[] effects)
    {
        GameObject sound = Make("Sound");
        // The music source is added before GameSound, so GetComponent<AudioSource> on Sound finds
        // it first, as the tests expect.
        sound.AddComponent<AudioSource>();
        sound.AddComponent<GameSound>();
        foreach (string effect in effects)
            Make(effect, parent: sound).AddComponent<AudioSource>();
    }

    static void GameStartScene()
    {
        GameObject start = Make("GameStart");
        start.AddComponent<GameStart>();
        start.AddComponent<test>();
        // The three boxes wait off screen at y -800; the tests expect an open box at y 0 and a
        // closed one back at -800.
        Make("SettingBox", 0, -800, -2).AddComponent<Setting>();
        Make("ExitBox", 0, -800, -2).AddComponent<ExitConfirm>();
        Make("RankingListBox", 0, -800, -2).AddComponent<RankingList>();
        Sound("SoundClick");
        Make("Bar", -575, -178, 0).AddComponent<setpos>();
        Make("OpenBar", -374, -191, -6);
        // The tests expect the box that is shown to come down from y 450 to y 50.
        foreach (string box in new[] { "About", "Hightest", "StarCount" })
            Make(box, 18, 450, -3);
        AddAll<tk2dTextMesh>("HightestTextMesh", "StarCountTextMesh", "Rank1TextMesh", "Rank2TextMesh", "Rank3TextMesh", "Rank4TextMesh", "Rank5TextMesh");
        AddAll<tk2dSprite>("MusicPlayItem", "EffectPlayItem", "MusicBtn");
        GameObject bg = Make("BG");
        // The background test expects 30 frames of 1/60 s at this speed to move BG2 about 30 units
        // left; BG1 and BG2 sit 800 apart under BG.
        bg.AddComponent<BGControl>().m_moveSpeed = 60;
        Make("BG1", 0, 0, 10, bg);
        Make("BG2", 800, 0, 10, bg);
    }

    static void LoadingScene()
    {
        Add<LoadScene>("Loading");
        Add<tk2dTextMesh>("LoadTextMesh");
        Add<tk2dSprite>("Player");
    }

    static GameObject PickUp(string name, float x, float y, GameObject block)
    {
        // The tag is the name, and the collider gives any Collision built against this object a
        // non-null collider.
        GameObject pickUp = Make(name, x, y, 0, block);
        pickUp.tag = name;
        pickUp.AddComponent<BoxCollider>();
        return pickUp;
    }

    // Prefabs are not in the scene: only their copies are.
    static Transform Prefab(string name)
    {
        // Dropping it from Engine.Objects keeps it out of GameObject.Find and Frame, so its
        // scripts never run; Instantiate's copies are listed because each new GameObject adds
        // itself.
        GameObject prefab = PickUp(name, 0, 0, null);
        Engine.Objects.Remove(prefab);
        return prefab.transform;
    }

    static void RunScene()
    {
        // One set of three prefabs is shared by all nine roads.
        Transform speedUp = Prefab("SpeedUp"), jumpCon = Prefab("JumpCon"), bigger = Prefab("Bigger");
        GameObject map = Make("Map");
        map.AddComponent<MapChange>();
        foreach (string season in new[] { "MapWinter", "MapDryLand", "MapSpring" })
        {
            GameObject seasonMap = Make(season, parent: map);
            seasonMap.AddComponent<MapControl>().nMapCount = 3;
            for (int i = 0; i < 3; i++)
            {
                // Each road waits at (-1000, -1000); road 1 gets difficulty 20, and roads 0 and 2
                // get 10.
                GameObject road = Make("Road" + i, -1000, -1000, 0, seasonMap);
                RoadControl control = road.AddComponent<RoadControl>();
                control.m_difficult = i == 1 ? 20 : 10;
                control.m_SpeedUp = speedUp;
                control.m_JumpCon = jumpCon;
                control.m_Bigger = bigger;
                GameObject block = Make("Block", parent: Make("Ground", parent: Make("Grounds", parent: road)));
                block.AddComponent<BoxCollider>();
                // Pickups sit 400 apart along x, local to the block at the road's origin, so this
                // star starts at (-700, -850, 0) in the world; GameObject.Find returns the first
                // active one made, in MapWinter's Road0.
                GameObject star = PickUp("Star", 300, 150, block);
                star.AddComponent<MeshRenderer>();
                star.AddComponent<star>();
                PickUp("SpeedUp", 700, 150, block);
                PickUp("JumpCon", 1100, 150, block);
                PickUp("Bigger", 1500, 150, block);
                // The enemy's action type alternates with the road: 0, 1, 0.
                PickUp("Enemy", 1900, 40, block).AddComponent<Enemy>().m_nActonType = i % 2;
            }
        }
        foreach (string name in new[] { "SpringPlane", "WinterPlane", "DryLandPlane", "tk2dCamera", "Front", "PlayerShadow" })
            Make(name);
        AddAll<tk2dTextMesh>("SpeedMesh", "StarMesh", "LoseStarCountTextMesh", "AliveTimeDown");
        AddAll<TextMesh>("Text1", "Text2");
        Add<tk2dSpriteAnimator>("PlayerEffect");
        GameObject player = Make("Player", -290, 174, -1);
        player.AddComponent<Player>();
        player.AddComponent<tk2dSpriteAnimator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>().size = new Vector3(60, 80, 1);
        player.AddComponent<MeshRenderer>();
        GameObject bottom = Make("BottomBoard", 0, -400, 0);
        bottom.tag = "BottomBoard";
        bottom.AddComponent<BoxCollider>();
        // AndroidJavaObject's billing answer is sent to the object named LoseMenu.
        Make("LoseMenu", 0, -500, 0).AddComponent<UIControl>();
        Make("PauseBack", 0, 800, -2);
        Make("Restart", 0, -800, -2);
        Make("GoToMainPage", 0, -800, -2);
        Sound("SoundJump", "SoundStar");
    }

    static void GameFailScene()
    {
        GameObject fail = Make("GameFail");
        fail.AddComponent<GameResult>();
        fail.AddComponent<GameOver>();
        Add<tk2dSprite>("ResBack");
        AddAll<tk2dTextMesh>("ScoreTextMesh", "RoadLen");
    }
}
