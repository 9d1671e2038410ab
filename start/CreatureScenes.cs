using Synobex;
using UnityEngine;

/// <summary>
/// The creatures a level holds, each built as its scene data would be: its objects, their art as
/// blank renderers and clips, and the fields its inspector sets. Each is built inactive and woken
/// whole, so it can be added to a level that is already running.
/// </summary>
public static partial class Scenes
{
	/// <summary>An eel swimming between two points at the speed, with its detector 3.5 ahead.</summary>
	public static Eel BuildEel(Vector3 pointA, Vector3 pointB, float speed)
	{
		var go = Inactive("Eel", pointA);
		var eel = go.AddComponent<Eel>();
		eel.triggerType = TriggerType.OnEveryEnter;
		eel.speed = speed;
		eel.myCollider = Box(go, new Vector2(1.5f, .5f), true);
		eel.rootTranslation = go.transform;
		eel.rootRotation = Child(go, "Model").transform;
		eel.animator = eel.rootRotation.gameObject.AddComponent<Animator>();
		eel.shockAnimation = Flipbook(go, "Shock", 3);
		eel.pointA = Marker("PointA", pointA);
		eel.pointB = Marker("PointB", pointB);
		var detector = Child(go, "Detector").AddComponent<Trigger>();
		detector.triggerType = TriggerType.OnEveryEnter;
		Box(detector.gameObject, new Vector2(1, 3), true);
		eel.detector = detector;
		go.SetActive(true);
		return eel;
	}

	/// <summary>A deep-sea fish whose bite reaches a little in front of it (left), and the detector,
	/// further left, that tells it the eel is coming.</summary>
	public static DeepSeaFish BuildDeepSeaFish(Vector3 at, Eel eel)
	{
		var go = Inactive("DeepSeaFish", at);
		var fish = go.AddComponent<DeepSeaFish>();
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		fish.seaFishAnim = Anim(go, "Idle", "Attack", "Chew");
		fish.blinkAnim = Anim(Child(go, "Eye"), "Idle", "Blink", "Close");
		fish.colliderA = Box(Child(go, "ColliderA"), new Vector2(1.5f, 2), true);
		fish.colliderA.offset = new Vector2(-.5f, 0);
		fish.colliderB = Box(Child(go, "ColliderB"), new Vector2(1, 2), true);
		fish.eel = eel;
		fish.eelCollider = eel.myCollider;
		var detector = Inactive("DetectorEel", at + new Vector3(-3, 0, 0)).AddComponent<Trigger>();
		detector.condition = TriggerCondition.SpecificObject;
		detector.specificObject = eel.gameObject;
		detector.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(detector.gameObject, new Vector2(1, 8), true);
		fish.detectorEel = detector;
		detector.gameObject.SetActive(true);
		go.SetActive(true);
		return fish;
	}

	/// <summary>A water spider hanging at the point, its pin 8 below, striking at a player whose wheel
	/// is inside the zone; the bed it aims at lies under the zone.</summary>
	public static WaterSpider BuildWaterSpider(Vector3 at, Vector2 zoneMin, Vector2 zoneMax)
	{
		var go = Inactive("WaterSpider", at);
		var spider = go.AddComponent<WaterSpider>();
		spider.spiderRoot = Child(go, "SpiderRoot").transform;
		spider.animator = spider.spiderRoot.gameObject.AddComponent<Animator>();
		var pin = Child(spider.spiderRoot.gameObject, "Pin");
		pin.transform.localPosition = new Vector3(0, -8, 0);
		spider.pinCollider = Box(pin, new Vector2(.3f, .6f), true);
		pin.AddComponent<WaterSpider_Tip>().waterSpider = spider;
		spider.spiderTongue = Child(spider.spiderRoot.gameObject, "Tongue").AddComponent<MeshRenderer>();
		spider.robotTarget = Child(go, "RobotTarget").transform;
		spider.groundTarget_Left = Marker("GroundTarget_Left", new Vector3(zoneMin.x, zoneMin.y, 0));
		spider.groundTarget_Right = Marker("GroundTarget_Right", new Vector3(zoneMax.x, zoneMin.y, 0));
		spider.playerGate = Marker("PlayerGate", new Vector3(zoneMax.x, 0, 0));
		spider.minZone = spider.minZoneY = Marker("MinZone", zoneMin);
		spider.maxZone = spider.maxZoneY = Marker("MaxZone", zoneMax);
		Block(new Vector2(zoneMin.x - 2, -.1f), new Vector2(zoneMax.x + 2, 0)).layer = Globals.layer_Blob;
		go.SetActive(true);
		return spider;
	}

	/// <summary>A mole beetle buried at the point, head up, its pin 4.72 above its root, ambushing a
	/// player whose wheel is inside the zone.</summary>
	public static MoleBeetle BuildMoleBeetle(Vector3 at, Vector2 zoneMin, Vector2 zoneMax)
	{
		var go = Inactive("MoleBeetle", at);
		var beetle = go.AddComponent<MoleBeetle>();
		beetle.moleRoot = Child(go, "MoleRoot").transform;
		beetle.moleRoot.eulerAngles = new Vector3(0, 0, 180);
		beetle.pin = Child(beetle.moleRoot.gameObject, "Pin").transform;
		beetle.pin.localPosition = new Vector3(0, -4.716756f, 0);
		beetle.robotTarget = Child(go, "RobotTarget").transform;
		beetle.beetleAnim = Anim(beetle.moleRoot.gameObject, "Idle", "Attack");
		beetle.minZone = beetle.minZoneY = Marker("MinZone", zoneMin);
		beetle.maxZone = beetle.maxZoneY = Marker("MaxZone", zoneMax);
		go.SetActive(true);
		return beetle;
	}

	/// <summary>A floating sponge at the point, with a body to stand on 0.25 above its pivot, and the
	/// wind it blows over the area.</summary>
	public static FloatingSponge BuildFloatingSponge(Vector3 at, Vector2 windMin, Vector2 windMax, Vector2 windForce)
	{
		var go = Inactive("FloatingSponge", at);
		var sponge = go.AddComponent<FloatingSponge>();
		Box(go, new Vector2(1.6f, 1.2f), true);
		var body = Child(go, "Body");
		body.layer = Globals.layer_Static;
		Box(body, new Vector2(1.5f, .5f), false);
		sponge.spongeAnim = Anim(go, "Idle", "Attack", "Blow");
		var wind = Child(go, "Wind");
		wind.transform.position = (windMin + windMax) / 2;
		Box(wind, windMax - windMin, true);
		sponge.wind = wind.AddComponent<Physic2D_Effector_Wind>();
		sponge.wind.force = windForce;
		sponge.windAnimation = Flipbook(wind, "WindAnimation", 4);
		go.SetActive(true);
		return sponge;
	}

	/// <summary>A lighthouse high above the point, its beam and flashes, and the zone (on x) where a
	/// player draws its fire.</summary>
	public static Trigger_LightHouse BuildLightHouse(Vector3 at, float zoneMinX, float zoneMaxX)
	{
		var go = Inactive("LightHouse", at + new Vector3(0, 25, 0));
		var lightHouse = go.AddComponent<LightHouse>();
		lightHouse.burstLightHouse = Flipbook(go, "BurstLightHouse", 3);
		lightHouse.rayMove = Child(go, "RayMove");
		lightHouse.burstGround = Flipbook(lightHouse.rayMove, "BurstGround", 3);
		lightHouse.raysFlash = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			lightHouse.raysFlash[i] = Child(lightHouse.rayMove, "RayFlash_" + i);
			lightHouse.raysFlash[i].AddComponent<MeshRenderer>();
			lightHouse.raysFlash[i].SetActive(false);
		}
		var ray = Child(lightHouse.rayMove, "Ray");
		ray.AddComponent<MeshRenderer>();
		Box(ray, new Vector2(1, 20), true).offset = new Vector2(0, 10);
		ray.AddComponent<Trigger_HurtPlayer>().hurtType = HurtType.Lighthouse;
		ray.SetActive(false);
		lightHouse.rays = new[] { ray };

		var zone = Child(go, "Trigger_LightHouse").AddComponent<Trigger_LightHouse>();
		zone.lightHouse = lightHouse;
		zone.minZone = Marker("MinZone", new Vector3(zoneMinX, at.y, 0));
		zone.maxZone = Marker("MaxZone", new Vector3(zoneMaxX, at.y, 0));
		go.SetActive(true);
		return zone;
	}

	/// <summary>A light-trap plant at the point, its death zone in front, and its magnet over the
	/// circle where it pulls in light bugs (at most capacity, each for snapDuration while it times
	/// them).</summary>
	public static LightTrapPlant BuildLightTrapPlant(Vector3 at, Vector3 magnetAt, float radius, int capacity, float snapDuration)
	{
		var go = Inactive("LightTrapPlant", at);
		var plant = go.AddComponent<LightTrapPlant>();
		plant.deathZone = Child(go, "DeathZone");
		Box(plant.deathZone, new Vector2(1, 2), true).offset = new Vector2(0, 1);
		plant.deathZone.AddComponent<Trigger_HurtPlayer>().hurtType = HurtType.Electricity;
		var magnet = Child(go, "Magnet");
		magnet.transform.position = magnetAt;
		var circle = magnet.AddComponent<CircleCollider2D>();
		circle.isTrigger = true;
		circle.radius = radius;
		plant.magnet = magnet.AddComponent<Magnet>();
		plant.magnet.maxCapacity = capacity;
		plant.magnet.snapDuration = snapDuration;
		go.SetActive(true);
		return plant;
	}

	/// <summary>A pool of magnet fliers (Magnet_Slave): a small trigger body that bobs, flaps, and
	/// shows its light while a master holds it.</summary>
	public static SpawnPool BuildFlierPool(string name)
	{
		var prefab = new GameObject("Flier");
		prefab.SetActive(false);
		var slave = prefab.AddComponent<Magnet_Slave>();
		prefab.AddComponent<Rigidbody2D>().isKinematic = true;
		prefab.AddComponent<CircleCollider2D>().isTrigger = true;
		prefab.GetComponent<CircleCollider2D>().radius = .15f;
		slave.osccilate = prefab.AddComponent<Oscillate>();
		slave.flapAnim = prefab.AddComponent<Animation>();
		slave.flapAnim.clip = new AnimationClip { name = "Flap", wrapMode = WrapMode.Loop, length = .4f };
		slave.onMagnetVisual = Child(prefab, "OnMagnet").AddComponent<MeshRenderer>();
		slave.useMagnetVisual = true;
		return Pool(name, slave);
	}

	/// <summary>A pool of light bugs (LightBug) that a Magnet pulls in.</summary>
	public static SpawnPool BuildLightBugPool(string name)
	{
		var prefab = new GameObject("LightBug");
		prefab.SetActive(false);
		var bug = prefab.AddComponent<LightBug>();
		prefab.AddComponent<Rigidbody2D>().isKinematic = true;
		prefab.AddComponent<CircleCollider2D>().isTrigger = true;
		prefab.GetComponent<CircleCollider2D>().radius = .15f;
		prefab.AddComponent<MagnetAttracted>();
		prefab.AddComponent<MeshRenderer>();
		return Pool(name, bug);
	}

	static SpawnPool Pool(string name, Spawnable prefab)
	{
		var pool = new GameObject(name).AddComponent<SpawnPool>();
		pool.prefab = prefab;
		pool.preloadCount = 4;
		prefab.transform.SetParent(pool.transform, false);
		return pool;
	}

	/// <summary>A magnet master: a trigger circle tagged Magnet.</summary>
	public static Magnet_Master BuildMagnetMaster(string name, Vector3 at, float radius, int priority, int slaveMax, float detachTimer)
	{
		var go = Inactive(name, at);
		go.tag = "Magnet";
		var circle = go.AddComponent<CircleCollider2D>();
		circle.isTrigger = true;
		circle.radius = radius;
		var master = go.AddComponent<Magnet_Master>();
		master.priority = priority;
		master.slaveMax = slaveMax;
		master.detachCountdown = detachTimer > 0;
		master.detachTimer = detachTimer;
		go.SetActive(true);
		return master;
	}

	/// <summary>A spawner over the area that stirs up bugs from the pool around a player who comes
	/// in, while the pool has at most limit out.</summary>
	public static Trigger_Spawner BuildSpawner(Vector2 min, Vector2 max, SpawnPool pool, int limit)
	{
		var go = Inactive("Spawner", (min + max) / 2);
		var spawner = go.AddComponent<Trigger_Spawner>();
		spawner.triggerType = TriggerType.OnEveryEnter;
		spawner.spawnPool = pool;
		spawner.spawnLimit = limit;
		Box(go, max - min, true);
		go.SetActive(true);
		return spawner;
	}

	public static DeSpawner BuildDeSpawner(Vector2 min, Vector2 max)
	{
		var go = Inactive("DeSpawner", (min + max) / 2);
		Box(go, max - min, true);
		var despawner = go.AddComponent<DeSpawner>();
		go.SetActive(true);
		return despawner;
	}

	static GameObject Inactive(string name, Vector3 at)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = at;
		return go;
	}

	static Transform Marker(string name, Vector3 at)
	{
		var marker = new GameObject(name).transform;
		marker.position = at;
		return marker;
	}

	static BoxCollider2D Box(GameObject go, Vector2 size, bool trigger)
	{
		var box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>An Animation holding one-second clips of those names; Idle loops.</summary>
	static Animation Anim(GameObject go, params string[] clips)
	{
		var anim = go.AddComponent<Animation>();
		foreach (var clip in clips) {
			anim.AddClip(new AnimationClip { name = clip, wrapMode = clip == "Idle" ? WrapMode.Loop : WrapMode.Once }, clip);
		}
		return anim;
	}

	/// <summary>A flip-book of that many frames, each a renderer of its own.</summary>
	static MeshAnimator Flipbook(GameObject parent, string name, int frames)
	{
		var go = Child(parent, name);
		var flipbook = go.AddComponent<MeshAnimator>();
		flipbook.movementType = MovementType.BounceLoop;
		flipbook.renderers = new Renderer[frames];
		for (int i = 0; i < frames; i++) {
			flipbook.renderers[i] = Child(go, "Frame_" + i).AddComponent<MeshRenderer>();
		}
		return flipbook;
	}
}
