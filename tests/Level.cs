using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A level scene as the Unity editor would make one, built from the game's level components with
/// the animations their scripts wait for.
/// </summary>
public static class Level
{
    /// <summary>Registers a level: Universe with its camera, a Junior, a Senior and the given extras.</summary>
    public static void Register(string name, int pops = 1, bool cookie = false, Action extras = null)
    {
        Engine.RegisterScene(name, () =>
        {
            GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
            cameraObject.AddComponent<Camera>();
            cameraObject.AddComponent<LevelCamera>();
            new GameObject("Universe").AddComponent<Universe>().mainCamera = cameraObject.GetComponent<Camera>();
            new GameObject("CountOfPops").AddComponent<CountOfPops>().countOfPop = pops;
            Monster("Monster", new Vector3(0, 2));

            Junior junior = Body<Junior>("Junior", new Vector3(0, 1), ("state", -1, "DoLose"));
            junior.animator = junior.GetComponent<Animator>();
            junior.burstWings_fx = new GameObject("wings_fx");
            junior.gameObject.AddComponent<CheckStates>();

            Senior senior = Body<Senior>("Senior", Vector3.zero, ("state", 3, "DoWin"));
            senior.animator = senior.GetComponent<Animator>();
            senior.gameObject.AddComponent<CheckStates>();
            senior.hat = Child("hat", senior.transform);
            senior.senior = Child("senior", senior.transform);
            senior.senior.AddComponent<BoxCollider2D>();

            if (cookie)
            {
                Cookie c = Body<Cookie>("Cookie", new Vector3(2, 2), ("state", 1, null));
                c.animator = c.GetComponent<Animator>();
                c.cookies = Enumerable.Range(1, 5).Select(i => new Sprite { name = "cookie_" + i }).ToList();
                c.gameObject.AddComponent<SpriteRenderer>();
                c.gameObject.AddComponent<MoveObjectByPoints>();
                c.GetComponent<Collider2D>().isTrigger = true;
            }
            if (extras != null) extras();
        });
    }

    public static Monster Monster(string name, Vector3 position)
    {
        Monster monster = Body<Monster>(name, position, ("state", 3, "DoCloud"));
        monster.animator = monster.GetComponent<Animator>();
        monster.burst_fx = new GameObject("burst_fx");
        return monster;
    }

    /// <summary>An object with a body, a box collider and an animator whose state sends the event.</summary>
    public static T Body<T>(string name, Vector3 position, params (string parameter, int value, string function)[] events) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        RuntimeAnimatorController controller = new RuntimeAnimatorController();
        foreach (var e in events)
            controller.AddState(e.parameter, e.value, e.function == null ? Scenes.Clip("idle", 0.5f) : Scenes.Clip(e.function, 0.5f, Scenes.At(e.function, 0.3f)));
        go.AddComponent<Animator>().runtimeAnimatorController = controller;
        return go.AddComponent<T>();
    }

    public static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>A new run of the game that starts the level (with its next one registered) from its button.</summary>
    public static void Begin(int pops = 1, bool cookie = false, Action extras = null, int stage = 1, int level = 1)
    {
        Play.Start();
        Register("Level_" + stage + "_" + level, pops, cookie, extras);
        Register("Level_" + stage + "_" + (level + 1));
        Start(stage, level);
    }

    public static void Tap(string name) { Get<Transform>(name).SendMessage("OnMouseDown"); }

    /// <summary>Opens the levels menu of the stage and starts the level with its button, as the player does.</summary>
    public static void Start(int stage, int level)
    {
        GameManager.instance.currentStage = stage;
        Play.Menus.GetLevelMenu().Show();
        Play.Wait(0.6f);
        Play.Find<LevelButton>(level.ToString()).BT_StartLevel();
        Play.Wait(1.5f);
    }

    public static T Get<T>(string name = null) where T : Component { return Play.Find<T>(name); }

    public static void Touch(string a, string b)
    {
        Physics2D.BeginContact(Get<Collider2D>(a), Get<Collider2D>(b));
    }
}
