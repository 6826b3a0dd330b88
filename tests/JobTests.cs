/*
 * Each test builds the scene through Game, drives it with text commands such as frames, press,
 * touch, grasp, point, slider and move, then checks scene objects, script fields or the captured
 * console log. Most tests begin from Game.Started, which is already past the start screen. They
 * wait with Until for results whose timing depends on spawning, chasing and overlaps, so each wait
 * has a frame limit and fails the test instead of hanging. The scene lives in static state that
 * all tests share, so each test makes its own Game. The last two tests build no scene and check an
 * item parser and the network message types directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Leap.Unity;
using Leap.Unity.Interaction;
using ProBuilder2.Common;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played through the host's scene and commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartDropsThePlatformAndBeginsTheGame()
    {
        var game = new Game();
        // This test starts from a bare Game, not Game.Started, so the state before Start can be
        // read. Two frames give the scene time to set up, after which the player stands at 3.37
        // and the right hand cannot be found yet.
        game.Do("frames 2");
        Transform platform = Game.Find("StartPlatform");
        Assert.Equal(3.37f, Game.Player.transform.position.y, 3);
        Assert.Null(Game.Find("RightHand"));

        game.Do("press Start\nframes 3");
        Assert.False(platform.gameObject.activeSelf);
        Assert.True(platform.position.y <= -0.5f);
        Assert.Equal(0f, Game.Player.transform.position.y);
        Assert.NotNull(Game.Find("LeftHand"));
        Assert.NotNull(Game.Find("RightHand"));
        // Assert.All also passes on an empty set, so this holds even when the player's first child
        // has no children.
        Assert.All(Game.Player.transform.GetChild(0).Cast<Transform>(), t => Assert.True(t.gameObject.activeSelf));
        Assert.True(Game.Find("EnemySpawner").GetComponent<VRSpawner>().enabled);
        Assert.Equal(2, Game.Enemies().Length);
    }

    [Fact]
    public void EnemyWaveRespawnsWhenNoneRemain()
    {
        Game game = Game.Started();
        VREnemy[] first = Game.Enemies();
        // Slot[0] chooses the first classical spell, which is cast again and again, so the enemies
        // die without any further command.
        game.Do("touch ClassicalSpells/Slot[0]");
        // Intersect compares the components by reference, so the wave counts as new only when both
        // enemies are different objects from the first pair. The wait is limited to 1000 frames.
        Assert.True(game.Until(() => Game.Enemies().Length == 2 && !Game.Enemies().Intersect(first).Any(), 1000));
    }

    [Fact]
    public void EnemyChasesAndItsBarAndLabelFollowHealth()
    {
        Game game = Game.Started();
        VREnemy enemy = Game.Enemies()[0];
        float before = Vector3.Distance(enemy.transform.position, Game.Player.transform.position);
        game.Do("frames 10");
        Assert.True(Vector3.Distance(enemy.transform.position, Game.Player.transform.position) < before);

        game.Do("touch ClassicalSpells/Slot[0]");
        // The wait ends on the first frame in which any enemy has lost health. One more frame lets
        // the bar and the label catch up before they are read.
        Assert.True(game.Until(() => Game.Enemies().Any(e => e.Health < e.startHealth), 100));
        game.Do("frames 1");
        VREnemy hit = Game.Enemies().First(e => e.Health < e.startHealth);
        // Worked: 20 of 40 health left gives the bar's first child an x scale of 20 / 40 = 0.5 and
        // the label the text 20/40.
        Assert.Equal(0.5f, hit.healthUI.transform.GetChild(0).localScale.x);
        Assert.Equal("20/40", hit.healthUI.transform.GetChild(1).GetComponent<TextMeshPro>().text);
    }

    [Fact]
    public void SpellHitsGiveExperienceAndDeathDropsLootWhereTheEnemyDied()
    {
        Game game = Game.Started();
        game.Do("touch ClassicalSpells/Slot[0]");
        // Experience is read as soon as it moves off 0, so the range 10 to 19 covers the reward
        // for a single hit, and one enemy must then be at 20 health.
        Assert.True(game.Until(() => Game.Player.experience > 0, 100));
        Assert.InRange(Game.Player.experience, 10, 19);
        Assert.Contains(Game.Enemies(), e => e.Health == 20);

        // A dead enemy drops out of Enemies(), so its position is stored on every check and can
        // still be read after it is gone.
        var last = new Dictionary<VREnemy, Vector3>();
        Assert.True(game.Until(() =>
        {
            foreach (VREnemy e in Game.Enemies())
            {
                last[e] = e.transform.position;
            }
            return Game.Find("VRLoot").childCount > 0;
        }, 200));
        // Single demands that exactly one enemy is missing. The loot bundle must sit exactly at
        // that enemy's last stored position and may hold no book, one or two.
        Transform bundle = Game.Children("VRLoot")[0];
        VREnemy dead = last.Keys.Single(e => !Game.Enemies().Contains(e));
        Assert.Equal(last[dead], bundle.position);
        Assert.InRange(bundle.childCount, 0, 2);
        Assert.All(bundle.Cast<Transform>(), t => Assert.Equal("Book(Clone)", t.name));
    }

    [Fact]
    public void TouchingEnemiesDrainHealthUntilThePlayerIsReset()
    {
        Game game = Game.Started();
        // Enemies reach the player by themselves, so health falling below its start of 105 shows
        // contact.
        Assert.True(game.Until(() => Game.Player.health < 105, 200));
        float lowest = 105;
        // The assignment to lowest sits to the left of &&, so it runs on every check. The wait
        // ends only after health has gone under 5 and is back at exactly 105, which marks a reset
        // after death.
        Assert.True(game.Until(() => (lowest = Math.Min(lowest, Game.Player.health)) < 5 && Game.Player.health == 105, 3000));
        // Game's log keeps all output since the Game was made, so the death message printed in any
        // frame of the wait is found here.
        Assert.Contains("I died!", game.Log);
        Assert.Equal(0, Game.Player.experience);
        Assert.Equal("Peon", Game.Player.status);
    }

    [Fact]
    public void ClassicalSlotIsChosenByFingertipAndShowsItsSpell()
    {
        Game game = Game.Started();
        // Slot[k] must give selection k + 1 and NoneSkill must give 0. Because slots[s] is then
        // read as the chosen slot, ClassicalSpells must list NoneSkill first and Slot[k] at index
        // k + 1.
        string[] names = { "Slot[0]", "Slot[1]", "Slot[2]", "Slot[3]", "NoneSkill" };
        int[] selections = { 1, 2, 3, 4, 0 };
        Transform[] slots = Game.Children("ClassicalSpells");
        for (int n = 0; n < names.Length; n++)
        {
            game.Do("touch ClassicalSpells/" + names[n]);
            int s = selections[n];
            Assert.Equal(s, VRClassicalSpellSlot.Instance.CurrentSlotSelection);
            Assert.All(slots, (slot, i) => Assert.Equal(i == s, slot.GetChild(1).gameObject.activeSelf));
            Assert.Equal(slots[s].GetComponent<MeshRenderer>().material.color, slots[s].GetChild(1).GetComponent<MeshRenderer>().material.color);
        }
    }

    [Fact]
    public void ChosenClassicalSpellIsCastEveryHalfSecond()
    {
        Game game = Game.Started();
        game.Do("touch ClassicalSpells/Slot[1]");
        var seen = new HashSet<Transform>();
        var casts = new List<int>();
        for (int frame = 0; frame < 120; frame++)
        {
            game.Do("frames 1");
            // seen.Add returns false for a clone already counted, so casts gets the frame index of
            // each Iceball(Clone)_1 only on the frame it first appears.
            casts.AddRange(Game.Children("EnvironmentsV2").Where(t => t.name == "Iceball(Clone)_1" && seen.Add(t)).Select(t => frame));
        }
        Assert.InRange(casts.Count, 4, 5);
        // Zipping the list with itself shifted by one gives the gaps between casts; casts on
        // frames 10, 35 and 61 would give gaps of 25 and 26. At that spacing, 120 frames hold four
        // or five casts.
        Assert.All(casts.Zip(casts.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 25, 26));
        Assert.Equal("Iceball(Clone)_1", Game.Player.CurrentSpell);
    }

    [Fact]
    public void QuantumSlotIsChosenByFingertipAndShowsItsSpell()
    {
        Game game = Game.Started();
        string[] names = { "Slot[0]", "Slot[1]", "NoneSkill" };
        int[] selections = { 1, 2, 0 };
        Transform[] slots = Game.Children("QuantumSpells");
        for (int n = 0; n < names.Length; n++)
        {
            game.Do("touch QuantumSpells/" + names[n]);
            Assert.Equal(selections[n], VRQuantumSpellSlot.Instance.CurrentSlotSelection);
            Assert.All(slots, (slot, i) => Assert.Equal(i == selections[n], slot.GetChild(1).gameObject.activeSelf));
        }
    }

    [Fact]
    public void QuantumSpellTurnsTeleportOrShadowBallOnAndTheGestureCastsIt()
    {
        Game game = Game.Started();
        var teleport = Game.Find("LeftHand").GetComponent<VRFingerTeleport>();
        var detector = Game.Find("RightHand").GetComponent<ExtendedFingerDetector>();
        // Slot[0] turns the left hand's finger teleport on and the right hand's finger detector
        // off, so the gesture that follows casts no shadow ball.
        game.Do("touch QuantumSpells/Slot[0]\nframes 1\ngesture\nframes 1");
        Assert.True(teleport.enabled);
        Assert.False(detector.enabled);
        Assert.DoesNotContain(Game.Children("EnvironmentsV2"), t => t.name == "ShadowBall(Clone)");

        // Slot[1] swaps both settings, and the gesture now makes exactly one ShadowBall clone.
        // That ball must move toward +z on the next frame and bring some enemy to 10 health within
        // ten frames.
        game.Do("touch QuantumSpells/Slot[1]\nframes 1\ngesture");
        Assert.False(teleport.enabled);
        Assert.True(detector.enabled);
        Transform ball = Game.Children("EnvironmentsV2").Single(t => t.name == "ShadowBall(Clone)");
        float z = ball.position.z;
        game.Do("frames 1");
        Assert.True(ball.position.z > z);
        Assert.True(game.Until(() => Game.Enemies().Any(e => e.Health == 10), 10));
    }

    [Fact]
    public void PointingOpensThePromptAndYesTeleports()
    {
        Game game = Game.Started();
        game.Do("touch QuantumSpells/Slot[0]\nframes 1\npoint -4 0 3\nframes 5");
        Assert.NotNull(Game.Find("TeleportQuestion(Clone)"));
        Assert.Equal(new Vector3(-4, 0, 3).ToString(), Game.Find("HoverPoint").position.ToString());

        game.Do("press Yes");
        // Positions are compared as text, which ToString rounds to two decimals, so tiny float
        // errors still pass. Yes must place the player two units above the spot that was pointed
        // at.
        Assert.Equal(new Vector3(-4, 2, 3).ToString(), Game.Player.transform.position.ToString());
    }

    [Fact]
    public void GraspedBookShowsItsPanelAndItsButtonsAct()
    {
        Game game = Game.Started();
        Transform book = Game.Find("Book(Clone)");
        GameObject panel = book.GetChild(0).GetChild(0).gameObject;
        game.Do("grasp Book(Clone)");
        Assert.True(panel.activeSelf);
        game.Do("release Book(Clone)");
        Assert.False(panel.activeSelf);

        float health = Game.Player.health;
        // Health is read just before the press, so the gain of 50 from Special is checked to one
        // decimal whatever damage came earlier.
        game.Do("grasp Book(Clone)\npress Special\nframes 1");
        Assert.Equal(health + 50, Game.Player.health, 1);
        Assert.False(book.gameObject.activeInHierarchy);

        // The first book is out of the hierarchy by now, so the Book clone found next is the other
        // one, and after Demolish no Book clone is found at all.
        Transform other = Game.Find("Book(Clone)");
        game.Do("grasp Book(Clone)\npress Demolish\nframes 1");
        Assert.False(other.gameObject.activeInHierarchy);
        Assert.Null(Game.Find("Book(Clone)"));
    }

    [Fact]
    public void InventorySelectionShowsTheItemAndUsePutsItBack()
    {
        Game game = Game.Started();
        Transform holder = Game.Find("VRInventorySlot/Slot[1]").GetChild(0);
        Transform book = holder.GetChild(0);
        game.Do("touch VRInventorySlot/Slot[1]");
        Assert.Equal(1, VRInventorySlot.Instance.CurrentSlotSelection);
        Assert.Equal("Book", Game.Find("InventoryInfo/Texts/Name").GetComponent<TextMeshPro>().text);
        Assert.Equal("3", Game.Find("InventoryInfo/Texts/Quality").GetComponent<TextMeshPro>().text);

        game.Do("press Use\nframes 1");
        Assert.Equal(Game.Find("EnvironmentsV2"), book.parent);
        Assert.Equal(0, Game.Find("VRInventorySlot/Slot[1]").GetChild(0).childCount);
        Assert.Equal(-1, VRInventorySlot.Instance.CurrentSlotSelection);
        Assert.Equal("", Game.Find("InventoryInfo/Texts/Name").GetComponent<TextMeshPro>().text);
        Assert.NotNull(book.GetChild(0).GetComponent<InteractionBehaviour>());
    }

    [Fact]
    public void TestBooksStoresItsItemsAtStart()
    {
        var game = new Game();
        game.Do("frames 1");
        Transform[] slots = Game.Children("VRInventorySlot");
        Assert.All(slots.Take(2), s => Assert.Equal("Book(Clone)", s.GetChild(0).GetChild(0).name));
        Assert.All(slots.Skip(2), s => Assert.Equal(0, s.GetChild(0).childCount));
        Assert.False(slots[0].GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.activeSelf);
        // Splitting on the message gives one more piece than there are matches, so two adds give 3
        // pieces and 3 - 1 = 2.
        Assert.Equal(2, game.Log.Split("Adding Item!!!").Length - 1);
    }

    [Fact]
    public void ExperienceLabelsPopAndTheRankFollows()
    {
        Game game = Game.Started();
        game.Do("touch ClassicalSpells/Slot[0]");
        Assert.True(game.Until(() => Game.Player.experience > 0, 100));
        // Single requires exactly one child of Experience whose name marks it as a clone; that
        // child is the label popped for this gain.
        Transform label = Game.Children("Experience").Single(t => t.name.EndsWith("(Clone)"));
        Assert.Equal("+" + Game.Player.experience, label.GetComponent<TextMeshPro>().text);
        Assert.Empty(Game.Player.ExperienceQueue);
        game.Do("frames 51");
        Assert.False(label.gameObject.activeInHierarchy);

        Assert.Equal("Peon", Game.Player.status);
        Assert.True(game.Until(() => Game.Player.experience >= 100, 1000));
        game.Do("frames 1");
        Assert.Equal("Apprentice", Game.Player.status);
    }

    [Fact]
    public void RightWristHudShowsHealthRankAndExperience()
    {
        Game game = Game.Started();
        // Special from the grasped book adds 50 health before any hit lands, so the HUD's health
        // has to be above the start of 105.
        game.Do("grasp Book(Clone)\npress Special\ntouch ClassicalSpells/Slot[0]");
        Assert.True(game.Until(() => Game.Player.experience > 0, 100));
        game.Do("frames 1");
        string state = game.Do("state");
        // The int cast drops the fraction the same way the expected HUD text does, so a health of
        // 155.5 must appear as 155.
        Assert.Contains($"hud: health {(int)Game.Player.health}, rank Peon, experience {Game.Player.experience};", state);
        Assert.True(Game.Player.health > 105);
    }

    [Fact]
    public void WristSliderPicksTheSubMenu()
    {
        Game game = Game.Started();
        Transform[] menus = Game.Children("LeftWristMenu").Where(t => t.name.StartsWith("VRSubMenu")).ToArray();
        // Each slider value is paired with the only sub-menu index that may be shown: 0 shows menu
        // 0, and 0.43 shows menu 2, as 0.4 does. The menus are the VRSubMenu children, taken in
        // child order.
        string[] stops = { "0.2", "0.4", "0.6", "0.8", "1", "0", "0.43" };
        int[] shown = { 1, 2, 3, 4, 5, 0, 2 };
        for (int i = 0; i < stops.Length; i++)
        {
            game.Do("slider " + stops[i] + "\nframes 1");
            Assert.All(menus, (m, k) => Assert.Equal(k == shown[i], m.gameObject.activeSelf));
        }
    }

    [Fact]
    public void PlayerMotorMovesTurnsLooksAndJumps()
    {
        Game game = Game.Started();
        game.Do("move 0 0 5\nframes 10\nmove 0 0 0");
        Assert.Equal(1f, Game.Player.transform.position.z, 3);
        game.Do("turn 0 2 0\nframes 10\nturn 0 0 0");
        Assert.Equal(20f, Game.Player.transform.eulerAngles.y, 2);
        game.Do("look 1 0 0\nframes 10\nlook 0 0 0");
        // Each input is set, held for ten frames and then zeroed, so each check sees only that
        // input. The camera's pitch ends at 350, which is how eulerAngles reports a pitch of -10.
        Assert.Equal(350f, Game.Find("Player/Main Camera").eulerAngles.x, 2);
        // The jump is checked twice: the player must leave the ground at once and still be rising
        // five frames later.
        game.Do("jump 10");
        float y = Game.Player.transform.position.y;
        Assert.True(y > 0);
        game.Do("frames 5");
        Assert.True(Game.Player.transform.position.y > y);
    }

    [Fact]
    public void TilesRecycleAsThePlayerAdvancesAndStayFifteen()
    {
        Game game = Game.Started();
        game.Do("move 0 0 5");
        for (int i = 0; i < 100; i++)
        {
            game.Do("frames 1");
            // The count is checked after every frame, so no single frame may show a tile missing
            // or an extra one while tiles are recycled.
            Assert.Equal(15, Game.Children("EnvironmentsV2").Count(t => t.name == "Tile(Clone)"));
        }
        float[] z = Game.Children("EnvironmentsV2").Where(t => t.name == "Tile(Clone)").Select(t => t.position.z).ToArray();
        // Worked: the nearest tile must lie beyond 5 - 2.518 - 1.518 = 0.964, and 15 tiles in a
        // row spaced 1.518 apart span 14 * 1.518 = 21.252.
        Assert.True(z.Min() > 5 - 2.518f - 1.518f);
        Assert.Equal(14 * 1.518f, z.Max() - z.Min(), 2);
    }

    [Fact]
    public void QuitAndPressAButtonsLog()
    {
        var game = new Game();
        string log = game.Do("frames 1\npress Quit\npress PressA");
        Assert.Contains("Quit button pressed", log);
        Assert.Contains("interactionbutton YEET", log);
    }

    [Fact]
    public void ProBuilderDemoColoursTheFaceNearestTheSphere()
    {
        var game = new Game(true);
        pb_Object plane = null;
        for (int i = 0; i < 5; i++)
        {
            game.Do("frames 40");
            plane = Game.Find("Plane").GetComponent<pb_Object>();
            Vector3 sphere = plane.transform.InverseTransformPoint(Game.Find("Sphere").position);
            // Distances are measured in the plane's local space. Each face centre is the sum of
            // its distinct vertices times 0.25, which is their mean only for four-vertex faces.
            pb_Face nearest = plane.faces.OrderBy(f => Vector3.Distance(sphere, f.distinctIndices.Aggregate(Vector3.zero, (p, v) => p + plane.vertices[v] * 0.25f))).First();
            Assert.Equal(new[] { nearest }, plane.faces.Where(f => f.color.Equals(Color.blue)));
        }
        // Vector3 equality is exact in these tests, so the camera must sit at (25, 40, 0) with no
        // rounding at all.
        Assert.Equal(new Vector3(25, 40, 0), Camera.main.transform.position);
    }

    [Fact]
    public void GenericItemIsBuiltFromASplitLine()
    {
        // Worked: the twelve fields are the name, x, y, z, the required experience, five flags,
        // the uses and the quality. Of the flag texts True, true, True, 1 and " True", only the
        // exact text True reads as true, so the lowercase, numeric and space-led ones give false.
        var item = new VRItem_Generic("Orb;1.5;2;-3;40;True;true;True;1; True;5;7".Split(';'));
        Assert.Equal(("Orb", 1.5f, 2f, -3f, 40f), (item.Name, item.PosX, item.PosY, item.PosZ, item.RequiredExperience));
        Assert.Equal(new[] { true, false, true, false, false }, new[] { item.IsInteractable, item.IsStorable, item.IsUsable, item.IsDestroyable, item.IsTalkable });
        Assert.Equal((5, 7), (item.ItemUses, item.ItemQuality));
        // A line with only four fields is too short, and building an item from it must throw
        // IndexOutOfRangeException.
        Assert.Throws<IndexOutOfRangeException>(() => new VRItem_Generic("Orb;1;2;3".Split(';')));
    }

    [Fact]
    public void NetworkMessagesCarryDistinctOpCodes()
    {
        // Every class in NetMessage's assembly that derives from it, directly or through another
        // class, is built with its parameterless constructor and its OPCode is read as an int.
        // There must be ten of them, none with code 0 and no two sharing a code.
        int[] codes = typeof(NetMessage).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(NetMessage)))
            .Select(t => (int)((NetMessage)Activator.CreateInstance(t)).OPCode).ToArray();
        Assert.Equal(10, codes.Length);
        Assert.DoesNotContain(0, codes);
        Assert.Equal(codes.Length, codes.Distinct().Count());
    }
}
