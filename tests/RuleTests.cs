/*
 * Checks inventory, rank and teleport rules by driving a started Game through scripted commands
 * (touch, grasp, press, frames, point, move) and then reading scene objects, player state and the
 * collected log. Every test but the rank one starts from Game.Started(); the rank test builds a
 * bare Game and sets experience directly.
 */
using System.Linq;
using Leap.Unity.Interaction;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void InventoryRefusesANinthItem()
    {
        Game game = Game.Started();
        game.Do("touch ClassicalSpells/Slot[0]");
        // Until polls the lambda within the 5000 limit, grasping and storing loot whenever it
        // appears, until the log reports the refusal.
        Assert.True(game.Until(() =>
        {
            if (Game.Find("VRLoot").GetComponentsInChildren<InteractionBehaviour>().Any())
            {
                game.Do("grasp VRLoot\npress Store");
            }
            return game.Log.Contains("Can't Add Item");
        }, 5000));
        Transform[] slots = Game.Children("VRInventorySlot");
        // Each slot holds its item two levels down, under a holder child.
        Assert.All(slots.Take(VRInventorySlot.MAX_SLOTS), s => Assert.Equal("Book(Clone)", s.GetChild(0).GetChild(0).name));
        // Split yields one more piece than there are separators, so eight "Adding Item!!!" entries
        // give 9 pieces, minus 1 is 8.
        Assert.Equal(8, game.Log.Split("Adding Item!!!").Length - 1);
    }

    [Fact]
    public void TappingAnEmptySlotChangesNothing()
    {
        Game game = Game.Started();
        string log = game.Do("touch VRInventorySlot/Slot[2]");
        Assert.Contains("Slot is Empty!", log);
        // -1 means no selection, so the empty touch must leave it unset and the name text blank.
        Assert.Equal(-1, VRInventorySlot.Instance.CurrentSlotSelection);
        Assert.Equal("", Game.Find("InventoryInfo/Texts/Name").GetComponent<TextMeshPro>().text);
    }

    [Fact]
    public void AfterUseTheItemsButtonsActOnce()
    {
        Game game = Game.Started();
        game.Do("touch VRInventorySlot/Slot[0]\nframes 1\npress Use\nframes 2\ngrasp EnvironmentsV2/Book(Clone)\npress Store\nframes 1");
        Assert.Equal(3, game.Log.Split("Adding Item!!!").Length - 1);
        Assert.Equal("Book(Clone)", Game.Find("VRInventorySlot/Slot[0]").GetChild(0).GetChild(0).name);
        Assert.Equal(0, Game.Find("VRInventorySlot/Slot[2]").GetChild(0).childCount);

        float health = Game.Player.health;
        game.Do("touch VRInventorySlot/Slot[0]\nframes 1\npress Use\nframes 2\ngrasp EnvironmentsV2/Book(Clone)\npress Special\nframes 1");
        // The precision of 1 allows float rounding; Special must add exactly 50 health.
        Assert.Equal(health + 50, Game.Player.health, 1);
    }

    [Fact]
    public void AStoredItemAboveFreedSlotsCanStillBeSelected()
    {
        Game game = Game.Started();
        game.Do("touch ClassicalSpells/Slot[0]");
        Assert.True(game.Until(() => Game.Find("VRLoot").GetComponentsInChildren<InteractionBehaviour>().Any(), 5000));
        game.Do("grasp VRLoot\npress Store\nframes 1");
        // Keeps a reference to the looted book in slot 2 before the two slots below it are
        // emptied.
        Transform book = Game.Find("VRInventorySlot/Slot[2]").GetChild(0).GetChild(0);

        game.Do("touch VRInventorySlot/Slot[0]\nframes 1\npress Use\nframes 1\ntouch VRInventorySlot/Slot[1]\nframes 1\npress Use\nframes 1\ntouch VRInventorySlot/Slot[2]");
        Assert.Equal(2, VRInventorySlot.Instance.CurrentSlotSelection);
        Assert.Equal("Book", Game.Find("InventoryInfo/Texts/Name").GetComponent<TextMeshPro>().text);
        game.Do("press Use\nframes 1");
        Assert.Equal(Game.Find("EnvironmentsV2"), book.parent);
    }

    [Fact]
    public void RankChangesAtTheEdgesOfItsRanges()
    {
        var game = new Game();
        // Values sit on both sides of 100 and 300, so each boundary is crossed: 99 is Peon, 100
        // and 299 are Apprentice, 300 is Wizard.
        foreach ((float experience, string rank) in new[] { (99f, "Peon"), (100f, "Apprentice"), (299f, "Apprentice"), (300f, "Wizard") })
        {
            Game.Player.experience = experience;
            game.Do("frames 1");
            Assert.Equal(rank, Game.Player.status);
        }
    }

    [Fact]
    public void NoClosesThePromptAndBelowGroundSnapsUp()
    {
        Game game = Game.Started();
        game.Do("touch QuantumSpells/Slot[0]\nframes 1\npoint -4 0 3\nframes 5");
        Transform question = Game.Find("TeleportQuestion(Clone)");
        game.Do("point -0.5 100 0.3\npress No\nframes 5");
        Assert.False(question.gameObject.activeInHierarchy);
        Assert.Null(Game.Find("TeleportQuestion(Clone)"));
        Assert.Equal(Vector3.zero, Game.Player.transform.position);

        game.Do("move 0 -5 0\nframes 1\nmove 0 0 0");
        // After a frame at y -5, the player ends at y 0.5 even though the last move targets 0.
        Assert.Equal(0.5f, Game.Player.transform.position.y);
    }
}
