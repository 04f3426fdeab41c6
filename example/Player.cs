// The player's moves in play, as the example and the tests make them: mix a guest's order at the
// dispensers, serve it, and tap the gold left at the seats.
using System.Linq;
using UnityEngine;
using static Kit;

public static class Player
{
    /// <summary>A guest at its seat whose order (a drink or a corn dog) is still open.</summary>
    public static GuestsControl WaitingGuest() =>
        Object.FindObjectsOfType<GuestsControl>().FirstOrDefault(g => g.stopMove && g.bubleProduct.activeSelf && (g.drinkOrder.activeSelf || g.barbicue.activeSelf));

    /// <summary>Dispensers (0 red, 1 yellow, 2 blue) that make a colour.</summary>
    public static int[] Recipe(Color c) =>
        c == Scenes.Red ? new[] { 0 } : c == Scenes.Yellow ? new[] { 1 } : c == Scenes.Blue ? new[] { 2 } :
        c == Scenes.Orange ? new[] { 0, 1 } : c == Scenes.Purple ? new[] { 0, 2 } : c == Scenes.Green ? new[] { 1, 2 } : new[] { 0, 1, 2 };

    /// <summary>An empty cup at home that can be picked up.</summary>
    public static DragProduct FreeCup() =>
        GameController.gameCtrl.listCup.Where(s => s.activeInHierarchy).Select(s => s.GetComponentInChildren<DragProduct>())
            .FirstOrDefault(p => p != null && p.typeDrink == 0 && p.transform.parent == p.currentParent && p.GetComponent<CanvasGroup>().blocksRaycasts);

    /// <summary>Drags the cup to a dispenser's drop point and waits until it has filled and gone
    /// home; false if the point does not take it.</summary>
    public static bool Pour(DragProduct cup, int dispenser)
    {
        var point = GameController.gameCtrl.slotsBottle[dispenser];
        if (!Drag(cup, point.transform.position, point.transform) || !cup.checkRaycast) return false;
        for (int i = 0; i < 600 && cup.checkRaycast; i++) Engine.Step();
        Engine.Run(0.2f);
        return cup.transform.parent == cup.currentParent;
    }

    /// <summary>After a moment to look at the order: gives the straw and the corn dog if they were
    /// ordered, mixes the guest's drink and hands it over; then waits for the serve to finish.</summary>
    public static bool Serve(GuestsControl guest, DragProduct cup = null)
    {
        Engine.Run(0.2f);
        var drop = guest.pointOrder1.transform;
        if (guest.strawProduct.activeSelf && !guest.dragCupLeft.straw.activeSelf)
        {
            Drag(TableMidContrl.tableMid.activeStraw.transform, drop.position, drop);
            Engine.Run(0.2f);
        }
        if (guest.barbicue.activeSelf && CookCornDog() is DragBarbicue dog) Give(dog, guest.pointOrder1);
        if (!guest.drinkOrder.activeSelf) return true;
        cup = cup ?? FreeCup();
        if (cup == null) return false;
        foreach (var d in Recipe(guest.colorProduct.color))
            if (!Pour(cup, d)) return false;
        if (!Drag(cup, drop.position, drop)) return false;
        Engine.Run(1.5f);
        return true;
    }

    /// <summary>Puts a corn dog on the grill and waits until it is cooked; null if none can be made.</summary>
    public static DragBarbicue CookCornDog()
    {
        var kitchen = KitchenController.kc;
        var before = kitchen.slotBarbicues.Where(s => s.activeSelf).ToList();
        kitchen.BtnClickBarbicure();
        var slot = kitchen.slotBarbicues.FirstOrDefault(s => s.activeSelf && !before.Contains(s));
        if (slot == null) return null;
        var dog = slot.GetComponentInChildren<DragBarbicue>();
        for (int i = 0; i < 900 && !dog.GetComponent<CanvasGroup>().blocksRaycasts; i++) Engine.Step();
        return dog;
    }

    /// <summary>Drags an item (cup, corn dog, straw) onto a drop point and lets the contact happen.</summary>
    public static bool Give(Component item, GameObject drop)
    {
        bool done = Drag(item, drop.transform.position, drop.transform);
        Engine.Run(0.2f);
        return done;
    }

    /// <summary>Taps every seat that holds gold.</summary>
    public static void CollectGold()
    {
        foreach (var seat in AllGuest.guest.goldPay)
            if (seat.GetComponent<PointGuestSlot>().goldPoint > 0) Tap(seat.transform);
    }

    /// <summary>Plays until the results show: serves each waiting guest and collects the gold.</summary>
    public static void PlayDay(float maxSeconds = 300)
    {
        var game = GameController.gameCtrl;
        for (float t = 0; t < maxSeconds && !game.badgedPanel.activeSelf; t += 0.1f)
        {
            var guest = WaitingGuest();
            if (guest != null) Serve(guest);
            CollectGold();
            Engine.Run(0.1f);
        }
    }
}
