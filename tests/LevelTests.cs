/*
 * Plays one level at a time as the engine delivers it. Each test starts a level with a set number
 * of pops and an optional callback that adds extra objects. It then sends taps by object name, or
 * starts contacts between named colliders, and advances the simulated clock with Play.Wait.
 * Finally it checks visibility, animator "state" integers, body velocities and forces, the tap
 * counter on the game menu, and saved counters or achievement steps. The static helpers read the
 * game menu and achievements in the same way for every test.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>Playing a level started from its level button, with taps and contacts as the engine delivers them.</summary>
public class LevelTests
{
    static void StartLevel(int pops = 1, System.Action extras = null) { Level.Begin(pops, false, extras); }

    static void Tap(string name) { Level.Tap(name); }

    static GameMenu Game { get { return (GameMenu)Play.Menus.gameMenu; } }

    static int Steps(string id)
    {
        IAchievement[] loaded = null;
        // The callback has to run before this method returns, because the next line reads loaded
        // straight away and a null array would make OfType throw.
        Social.LoadAchievements(a => loaded = a);
        PlayGamesAchievement found = loaded.OfType<PlayGamesAchievement>().FirstOrDefault(a => a.id == id);
        // An achievement that is not found counts as zero steps, so a check for 0 cannot tell
        // "never advanced" from "not loaded".
        return found == null ? 0 : found.currentSteps;
    }

    [Fact]
    public void TappingAMonsterBurstsItAndCountsThePop()
    {
        // With two pops the counter starts at "2", so the single tap below must leave "1".
        StartLevel(pops: 2);
        Assert.Equal("2", Game.iconTapText.text);
        Tap("Monster");
        Play.Wait(0.5f);
        // The tapped monster is deactivated rather than destroyed, so Get still finds it and can
        // read activeSelf.
        Assert.False(Level.Get<Transform>("Monster").gameObject.activeSelf);
        Assert.NotNull(Level.Get<Transform>("burst_fx(Clone)"));
        Assert.Equal("1", Game.iconTapText.text);
        Assert.True(Universe.instance.firstTap);
        // One tap advances both of these achievements by exactly one step.
        Assert.Equal(1, Steps("YOUR_ACHIEVEMENT_ID_1"));
        Assert.Equal(1, Steps("YOUR_ACHIEVEMENT_ID_3"));
    }

    [Fact]
    public void IceMonstersStonesAndHatsOnlySound()
    {
        // Each object is built by hand, with the components the taps reach, so that all three
        // kinds can be tapped in one level.
        StartLevel(extras: () =>
        {
            Level.Monster("Ice", Vector3.zero).isIce = true;
            Stone stone = new GameObject("Stone").AddComponent<Stone>();
            // Stone reads its animator from this field, so the field is set to a component on the
            // same object.
            stone.animator = stone.gameObject.AddComponent<Animator>();
            new GameObject("Hat").AddComponent<Hat>();
        });
        foreach (string name in new[] { "Ice", "Stone", "Hat" }) Tap(name);
        Play.Wait(0.5f);
        Assert.True(Level.Get<Transform>("Ice").gameObject.activeSelf);
        // An ice monster survives the tap and its animator goes to state 5 instead.
        Assert.Equal(5, Level.Get<Monster>("Ice").animator.GetInteger("state"));
        // Each of the three taps plays one tap-by-other sound. None of them uses the single pop,
        // so the counter stays at "1".
        Assert.Equal(3, Engine.Objects().Count(g => g.name == "sound_tapByOther"));
        Assert.Equal("1", Game.iconTapText.text);
    }

    [Fact]
    public void AFlyingJuniorDropsWhenTapped()
    {
        StartLevel(extras: () => Object.FindObjectOfType<Junior>().isFly = true);
        Rigidbody2D body = Level.Get<Rigidbody2D>("Junior");
        // A flying Junior is held kinematic until it is tapped. Tapping turns physics on, resets
        // its state to 0 and uses the level's only pop.
        Assert.True(body.isKinematic);
        Tap("Junior");
        Assert.False(body.isKinematic);
        Assert.Equal(0, Level.Get<Junior>().animator.GetInteger("state"));
        Assert.Equal("0", Game.iconTapText.text);
    }

    [Fact]
    public void AnElevatorSwitchesOnTapAndCarriesWhatStandsOnIt()
    {
        StartLevel(extras: () =>
        {
            Elevator elevator = Level.Body<Elevator>("Elevator", Vector3.zero);
            elevator.animator = elevator.GetComponent<Animator>();
            Level.Body<Monocle>("Monocle", Vector3.zero);
        });
        // Junior and Monocle both stand on the elevator before the tap, so both are carried once
        // it switches.
        Level.Touch("Junior", "Elevator");
        Level.Touch("Monocle", "Elevator");
        Play.Wait(0.1f);
        // Before the switch the elevator carries Junior at -2 on x. After the tap, state 1
        // reverses the carry to +2 for each body still touching it.
        Assert.Equal(-2f, Level.Get<Rigidbody2D>("Junior").velocity.x);
        Tap("Elevator");
        Play.Wait(0.1f);
        Assert.Equal(1, Level.Get<Elevator>().animator.GetInteger("state"));
        Assert.Equal(2f, Level.Get<Rigidbody2D>("Junior").velocity.x);
        Assert.Equal(2f, Level.Get<Rigidbody2D>("Monocle").velocity.x);
        // Ending the contact and zeroing the velocity shows that Junior is no longer driven,
        // because the elevator only pushes bodies that are in contact with it.
        Physics2D.EndContact(Level.Get<Collider2D>("Junior"), Level.Get<Collider2D>("Elevator"));
        Level.Get<Rigidbody2D>("Junior").velocity = Vector2.zero;
        Play.Wait(0.1f);
        Assert.Equal(0f, Level.Get<Rigidbody2D>("Junior").velocity.x);
    }

    [Fact]
    public void TutorialsFollowTheTaps()
    {
        StartLevel(pops: 3, extras: () =>
        {
            GameObject hint = new GameObject("hint");
            hint.AddComponent<Animator>();
            // tutorialQue 1 marks this monster as the second tutorial step, and its hint object is
            // the one hidden once it is tapped.
            Level.Monster("Second", Vector3.zero).tutorialQue = 1;
            Object.FindObjectsOfType<Monster>().First(m => m.name == "Second").tutorial = hint;
            Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
            tutorial.sprites.Add(new GameObject("arrow"));
            tutorial.sprites[0].AddComponent<SpriteRenderer>();
            TutorialHand hand = new GameObject("Hand").AddComponent<TutorialHand>();
            hand.animator = hand.gameObject.AddComponent<Animator>();
        });
        Tap("Monster");
        Play.Wait(1f);
        // After the first tap the tutorial arrow fades to an alpha below 0.01 within one second.
        Assert.True(Level.Get<SpriteRenderer>("arrow").color.a < 0.01f);
        Tap("Second");
        Play.Wait(0.1f);
        Assert.False(Level.Get<Transform>("hint").gameObject.activeInHierarchy);
        // The hand moves on only when NextState is called, which brings its animator to state 1.
        Level.Get<TutorialHand>().NextState();
        Assert.Equal(1, Level.Get<TutorialHand>().animator.GetInteger("state"));
    }

    [Fact]
    public void SpikesKillJuniorAndRestartTheLevelWithEnergyDeducted()
    {
        StartLevel(extras: () => Level.Body<Spike>("Spike", Vector3.zero));
        int energy = Progress.Energy;
        Level.Touch("Junior", "Spike");
        // Monster touching the spike leaves the "spiked" counter at 1, so only Junior's contact
        // counts.
        Level.Touch("Monster", "Spike");
        Assert.Equal(1, Progress.GetCounter("spiked"));
        Assert.NotEmpty(Level.Get<Rigidbody2D>("Junior").addedForces);
        // After one second the level has restarted. The restart count is 1, one energy has been
        // taken, a fresh Universe exists without the lose flag, and the counter shows the original
        // single pop again.
        Play.Wait(1f);
        Assert.Equal(1, GameManager.instance.countOfRestarts);
        Assert.Equal(energy - 1, Progress.Energy);
        Assert.NotNull(Level.Get<Universe>());
        Assert.False(Universe.instance.isLose);
        Assert.Equal("1", Game.iconTapText.text);
    }

    [Fact]
    public void TheDeadLineCountsAFallAndKillsJenny()
    {
        StartLevel(extras: () =>
        {
            new GameObject("DeadLine").AddComponent<SpriteRenderer>().gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            Level.Get<Transform>("DeadLine").gameObject.AddComponent<DeadLine>();
            Jenny jenny = Level.Body<Jenny>("Jenny", Vector3.zero);
            jenny.animator = jenny.GetComponent<Animator>();
        });
        // The dead line is invisible when the level starts, with its sprite alpha at 0.
        Assert.Equal(0f, Level.Get<SpriteRenderer>("DeadLine").color.a);
        Level.Touch("Jenny", "DeadLine");
        // Jenny crossing the line sets her animator to -1. Junior crossing it increments
        // "junior_dropdown" and sets the Universe's isDoings flag.
        Assert.Equal(-1, Level.Get<Jenny>().animator.GetInteger("state"));
        Level.Touch("Junior", "DeadLine");
        Assert.Equal(1, Progress.GetCounter("junior_dropdown"));
        Assert.True(Universe.instance.isDoings);
    }

    [Fact]
    public void PortalsJumpersButtonsAndPathsMoveThings()
    {
        StartLevel(extras: () =>
        {
            GameObject exit = new GameObject("Exit");
            exit.transform.position = new Vector3(5, 5);
            Portal portal = Level.Body<Portal>("Portal", Vector3.zero);
            portal.nextPortal = exit;
            portal.GetComponent<Collider2D>().isTrigger = true;
            Level.Monster("Jumper", Vector3.zero).gameObject.tag = "jumper";
            // The checker on Junior is what makes contact with the object tagged "jumper" launch
            // it.
            Object.FindObjectOfType<Junior>().gameObject.AddComponent<JumperChecker>();
            ButtonPhysic button = Level.Body<ButtonPhysic>("Button", Vector3.zero);
            button.colorButton = ButtonPhysic.BColor.Blue;
            button.GetComponent<Collider2D>().isTrigger = true;
            Level.Body<DoorPhysic>("BlueDoor", Vector3.zero).colorDoor = ButtonPhysic.BColor.Blue;
            Level.Body<DoorPhysic>("RedDoor", Vector3.zero).colorDoor = ButtonPhysic.BColor.Red;
            MoveObjectByPoints mover = Level.Body<MoveObjectByPoints>("Mover", Vector3.zero);
            mover.points.Add(new GameObject("point"));
            mover.points[0].transform.position = new Vector3(1, 0);
        });
        Level.Touch("Monster", "Portal");
        // The portal moves the monster to its exit at (5,5), so x becomes 5.
        Assert.Equal(5f, Level.Get<Transform>("Monster").position.x);

        Level.Touch("Junior", "Jumper");
        Play.Wait(0.05f);
        Assert.Equal(2, Level.Get<Monster>("Jumper").animator.GetInteger("state"));
        // Junior's last added force has a y of 55, checked to two decimals, and the jumper shows
        // animator state 2.
        Assert.Equal(55f, Level.Get<Rigidbody2D>("Junior").addedForces.Last().y, 2);

        Level.Touch("Monster", "Button");
        // Two bodies press the blue button at once. Only the blue door opens to state 1, and the
        // red door stays at 0.
        Level.Touch("Senior", "Button");
        Play.Wait(0.1f);
        Assert.Equal(1, Level.Get<Animator>("BlueDoor").GetInteger("state"));
        Assert.Equal(0, Level.Get<Animator>("RedDoor").GetInteger("state"));
        Physics2D.EndContact(Level.Get<Collider2D>("Monster"), Level.Get<Collider2D>("Button"));
        Play.Wait(0.1f);
        // The blue door stays open after Monster leaves, because Senior is still on the button.
        Assert.Equal(1, Level.Get<Animator>("BlueDoor").GetInteger("state"));

        // The mover hides its path point, which here lies at x = 1.
        Assert.False(Level.Get<Transform>("point").gameObject.activeSelf);
        List<float> path = new List<float>();
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Frame();
            path.Add(Level.Get<Transform>("Mover").position.x);
        }
        // Over 60 frames the mover reaches about x = 1 (between 0.9 and 1.2) and also comes back
        // near 0. This shows that it goes to the point and returns.
        Assert.True(path.Max() > 0.9f && path.Max() < 1.2f && path.Min() < 0.1f);
    }
}
