using UnityEngine;

/// <summary>
/// The game's scenes as the engine would load them from the project's scene files, built in code:
/// 0 the start menu, 1 to 11 one level layout, 12 the cutscene, 13 the ending. Art is blank
/// placeholder textures.
/// </summary>
public static class Scenes {

	public static void Load (int index) {
		if (index == 0) Menu();
		else if (index <= 11) Level();
		else if (index == 12) CutScene();
		else Ending();
	}

	static Texture Blank (string name, int width, int height) {
		return new Texture2D(width, height) { name = name };
	}

	static GameObject MainCamera (float x, float y) {
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(x, y, -15);
		return cam;
	}

	/// <summary>An object at (x, y) with a box collider of the given size.</summary>
	static GameObject Box (string name, float x, float y, float width, float height) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return go;
	}

	static void Menu () {
		MainCamera(0, 0);
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicScr>();
		MenuScr menu = new GameObject("StartMenu").AddComponent<MenuScr>();
		menu.logo = Blank("logo", 512, 256);
		menu.cur = Blank("cursor", 32, 32);
		menu.gs = new GUIStyle();
		menu.gs2 = new GUIStyle();
		menu.gs3 = new GUIStyle();
		menu.gs4 = new GUIStyle();
		menu.cc = "Credits: placeholder";
	}

	/// <summary>A prefab that removes itself after killtime; a sound also has an AudioSource.</summary>
	static Transform Effect (string name, float killtime, bool sound) {
		GameObject go = new GameObject(name);
		go.AddComponent<DestScr>().killtime = killtime;
		if (sound) go.AddComponent<AudioSource>();
		return Engine.Prefab(go).transform;
	}

	/// <summary>
	/// The player starts at x 0 and meets, walking right: gold, a bomb pickup, a rock, spikes, gold,
	/// a cage holding Enemy1 whose left wall is Block2 (its roof can be jumped onto), gold, Enemy5
	/// and the door. Enemy2 starts far off in the top left corner and comes slowly.
	/// </summary>
	static void Level () {
		Transform blood = Effect("Blood", 2, false);
		Transform deadsnd = Effect("DeadSound", 1, true);
		GameObject boomGo = Box("Boom", 0, 0, 3, 3);
		boomGo.GetComponent<Collider>().isTrigger = true;
		boomGo.AddComponent<Rigidbody>().useGravity = false;
		boomGo.AddComponent<Light>().intensity = 8;
		BoomScr boomScr = boomGo.AddComponent<BoomScr>();
		boomScr.killtime = 0.5f;
		boomScr.destblock2 = Effect("Block2Debris", 2, false);
		boomScr.blood = blood;
		boomScr.snd = Effect("BoomSound", 1, true);
		boomScr.deadsnd = deadsnd;
		Transform boom = Engine.Prefab(boomGo).transform;

		GameObject bombGo = Box("Bomb", 0, 0, 0.3f, 0.3f);
		bombGo.tag = "bomb";
		bombGo.AddComponent<Rigidbody>().drag = 1;
		BombScr bombScr = bombGo.AddComponent<BombScr>();
		bombScr.killtime = 2;
		bombScr.boom = boom;
		Rigidbody bomb = Engine.Prefab(bombGo).GetComponent<Rigidbody>();

		GameObject cam = MainCamera(0, 1);
		GameObject lt = new GameObject("lt");
		lt.AddComponent<Light>();
		GameObject hide = new GameObject("hideQuad");
		hide.AddComponent<Renderer>().sharedMaterial = new Material { color = new Color(0, 0, 0, 1) };
		new GameObject("BombText").AddComponent<TextMesh>();
		MenuScrIngame pauseMenu = new GameObject("Menu").AddComponent<MenuScrIngame>();
		pauseMenu.gs4 = new GUIStyle();
		pauseMenu.cur = Blank("cursor", 32, 32);

		GameObject player = Box("3rd Person Controller", 0, 0.5f, 0.5f, 1);
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animation>();
		player.AddComponent<Renderer>();
		ControlScr control = player.AddComponent<ControlScr>();
		control.bomb = bomb;
		control.getgold = Effect("GetGold", 1, false);
		control.bombdead = Effect("DeadFx", 2, false);
		control.boom = boom;
		control.coinsnd = Effect("CoinSound", 1, true);
		control.deadsnd = deadsnd;

		Box("Ground", 12, -0.5f, 66, 1);
		Box("Ceiling", 12, 6.5f, 66, 1);
		Box("Wall", -20.5f, 3, 1, 6);
		Box("Wall", 44.5f, 3, 1, 6);
		Box("Gold", 3, 0.25f, 0.5f, 0.5f).tag = "gold";
		Box("Bombget", 6, 0.25f, 0.5f, 0.5f).AddComponent<Rigidbody>().angularDrag = 2;
		Box("Rock", 10, 0.5f, 1, 1);
		Box("Spikes", 14, 0.15f, 2, 0.3f);
		Box("Gold", 18, 0.25f, 0.5f, 0.5f).tag = "gold";
		Box("Block2", 22, 1.2f, 0.4f, 2.4f);
		Box("Wall", 28, 1.2f, 0.4f, 2.4f);
		Box("Roof", 25, 2.5f, 6.4f, 0.2f);
		GameObject enemy1 = Box("Enemy1", 25, 1.2f, 0.5f, 0.5f);
		enemy1.AddComponent<Rigidbody>().useGravity = false;
		enemy1.AddComponent<Enemy1Scr>().spd = 1.5f;
		Box("Gold", 31, 0.25f, 0.5f, 0.5f).tag = "gold";
		GameObject enemy5 = Box("Enemy5", 36, 0.5f, 0.6f, 1);
		enemy5.AddComponent<Rigidbody>().drag = 1;
		Collider sense = enemy5.AddComponent<Collider>();
		sense.size = new Vector3(3, 2, 1);
		sense.isTrigger = true;
		enemy5.AddComponent<Enemy5Scr>().bomb = bomb;
		Box("Door", 42, 1, 1, 2);
		GameObject enemy2 = Box("Enemy2", -18, 5, 0.6f, 0.6f);
		enemy2.AddComponent<Rigidbody>().useGravity = false;
		enemy2.AddComponent<Enemy2Scr>().spd = 25;

		GameObject shadow = new GameObject("Shadow");
		FollowTransform follow = shadow.AddComponent<FollowTransform>();
		follow.targetTransform = player.transform;
		follow.faceForward = true;
		GameObject plane = new GameObject("WaterPlane");
		plane.transform.position = new Vector3(0, -1, 0);
		cam.AddComponent<ObliqueNear>().plane = plane.transform;
	}

	static void CutScene () {
		MainCamera(0, 0);
		CutSceneScr cut = new GameObject("CutScene").AddComponent<CutSceneScr>();
		cut.i1 = Blank("picture1", 800, 600);
		cut.i2 = Blank("picture2", 800, 600);
		cut.i3 = Blank("picture3", 800, 600);
	}

	static void Ending () {
		MainCamera(0, 0);
		new GameObject("End").AddComponent<END>().gs = new GUIStyle();
	}
}
