/*
 * Checks the bubble shooter: firing, landing on the grid, colour pops and falling bubbles, level
 * end, extra shots from the chick and popups, obstacle bounces, the rotating level and
 * decorations. Scene resets the static shared state in CommonDataBubble, sets the camera and
 * pointer, and places bubbles by row and column before a first frame builds the grid, shooter and
 * next bubble. Tests fire through StartFire or the monkey's animation events, run time, and read
 * the grid, labels, physics and one-shot sounds.
 */
using System.Linq;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BubbleShooterTests : EngineTest
{
    // The play area is 480 x 800 around the origin; the shooter sits at (0, -319), the camera over it.
    static readonly Vector3 ShooterAt = new Vector3(0, -319, 0);

    /// <summary>
    /// The AudioManager singleton's AudioSource records every PlayOneShot, so tests read the sounds
    /// played from it.
    /// </summary>
    static AudioSource Sounds
    {
        get { return Singleton<AudioManager>.Instance.GetComponent<AudioSource>(); }
    }

    /// <summary>
    /// Each clip is 0.1 s long and named, so played sounds can be compared by name.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return EngineHost.CreateAudioClip(name, 0.1f);
    }

    // The scene: the Controller with its shots label and hidden five-shot effect, the monkey, the level's
    // bubbles under level (or the Controller).
    static BubbleManager Scene(int shots, Transform level, params (int row, int col, Bubble.Type type)[] bubbles)
    {
        // These statics persist across tests in the same process, so each scene resets them.
        GameData.Sound_state = true;
        CommonDataBubble.current_bull_number = shots;
        CommonDataBubble._shootbullType = null;
        CommonDataBubble.game_is_end = false;
        Camera camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = ShooterAt;
        EngineHost.MousePosition = new Vector3(640, 460, 0);
        BubbleManager manager = Add<BubbleManager>("Controller");
        manager.ShootBallNumber = Add<UILabel>("Shots");
        manager.fiveshooteffect = new GameObject("Five");
        manager.fiveshooteffect.SetActive(false);
        Add<Sprite_Animation>("Monkey").gameObject.AddComponent<Animator>();
        foreach ((int row, int col, Bubble.Type type) in bubbles)
        {
            Bubble bubble = Add<Bubble>("Bubble");
            bubble.row = row;
            bubble.col = col;
            bubble.type = type;
            // A round level's bubbles must be its children, so that they turn with it.
            bubble.transform.parent = level != null ? level : manager.transform;
        }
        // The first frame lets the manager build the grid and load _shooter and _next.
        EngineHost.Frame();
        return manager;
    }

    static void Near(float expected, float actual)
    {
        // Half a unit either way absorbs float drift in positions.
        Assert.InRange(actual, expected - 0.5f, expected + 0.5f);
    }

    [Fact]
    public void AnimationEventsFireTheShotAndLoadTheNextBubbleASecondLater()
    {
        BubbleManager manager = Scene(3, null);
        Sprite_Animation monkey = Object.FindObjectOfType<Sprite_Animation>();
        monkey.clip_left = Clip("left");
        monkey.clip_middle = Clip("middle");
        Bubble shot = manager._shooter;
        Bubble next = manager._next;
        Assert.Equal("3", manager.ShootBallNumber.text);
        Assert.True(shot.isShooter);

        // The monkey's events run in the animation's order: left aim, begin, then the middle
        // release that fires.
        monkey.Shoot_left();
        monkey.Shoot_begin();
        monkey.Shoot_middle();

        Assert.Null(manager._shooter);
        Assert.False(manager.ball_is_fire);
        Assert.Equal("2", manager.ShootBallNumber.text);
        // Only the left clip appears, though clip_middle is set.
        Assert.Equal(new[] { "left" }, Sounds.playedOneShots.Select(c => c.name));

        // 1.1 s lets the shot land and the next bubble be loaded a second after the shot.
        EngineHost.Run(1.1f);
        // Straight up into the empty grid: the shot takes the top row's cell nearest to it.
        Assert.Same(shot, manager._grid.Get(0, 5));
        Assert.False(shot.isShooter);
        // Cell (0,5) sits at about (-9, 379).
        Near(-9, shot.transform.position.x);
        Near(379, shot.transform.position.y);
        Assert.Same(next, manager._shooter);
        // The former next bubble has moved down to the shooter's height.
        Near(ShooterAt.y, next.transform.position.y);
        Assert.NotNull(manager._next);
        Assert.False(monkey._begin);
        Assert.False(CommonDataBubble.game_is_end);
    }

    // The shot lands at (1,5), under (0,5) and (0,6); (1,6) hangs from (0,6) and the shot alone.
    [Theory]
    [InlineData(Bubble.Type.BlueA, true)]
    [InlineData(Bubble.Type.RedA, false)]
    public void ThreeOfTheShotsColourPopAndWhatHungFromThemDrops(Bubble.Type right, bool pops)
    {
        // A blue shot at (1,5) plus blue (0,5) makes three only when (0,6) is blue too.
        BubbleManager manager = Scene(2, null, (0, 5, Bubble.Type.BlueA), (0, 6, right), (1, 6, Bubble.Type.RedA));
        Bubble shot = manager._shooter;
        shot.type = Bubble.Type.BlueA;
        Bubble hanging = manager._grid.Get(1, 6);

        manager.StartFire();
        EngineHost.Run(1.1f);

        // Destroyed objects compare equal to null, so this checks the popped shot is gone.
        Assert.Equal(pops, shot == null);
        Assert.Equal(pops, manager._grid.Get(1, 5) == null);
        Assert.Equal(pops, manager._grid.Get(0, 5) == null);
        Assert.Equal(pops, manager._grid.Get(0, 6) == null);
        // With (0,6) and the shot gone, (1,6) has nothing above it and gets a FallEffect.
        Assert.Equal(pops, hanging.GetComponent<FallEffect>() != null);
        Assert.Equal(pops, manager._grid.Get(1, 6) == null);
    }

    // The last shot either clears the grid or lands with bubbles left; the monkey's event then hides
    // the five-shot effect.
    [Theory]
    [InlineData(Bubble.Type.BlueA, true, "win")]
    [InlineData(Bubble.Type.RedA, false, "faild")]
    public void TheLevelEndsWonWhenClearedAndLostWhenTheShotsRunOut(Bubble.Type right, bool won, string state)
    {
        BubbleManager manager = Scene(1, null, (0, 5, Bubble.Type.BlueA), (0, 6, right));
        manager._shooter.type = Bubble.Type.BlueA;
        Sprite_Animation monkey = Object.FindObjectOfType<Sprite_Animation>();
        monkey.clip_win = Clip("win");
        monkey.clip_faild = Clip("faild");

        manager.StartFire();
        EngineHost.Run(1.1f);

        // With one shot, the level ends on this shot either way; clearing the grid decides the
        // win.
        Assert.True(CommonDataBubble.game_is_end);
        Assert.Equal(won, CommonDataBubble.game_win_or_lose);
        // The five-shot effect stays shown until the monkey's end event hides it.
        Assert.True(manager.fiveshooteffect.activeSelf);
        Assert.Equal(state, monkey.GetComponent<Animator>().lastPlayedState);
        if (won)
            monkey.Shoot_win();
        else
            monkey.Shoot_faild();
        Assert.False(manager.fiveshooteffect.activeSelf);
        Assert.Equal(state, Sounds.playedOneShots.Last().name);
    }

    [Fact]
    public void ChickGivesAShotOneCallInThreeAndItReloadsTheEmptyShooter()
    {
        // No shots, so the shooter starts empty.
        BubbleManager manager = Scene(0, null);
        PetChickControl chick = Add<PetChickControl>("Chick");
        chick.anima = chick.gameObject.AddComponent<Animator>();
        chick.clip1 = Clip("cheep1");
        chick.clip2 = Clip("cheep2");
        chick.numberChick = new GameObject("NumberChick");
        chick.numberChick.AddComponent<NumberChick>();
        chick.numberChick.SetActive(false);
        Assert.Null(manager._shooter);

        // 300 calls at one in three expect about 100 gifts; 80 to 120 allows for chance.
        for (int i = 0; i < 300; i++)
        {
            chick.GiveBubble();
        }
        NumberChick[] given = Object.FindObjectsOfType(typeof(NumberChick)).Cast<NumberChick>().ToArray();
        Assert.InRange(given.Length, 80, 120);
        // Every gift plays exactly one cheep.
        Assert.Equal(given.Length, Sounds.playedOneShots.Count);
        // ani_tag is 1 right after a gift and back to 0 within 0.6 s.
        Assert.Equal(1, chick.anima.GetInteger("ani_tag"));
        EngineHost.Run(0.6f);
        Assert.Equal(0, chick.anima.GetInteger("ani_tag"));

        // One gift lifts the count from 0 to 1, loading the shooter but leaving next empty.
        given[0].setNumber();
        Assert.Equal(1, CommonDataBubble.current_bull_number);
        Assert.NotNull(manager._shooter);
        Assert.Null(manager._next);
        Assert.Equal("1", manager.ShootBallNumber.text);
        EngineHost.Run(0.2f);
        Assert.True(given[0] == null);
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(5, false)]
    public void PopUpNumberRefreshesTheShotsAndReloadsOnlyWhenThreeAreNew(int shots, bool reloads)
    {
        BubbleManager manager = Scene(0, null);
        // Set after Scene, so the label still reads the 0 the scene started with.
        CommonDataBubble.current_bull_number = shots;
        GameObject popup = new GameObject("PopNumber");
        UILabel label = popup.AddComponent<UILabel>();
        label.text = "3";
        DOTweenPath path = popup.AddComponent<DOTweenPath>();
        path.waypoints.Add(new Vector3(-100, 0, 0));
        EditPopNumber number = popup.AddComponent<EditPopNumber>();
        number.myTween = path;
        number.label = label;

        EngineHost.Run(0.6f);
        // Part-way through, the popup has grown to between 1.8 and 2 times its scale.
        Assert.InRange(popup.transform.localScale.x, 1.8f, 2f);
        // The label is only refreshed when the popup finishes.
        Assert.Equal("0", manager.ShootBallNumber.text);
        EngineHost.Run(0.5f);

        Assert.True(popup == null);
        Assert.Equal(shots.ToString(), manager.ShootBallNumber.text);
        // With 3 shots the shooter and next are loaded; with 5 both stay empty.
        Assert.Equal(reloads, manager._shooter != null);
        Assert.Equal(reloads, manager._next != null);
    }

    /// <summary>
    /// Reflecting d = (0, 100) as d - 2(d·n)n: for n = (0, -1), d·n = -100 gives (0, -100); for n =
    /// (-0.707, -0.707), d·n = -70.71 gives (0,100) + 141.42n = (-100, 0).
    /// </summary>
    [Theory]
    [InlineData(false, 0f, -1f, 0f, -100f)]
    [InlineData(true, -0.70710677f, -0.70710677f, -100f, 0f)]
    public void ObstacleReflectsTheShotAboutItsNormal(bool windmill, float nx, float ny, float x, float y)
    {
        BubbleManager manager = Scene(1, null);
        GameObject obstacle = new GameObject("Obstacle");
        AudioClip bomb = Clip("bomb");
        if (windmill)
        {
            obstacle.AddComponent<WindmillControl>().bomb = bomb;
        }
        else
        {
            obstacle.AddComponent<ShcemeCollider>().bomb = bomb;
        }
        Bubble shot = manager._shooter;
        manager.StartFire();
        // Two frames carry the shot from -319 to about -231.
        EngineHost.Frame();
        EngineHost.Frame();
        Vector3 hitAt = shot.transform.position;
        Near(-231, hitAt.y);

        // Run from (0, -319) to the contact (0, -219): (0, 100) in, reflected.
        EngineHost.CollisionEnter2D(obstacle, new Collision2D(shot.gameObject, new ContactPoint2D(new Vector2(0, -219), new Vector2(nx, ny))));
        Near(x, manager.PositionOfCollider.x);
        Near(y, manager.PositionOfCollider.y);
        // The obstacle's bomb clip plays exactly once on impact.
        Assert.Equal(bomb, Sounds.playedOneShots.Single());

        EngineHost.Frame();
        Assert.False(shot.isCollision);
        Near(hitAt.y, manager.BouncePosition.y);
        // One frame after the bounce, the shot has moved 0.44 of the reflected vector; for the
        // plain obstacle that is y -231 - 44 = -275.
        Near(hitAt.x + x * 0.44f, shot.transform.position.x);
        Near(hitAt.y + y * 0.44f, shot.transform.position.y);
    }

    [Theory]
    [InlineData(1, 0, true, true)]
    [InlineData(0, 0, true, false)]
    [InlineData(0, 2, false, false)]
    public void TouchedColouredBubbleIsClearedAndWhatHungFromItFalls(int row, int col, bool cleared, bool drops)
    {
        // (1,0) hangs from (0,0) and (0,1), and (2,0) from (1,0) alone; (0,2) is a special bubble.
        BubbleManager manager = Scene(0, null, (0, 0, Bubble.Type.BlueA), (0, 1, Bubble.Type.BlueA),
            (0, 2, Bubble.Type.RainbowRow), (1, 0, Bubble.Type.RedA), (1, 1, Bubble.Type.RedA), (2, 0, Bubble.Type.BlueA));
        GameObject obstacle = new GameObject("Obstacle");
        // This obstacle has no bomb clip; only the touched bubble matters here.
        obstacle.AddComponent<ShcemeCollider>();
        EngineHost.Frame();
        Bubble touched = manager._grid.Get(row, col);
        Bubble low = manager._grid.Get(2, 0);

        // The touched bubble, not the shot, hits the obstacle.
        EngineHost.CollisionEnter2D(obstacle, new Collision2D(touched.gameObject));
        EngineHost.Run(0.1f);

        // Row (1,0): it goes and (2,0) falls; row (0,0): it goes but (1,0) still hangs from (0,1),
        // so (2,0) stays; the special (0,2) is not cleared.
        Assert.Equal(cleared, touched == null);
        Assert.Equal(cleared, manager._grid.Get(row, col) == null);
        Assert.Equal(drops, manager._grid.Get(2, 0) == null);
        Assert.Equal(drops, low.GetComponent<FallEffect>() != null);
        // (1,1) hangs from (0,1) in every case and stays.
        Assert.NotNull(manager._grid.Get(1, 1));
        if (drops)
        {
            Rigidbody2D body = low.GetComponent<Rigidbody2D>();
            // A falling bubble leaves its parent, gets gravity 60 and a sideways velocity within
            // ±500, and is destroyed within 2 s.
            Assert.Equal(60f, body.gravityScale);
            Assert.InRange(body.velocity.x, -500f, 499f);
            Assert.Null(low.transform.parent);
            EngineHost.Run(2f);
            Assert.True(low == null);
        }
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(1, false)]
    public void RoundLevelTurnsTowardTheShotAndPopsWhatLeavesThePlayArea(int gameType, bool turns)
    {
        // Type 4 makes the level turn; type 1 keeps it still.
        CommonDataBubble.current_game_type = gameType;
        PoolManager.Pools.Create("poolBall");
        RoundedLevel level = Add<RoundedLevel>("Level");
        // Two bubbles at the centre; (0,10) sits near the right edge with (1,9) hanging from it.
        BubbleManager manager = Scene(1, level.transform, (10, 5, Bubble.Type.BlueA), (11, 5, Bubble.Type.RedA),
            (0, 10, Bubble.Type.RedA), (1, 9, Bubble.Type.BlueA));
        Bubble edge = manager._grid.Get(0, 10);
        Bubble hanging = manager._grid.Get(1, 9);
        Bubble shot = manager._shooter;

        manager.StartFire();
        // Two seconds cover the shot's flight, the turn and any pops.
        EngineHost.Run(2f);

        // Straight up, the shot stops under the centre; the level turns clockwise toward a third of the
        // shot's slant (3.62°) and stops once Quaternion == holds (within 0.16°).
        Assert.Same(shot, manager._grid.Get(12, 5));
        Assert.Same(level.transform, shot.transform.parent);
        // Stopping 0.16° short of 3.62° leaves a turn of 3.46°, so z reads 360 - 3.46 = 356.54.
        Assert.Equal(turns, Mathf.Abs(level.transform.rotation.eulerAngles.z - 356.54f) < 0.05f);
        // Once turned, the edge bubble has left the play area and popped, and (1,9) falls.
        Assert.Equal(turns, edge == null);
        Assert.Equal(turns, hanging.GetComponent<FallEffect>() != null);
        Assert.Equal(turns, manager._grid.Get(1, 9) == null);
        // The centre bubbles stay in every case.
        Assert.NotNull(manager._grid.Get(10, 5));
        Assert.NotNull(manager._grid.Get(11, 5));
    }

    [Fact]
    public void DecorationsSwingFlyHideAndGo()
    {
        LevelEffect swing = Add<LevelEffect>("Flower");
        EngineHost.Frame();
        TweenRotation tween = swing.GetComponent<TweenRotation>();
        // The swing tween starts off, is on by 3 s, and off again by 7.1 s.
        Assert.False(tween.enabled);
        EngineHost.Run(3f);
        Assert.True(tween.enabled);
        EngineHost.Run(4.1f);
        Assert.False(tween.enabled);

        TheBeesPath bee = Add<TheBeesPath>("Bee");
        Animator body = Add<Animator>("shenti");
        body.transform.parent = bee.transform;
        bee.path_one = new[] { new Vector3(10, 0, 0) };
        bee.path_two = new[] { new Vector3(20, 0, 0) };
        bee.path_three = new[] { new Vector3(30, 0, 0) };
        bee.path_four = new[] { new Vector3(40, 0, 0) };
        bee.path_five = new[] { new Vector3(50, 0, 0) };
        // By 7.1 s the bee has reached its first path point, x 10, and its body plays the blink
        // state.
        EngineHost.Run(7.1f);
        Near(10, bee.transform.position.x);
        Assert.Equal("mifeng_zhayan_Animation", body.lastPlayedState);
        EngineHost.Run(7f);
        // The bee's x scale flips to -95 by 14.1 s and back to 95 by 23.1 s.
        Assert.Equal(-95f, bee.transform.localScale.x);
        EngineHost.Run(9f);
        Assert.Equal(95f, bee.transform.localScale.x);

        EndAnimationAction panel = Add<EndAnimationAction>("EndPanel");
        Image image = panel.gameObject.AddComponent<Image>();
        cloudMoveControl cloud = Add<cloudMoveControl>("Cloud");
        EngineHost.Frame();
        image.enabled = false;
        // The panel only closes while its Image is enabled.
        panel.closeAnimationPanel();
        Assert.True(panel.gameObject.activeSelf);
        image.enabled = true;
        panel.closeAnimationPanel();
        Assert.False(panel.gameObject.activeSelf);

        cloud.DestroySelf();
        // DestroySelf removes the cloud between 0.9 and 1.1 s later.
        EngineHost.Run(0.9f);
        Assert.True(cloud != null);
        EngineHost.Run(0.2f);
        Assert.True(cloud == null);
    }
}
