// The game scene of shared/scene.md, built in code as Unity would load it from the editor. Prefabs are
// kept under an inactive holder, so they take part in no frame and no Find; only their copies do. Art
// and sound are blank placeholders: named sprites and clips.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    static GameObject Add(Transform parent, string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(Transform parent, string name, float x = 0, float y = 0, float z = 0, bool active = true) where T : Component, new()
    {
        return Add(parent, name, x, y, z, active).AddComponent<T>();
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    public static void Build()
    {
        Add<Camera>(null, "Main Camera", 2.07f, 11.97f, -16.91f).gameObject.tag = "MainCamera";
        Transform assets = Add(null, "Prefabs", active: false).transform;

        GameObject canvas = Add(null, "Canvas");
        Manager manager = canvas.AddComponent<Manager>();
        canvas.AddComponent<AudioSource>();
        Transform panel = Add(canvas.transform, "SuccesePanel", active: false).transform;
        Add<Text>(panel, "SucceseTip");
        Add(panel, "NextLevelButton");
        Add<Text>(Add(canvas.transform, "Coin").transform, "Text");
        Add<Text>(canvas.transform, "Level");
        Add<Text>(canvas.transform, "BestMoneyText");
        Add(canvas.transform, "LittleLevelSign");
        Transform start = Add(canvas.transform, "StartPanel").transform;
        manager.Sound_On = Art("Sound_On");
        manager.Sound_Off = Art("Sound_Off");
        manager.TapTic_On = Art("TapTic_On");
        manager.TapTic_Off = Art("TapTic_Off");
        Add<Image>(start, "SoundButton", 0, 700).sprite = manager.Sound_On;
        Add<Image>(start, "TapTicButton", 0, 700).sprite = manager.TapTic_On;
        Add(start, "ReStoreButton", 0, 700);
        Add<Image>(start, "NoAdSucceseTip", active: false).sprite = Art("NoAdSucceseTip");
        Transform die = Add(canvas.transform, "DiePanel", active: false).transform;
        Transform revive = Add(die, "RevivePanel").transform;
        Add<Image>(Add(revive, "GuangGaoButton").transform, "ReviveTip");
        Add<Text>(revive, "LevelCompleteTip");
        Add<Text>(Add(die, "RestartPanel").transform, "DieTip");

        GameObject player = Add(null, "Player", -4.32f, 2.67f, -2.98f);
        player.tag = "Player";
        player.AddComponent<HandCtrl>();
        player.AddComponent<CapsuleCollider>().size = new Vector3(3, 3, 3);
        Transform skin = Add(player.transform, "Skin_01").transform;
        GameObject hand = Add(skin, "Hand", 0, 0, -0.789f);
        hand.AddComponent<BoxCollider>().enabled = false;
        hand.AddComponent<Rigidbody>().isKinematic = true;
        Add(hand.transform, "Money");
        Add(skin, "Clothes", 0, 0, 1.204f);
        Add<AudioSource>(skin, "Blood", active: false);

        Add(Add(null, "SucceseArmAnim", -10.89f, 0.83f, -3.14f).transform, "Skin_01");
        Add<AudioSource>(Add(null, "SucceseEffect").transform, "Effect", active: false);
        Add(null, "AllGetedMoney");
        Add(null, "MoneyTable", -5.24f, 0, 4.39f);
        Add(null, "HandFlyPos", -10, 10, -5);
        Add(null, "Crown");
        Add<ParticleSystem>(null, "DoubleHitEffect");
        Add<FacebookManager>(null, "FacebookManager");

        manager.LittleLevelCount = 2;
        manager.KnifeDownTime = 2;
        manager.MoneyCount = 20;
        manager.AllSound = Enumerable.Range(0, 7).Select(i => new AudioClip { name = "Sound" + i }).ToArray();
        manager.LittleLevelSignPrefab = Add<Image>(assets, "StageSign").gameObject;
        manager.BossLevelSignPrefab = Add<Image>(assets, "BossSign").gameObject;
        manager.GetMoneyTipPrefab = Add<Text>(assets, "GetMoneyTip");
        manager.DoubleHitTipPrefab = Add<Text>(assets, "DoubleHitTip");
        manager.LevelTipText = Add<Text>(assets, "LevelTip");
        GameObject note = Add<MeshRenderer>(assets, "MoneyNote").gameObject;
        note.GetComponent<MeshRenderer>().material = new Material();
        note.AddComponent<Rigidbody>().isKinematic = true;
        note.AddComponent<BoxCollider>();
        manager.MoneyPrefab = note;
        manager.GuillotinePrefab = Guillotine(assets, false);
        manager.GuillotineBossPrefab = Guillotine(assets, true);
        Object.Instantiate(manager.GuillotinePrefab);
    }

    // Blades rest at local y 6 over x 0. A blade's box (2 wide) and the player's (3 wide) meet only
    // while the player is forward of x -2.5 and the blade lower than y 5.17: a held hand is always
    // forward in some frame of a blade's fall, and a hand held back never reaches it.
    static GameObject Guillotine(Transform assets, bool boss)
    {
        GameObject g = Add(assets, boss ? "GuillotineBoss" : "Guillotine");
        GuillotionCtrl ctrl = boss ? g.AddComponent<GuillotineBoss>() : g.AddComponent<GuillotionCtrl>();
        ctrl.GuillotineColors = new Color[] { Color.white, Color.yellow, new Color32(207, 78, 50, 255) };
        ctrl.GuillotineMat = new Material();
        Transform tip = Add(g.transform, "Tip").transform;
        Add<Text>(tip, "RestMoneyCountText");
        Add<Image>(Add(tip, "KnifeDownTip").transform, "KnifeDownTipImage");
        Add<ParticleSystem>(g.transform, "FireStar");
        Add(g.transform, "Blood_Ground");
        Transform stun = Add(Blade(g.transform, "", "Untagged"), "StunEffect", active: false).transform;
        Add<Image>(Add(stun, "StunTip").transform, "StunTimeTip");
        if (boss)
        {
            Blade(g.transform, "_01", "Boss");
            Add(g.transform, "CrownPos", 0, 9, 0);
        }
        return g;
    }

    // The rope, the blade and the wood of one blade; returns the broken wood with its pieces.
    static Transform Blade(Transform g, string suffix, string tag)
    {
        Add<LineRenderer>(g, "Rope_Start" + suffix, 0, 9, 0);
        GameObject knife = Add<AudioSource>(g, "Knife" + suffix, 0, 6, 0).gameObject;
        knife.tag = tag;
        BoxCollider edge = knife.AddComponent<BoxCollider>();
        edge.isTrigger = true;
        edge.size = new Vector3(2, 2, 10);
        Add(knife.transform, "Rope_End", 0, 1, 0);
        Add(knife.transform, "Blood", active: false);
        Add(g, "GoodWood" + suffix);
        Transform wood = Add(g, "BadWood" + suffix, active: false).transform;
        Add(wood, "Piece");
        Add(wood, "Piece");
        return wood;
    }
}
