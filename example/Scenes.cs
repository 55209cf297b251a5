/*
 * Load accepts only the four names in Names, installs Build as the engine's scene builder, and has
 * Engine.LoadScene destroy the old objects and call Build. Build first adds the managers every
 * scene shares. It then adds the driving objects for both play scenes and the city missions or
 * off-road levels. Last, it gives every null public reference field of the components created so
 * far a blank object. Each Add sends Awake at once, so static instance fields are set as objects
 * are created; Start runs in creation order on the next frame.
 */
using System;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the game's four scenes in code, as Unity would load them from scene files: the objects
/// and components each scene's jobs use, then a blank placeholder for every other object field
/// the scripts leave to the inspector.
/// </summary>
public static class Scenes
{
    public static readonly string[] Names = { "Home", "garage", "PlayOne", "PlayTwo" };

    public static void Load(string name)
    {
        if (!Names.Contains(name))
            throw new ArgumentException("unknown scene: " + name);

        Engine.SceneBuilder = Build;
        Engine.LoadScene(name);
    }

    static void Build(string name)
    {
        // PlayManager comes first, so its Start opens the saved level before FuelSystem's Start.
        PlayManager manager = Add<PlayManager>("PlayManager");
        Add<UIAnimation>("UIAnimation");
        Add<UnityAdsExample>("UnityAds");
        Add<adMobManager>("AdMob");
        Add<ChartBoostOnE>("Chartboost");
        // Assigned here so it stays active; the placeholder pass would give it a hidden GameObject
        // instead.
        manager.HomeGarage = new GameObject("HomeGarage");

        if (name == "Home")
            Add<SpleshPrompt>("Splash");

        if (name == "PlayOne" || name == "PlayTwo")
            BuildDrive(manager);

        if (name == "PlayOne")
        {
            NewGameManager game = Add<NewGameManager>("NewGameManager");
            // Mission timers rise from 90 s in 30 s steps across both cities. For example, city 1,
            // mission 2 gives 90 + 30 * 5 = 240 s.
            game._gmMissionsLevels = new CityMissions[2];
            for (int city = 0; city < 2; city++)
            {
                game._gmMissionsLevels[city] = new CityMissions { _missions = new MissionDetail[3] };
                for (int mission = 0; mission < 3; mission++)
                    game._gmMissionsLevels[city]._missions[mission] = new MissionDetail { _timers = 90 + 30 * (3 * city + mission) };
            }
        }

        // Runs after BuildDrive and depends on it, because Camera.main needs the camera tagged
        // MainCamera that BuildDrive makes.
        if (name == "PlayTwo")
            BuildOffroad();

        // Engine.Components returns a snapshot, so the components that placeholders add are not
        // filled in turn.
        foreach (Component component in Engine.Components())
            FillPlaceholders(component);
    }

    static void BuildDrive(PlayManager manager)
    {
        Add<FuelSystem>("FuelSystem").FuelInUse = true;
        Add<TImerScript>("TImerScript");

        // Its Collider is the one the enter and leave commands pass as the truck.
        GameObject truck = new GameObject("Truck") { tag = "mainTruck" };
        truck.AddComponent<Collider>();
        manager.playerIns = truck;
        manager.PlayerRB = truck.AddComponent<Rigidbody>();
        manager.Controls = truck.AddComponent<VehicleController>();
        manager.TrailerM = Add<TrailerManager>("TrailerManager");
        manager.TrailerM.HitchPoint = truck.transform;

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<ObliqueFrustum>();
    }

    static void BuildOffroad()
    {
        OffroadManager road = Add<OffroadManager>("OffroadManager");
        road.LDetail = new LevelDetail[20];
        road.LevelSpawn = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            // Each value depends on i alone. Level 0 has its pick-up at (0, 0, 50) and drop at (0,
            // 0, 1000), with 500 cash, 120 s, trailer 0 and "2 KM"; level 4 uses trailer 1.
            road.LDetail[i] = new LevelDetail
            {
                PickPoint = Point("Pick" + i, 100 * i, 50).transform,
                DropPoint = Point("Drop" + i, 100 * i, 1000 + 50 * i).transform,
                Cash = 500 + 100 * i,
                Timer = 120 + 30 * i,
                TimeBonus = 50 * i,
                HealthBonus = 25 * i,
                TrailerNumber = i % 3,
                JobNumber = i,
                Distance = (2 + i) + " KM"
            };
            road.LevelSpawn[i] = Point("Spawn" + i, 100 * i, 0);
        }
        road.DropObject = new GameObject("DropMarker");
        road.PickObject = new GameObject("PickMarker");
        road.PickObjectActive = true;
        road.CameraObject = Camera.main.gameObject;

        GameObject door = new GameObject("Door");
        door.AddComponent<Collider>();
        // One object holds a Collider, the DOTweenAnimation and a TriggerTag aimed at that
        // animation, so an enter or leave command reaches all three.
        door.AddComponent<TriggerTag>().Target = door.AddComponent<DOTweenAnimation>();
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Point(string name, float x, float z)
    {
        GameObject point = new GameObject(name);
        point.transform.position = new Vector3(x, 0, z);
        return point;
    }

    static void FillPlaceholders(Component component)
    {
        // GetFields without flags lists public fields only. Static fields and fields already set,
        // such as those assigned above, are left alone.
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            Type type = field.FieldType;
            if (field.GetValue(component) != null || field.IsStatic)
                continue;

            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                Type element = type.GetElementType();
                // An array gets 3 elements for DOTweenAnimation or fields named Step..., and 20
                // otherwise, each named after the field, for example Panels0 to Panels19.
                bool few = element == typeof(DOTweenAnimation) || field.Name.StartsWith("Step");
                Array items = Array.CreateInstance(element, few ? 3 : 20);
                for (int i = 0; i < items.Length; i++)
                    items.SetValue(Placeholder(element, field.Name + i), i);
                field.SetValue(component, items);
            }
            else if (!type.IsArray && type.IsClass && type != typeof(string))
            {
                field.SetValue(component, Placeholder(type, field.Name));
            }
        }
    }

    // A blank object of the type: a hidden GameObject, a component on a GameObject of its own, a
    // sprite, or a serializable class such as JobReward.
    static object Placeholder(Type type, string name)
    {
        // GameObject placeholders are hidden, but a component placeholder sits on an active object
        // and so also receives OnEnable.
        if (type == typeof(GameObject))
        {
            GameObject blank = new GameObject(name);
            blank.SetActive(false);
            return blank;
        }
        if (typeof(Component).IsAssignableFrom(type))
            return new GameObject(name).AddComponent(type);

        // This needs a public parameterless constructor, which JobReward and Sprite have.
        return Activator.CreateInstance(type);
    }
}
