// The "GamePlay" scene, built in code as the scene file would hold it. World layout: four seats on
// y = 0 (x = -6, -2, 2, 6), guests enter and leave at x = -20 and 20, out of sight, the dispensers on y = 4,
// the cups on a shelf at y = -6, the grill on the left, the straw and the bin on the right.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using static Kit;

/// <summary>The engine's layout group: it keeps its children at its own position.</summary>
public class LayoutSlot : MonoBehaviour
{
    /// <summary>
    /// Every frame each child is put back on this object's position, so anything left parented here
    /// snaps to the slot; a child moves freely only once it is parented elsewhere.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).localPosition = Vector3.zero;
    }
}

public static partial class Scenes
{
    public static readonly Color Red = new Color(1, 0, 0), Yellow = new Color(1, 0.9f, 0), Blue = new Color(0, 0.3f, 1),
        Orange = new Color(1, 0.5f, 0), Purple = new Color(0.6f, 0, 0.8f), Green = new Color(0, 0.8f, 0.2f), Brown = new Color(0.5f, 0.3f, 0.1f);

    /// <summary>Guests served per day, days 1 to 50.</summary>
    public static readonly List<int> GuestsPerDay = Enumerable.Range(1, 50).Select(d => 3 + d / 5).ToList();

    static void GamePlay()
    {
        var blanks = Common("GamePlay");
        var tuto = Add<TutorialCtrl>("TutorialCtrl");
        for (int i = 1; i <= 10; i++) Set(tuto, "tutoArrow" + i, Obj("TutoArrow" + i, tuto.transform, active: false));

        var ui = Obj("GameCanvas").transform;
        var game = ui.gameObject.AddComponent<GameController>();
        game.animPausePanel = Anim("PausePanel", ui, 0.5f, 0.5f);
        game.animGoalPanel = Anim("GoalPanel", ui, 0.5f, 0.5f);
        game.timeOpenShop = Add<Slider>("ShopClock", ui);
        // ToList hands the controller its own copy, so changes it makes leave GuestsPerDay as it
        // is.
        game.listGuestDay = GuestsPerDay.ToList();
        game.badgedPanel = Obj("ResultsPanel", ui, active: false);
        foreach (var m in new[] { "medal1", "medal2", "medal3" })
        {
            var holder = Add<Image>(m + "Frame", game.badgedPanel.transform);
            var medal = Obj(m, holder.transform, active: false);
            var anim = medal.AddComponent<MedalControl>();
            anim.allAnim = medal.AddComponent<SkeletonAnimation>();
            (anim.active, anim.idle) = ("Active", "Idle");
            Set(game, m, medal);
        }

        // Dispensers (red, yellow, blue) and the drop points in front of them.
        for (int i = 0; i < 3; i++)
        {
            // Dispenser i sits at x = -4 + 4i (-4, 0, 4) and is tagged PointDrink1 to PointDrink3;
            // the name, tag and script arrays must keep the same red, yellow, blue order.
            var bottle = Obj(new[] { "RedDispenser", "YellowDispenser", "BlueDispenser" }[i], null, -4 + 4 * i, 4, tag: "PointDrink" + (i + 1));
            // The cast throws unless each of Bottle1 to Bottle3 derives from BottleController.
            var ctrl = (BottleController)bottle.AddComponent(new[] { typeof(Bottle1), typeof(Bottle2), typeof(Bottle3) }[i]);
            ctrl.box = bottle.AddComponent<BoxCollider2D>();
            ctrl.allAnim = Anim("Tap", bottle.transform, 1f);
            ctrl.imgFull = Obj("Full", bottle.transform);
            ctrl.btnRefill = Add<Button>("BtnRefill", bottle.transform, active: false);
            // The drop point repeats the dispenser's coordinates but sits under the canvas.
            ctrl.pointDrink = Obj("Point" + (i + 1), ui, -4 + 4 * i, 4);
            ctrl.pointDrink.AddComponent<DropProduct>();
            Fill(bottle.transform, ctrl);
            // slotsBottle and listDrink stay parallel: the same index names the same dispenser.
            game.slotsBottle.Add(ctrl.pointDrink);
            game.listDrink.Add(bottle);
        }

        // Cups on their shelf, each in its own slot.
        var shelf = Obj("CupShelf", ui, -5, -6).transform;
        for (int i = 0; i < 6; i++)
        {
            // Slots are 1.2 apart along the shelf: 0, 1.2, up to 6.
            var slot = Obj("CupSlot" + i, shelf, 1.2f * i, 0);
            slot.AddComponent<LayoutSlot>();
            var cup = Obj("Cup" + i, slot.transform, tag: "Cup");
            var p = cup.AddComponent<DragProduct>();
            cup.AddComponent<CanvasGroup>();
            cup.AddComponent<Canvas>();
            cup.AddComponent<Image>();
            cup.AddComponent<Rigidbody2D>();
            p.cirBoxCup = cup.AddComponent<CircleCollider2D>();
            p.cirBoxCup.radius = 0.3f;
            // Starts disabled, so raycasts pass over the cup until something enables it.
            p.cirBoxCup.enabled = false;
            p.currentParent = slot.transform;
            p.cup = Add<Image>("CupBody", cup.transform).gameObject;
            p.cupTop = Obj("CupTop", cup.transform, active: false);
            p.cupTop.AddComponent<Canvas>();
            p.imgWaterSeasen = Obj("Water", cup.transform, active: false);
            p.wavy = Add<WavySprite>("Liquid", cup.transform);
            p.waterTap = Obj("WaterTap", cup.transform, active: false);
            p.waterTap.AddComponent<Image>();
            p.iconColor = Add<Image>("Icon", cup.transform);
            p.animtor = Anim("CupAnim", cup.transform, 1f);
            (p.red, p.yellow, p.blue, p.orange, p.purple, p.green, p.brown) = (Red, Yellow, Blue, Orange, Purple, Green, Brown);
            Fill(blanks, p);
            // listCup holds the slots, not the cups; the cup is each slot's first child.
            game.listCup.Add(slot);
            game.listIconCup.Add(Obj("CupIcon" + i, ui));
        }
        // Needs the loop above finished: the first children of the first two slots are the
        // tutorial cups.
        game.cupTuto = game.listCup.Take(2).Select(s => s.transform.GetChild(0).gameObject).ToList();

        // The bin.
        var trash = Obj("PointTrash", ui, 8, -6, tag: "TrashCan");
        trash.AddComponent<DropProduct>();
        trash.AddComponent<BoxCollider2D>();

        // Seats: each is a tap target that holds a guest's gold (PointGuestSlot).
        var guests = Add<AllGuest>("AllGuest");
        for (int k = 0; k < 4; k++)
        {
            // Names run against x: k = 0 is Slot4 at x = -6 and k = 3 is Slot1 at x = 6, while
            // indexClick follows k.
            var seat = Obj("Slot" + (4 - k), guests.transform, -6 + 4 * k, 0, tag: "Slot" + (4 - k));
            var point = seat.AddComponent<PointGuestSlot>();
            Set(point, "indexClick", k);
            point.box2d = seat.AddComponent<BoxCollider2D>();
            // With the offset the box spans y = -1 to 3 around the seat, 1.5 wide.
            point.box2d.size = new Vector2(1.5f, 4);
            point.box2d.offset = new Vector2(0, 1);
            // allSlotsGuest, goldPay and numberSlots are parallel lists indexed by k; each seat's
            // count starts at 0.
            guests.allSlotsGuest.Add(seat.transform);
            guests.goldPay.Add(seat);
            guests.numberSlots.Add(0);
        }
        // The entry and exit points lie at x = -20 and 20, well beyond the seats at -6 to 6.
        guests.pointInssLeft = Obj("PointInssLeft", null, -20, 0, tag: "PointInssLeft").transform;
        guests.pointInssRight = Obj("PointInssRight", null, 20, 0, tag: "PointInssRight").transform;
        guests.pointInssLeft.gameObject.AddComponent<BoxCollider2D>();
        guests.pointInssRight.gameObject.AddComponent<BoxCollider2D>();

        // The pool and its prefabs (inactive roots).
        var pool = Add<ObjectPooler>("ObjectPooler");
        foreach (var prefab in new[] { GuestPrefab<Guest1>("Guest1"), GuestPrefab<Guest2>("Guest2"), BossPrefab(), CoinPrefab(), ParticlePrefab() })
            pool.itemsToPool.Add(new ObjectPooler.ObjectPoolItem { objectToPool = prefab, shouldExpand = true });

        // The grill: three slots, each with a corn dog that cooks when shown.
        var kitchen = Add<KitchenController>("Kitchen");
        for (int i = 0; i < 3; i++)
        {
            // Grill slots start inactive, at x = -10, -8.8 and -7.6.
            var slot = Obj("GrillSlot" + i, kitchen.transform, -10 + 1.2f * i, -4, active: false);
            slot.AddComponent<LayoutSlot>();
            var dog = Obj("BarbicureLV1", slot.transform, tag: "Barbicue");
            var d = dog.AddComponent<DragBarbicue>();
            dog.AddComponent<CanvasGroup>();
            dog.AddComponent<Rigidbody2D>();
            d.imgBarbicue = dog.AddComponent<Image>();
            d.boxBar = dog.AddComponent<BoxCollider2D>();
            d.boxBar.enabled = false;
            d.currentParent = slot.transform;
            d.particleRed = Obj("Smoke", dog.transform);
            Fill(blanks, d);
            kitchen.slotBarbicues.Add(slot);
        }
        var grillButton = Add<Button>("BtnBarbicue", kitchen.transform);
        Obj("Label", grillButton.transform);
        Set(kitchen, "btnBarbicue", grillButton);
        Fill(blanks, kitchen);

        // The straw holder.
        var table = Add<TableMidContrl>("TableMid");
        var strawHome = Obj("StrawHome", table.transform, 9, -4);
        strawHome.AddComponent<LayoutSlot>();
        var straw = Obj("strawImg", strawHome.transform, tag: "Straw");
        var s = straw.AddComponent<DragTableMid>();
        straw.AddComponent<CanvasGroup>();
        straw.AddComponent<Rigidbody2D>();
        Add<Image>("StrawIcon", straw.transform);
        s.boxStraw = straw.AddComponent<BoxCollider2D>();
        s.boxStraw.enabled = false;
        s.currentParent = strawHome.transform;
        table.activeStraw = straw;
        table.dropStraw = Obj("DropStraw", table.transform);
        table.imgFull = Obj("StrawFull", table.transform);
        Fill(blanks, table);

        game.goalPanel = Obj("GoalPanel", ui, active: false);
        Fill(blanks, game, guests);
    }

    static GameObject GuestPrefab<T>(string name) where T : GuestsControl
    {
        // The root stays inactive and is tagged with its own name.
        var root = Obj(name, null, active: false, tag: name);
        var g = root.AddComponent<T>();
        root.AddComponent<Rigidbody2D>();
        g.boxGuest = root.AddComponent<BoxCollider2D>();
        g.allAnim = Add<SkeletonAnimation>("Skeleton", root.transform);
        g.allAnim.gameObject.AddComponent<MeshRenderer>();
        (g.moving, g.order, g.idle1, g.idle2, g.idle3, g.idle4, g.idle5, g.twitch2, g.twitch3, g.twitch4) =
            ("Move", "Order", "Idle1", "Idle2", "Idle3", "Idle4", "Idle5", "Twitch2", "Twitch3", "Twitch4");
        (g.guest1, g.guest2, g.guest3, g.guest4, g.guest5, g.guest6) = ("Skin1", "Skin2", "Skin3", "Skin4", "Skin5", "Skin6");
        (g.red, g.yellow, g.blue, g.orange, g.purple, g.green, g.brown) = (Red, Yellow, Blue, Orange, Purple, Green, Brown);
        g.bubleProduct = Obj("Bubble", root.transform, active: false);
        foreach (var f in new[] { "drinkOrder", "drinkOrder2", "barbicue", "strawProduct" })
            Set(g, f, Obj(f, g.bubleProduct.transform, active: false));
        g.timeCooldown = Add<Slider>("Patience", root.transform);
        g.fillColor = g.timeCooldown.gameObject.AddComponent<Image>();
        g.colorProduct = Add<Image>("OrderColor", g.bubleProduct.transform);
        g.colorProduct2 = Add<Image>("OrderColor2", g.bubleProduct.transform);
        // Each order side: a drop point whose only child is the ordered cup (drink icon first),
        // and the guest's own cup, which drinks are poured into.
        for (int side = 0; side < 2; side++)
        {
            float x = side == 0 ? -0.6f : 0.6f;
            // Only the left drop starts active; the right one stays hidden until shown.
            var drop = Obj(side == 0 ? "LeftDrop" : "RightDrop", root.transform, x, -2.5f, active: side == 0);
            drop.AddComponent<DropProduct>();
            var cup = Obj(side == 0 ? "CupLeft" : "CupRight", drop.transform, active: false);
            Obj("DrinkIcon", cup.transform);
            Obj("SnackIcon", cup.transform, active: false);
            // The cup's home sits on the same spot as the drop point of its side.
            var home = Obj(side == 0 ? "CupHomeLeft" : "CupHomeRight", root.transform, x, -2.5f);
            home.AddComponent<LayoutSlot>();
            var mine = Obj("PointerCupGuest", home.transform, tag: "GridDrinkOrder");
            var dc = mine.AddComponent<DragCupGuest>();
            mine.AddComponent<CanvasGroup>();
            dc.box2d = mine.AddComponent<BoxCollider2D>();
            dc.box2d.enabled = false;
            dc.fillColorCup = Add<Image>("Fill", mine.transform);
            dc.straw = Obj("Straw", mine.transform, active: false);
            dc.allAnim = Anim("Highlight", mine.transform, 1f);
            dc.guest = g;
            dc.currentParent = home.transform;
            var level = Add<Slider>(side == 0 ? "SlLeft" : "SlRight", root.transform, active: false);
            // maxValue is set before any value, so the slider keeps its value within 0 to 30
            // rather than the default 0 to 1.
            level.maxValue = 30;
            if (side == 0) (g.pointOrder1, g.cupLeft, g.dragCupLeft, g.colorCupLeft, g.slLeft) = (drop, cup, dc, dc.fillColorCup, level);
            else (g.pointOrder2, g.cupRight, g.dragCupRight, g.colorCupRight, g.slRight) = (drop, cup, dc, dc.fillColorCup, level);
        }
        g.tranMove = root.transform;
        return root;
    }

    static GameObject BossPrefab()
    {
        var root = Obj("Boss1", null, active: false, tag: "Boss1");
        var b = root.AddComponent<BossControll>();
        root.AddComponent<Rigidbody2D>();
        b.boxBoss = root.AddComponent<BoxCollider2D>();
        b.boxBoss.enabled = false;
        b.allAnimBoss = Add<SkeletonAnimation>("Skeleton", root.transform);
        (b.red, b.yellow, b.blue, b.orange, b.purple, b.green, b.brown) = (Red, Yellow, Blue, Orange, Purple, Green, Brown);
        (b.move, b.order, b.idle1, b.idle2, b.idle3, b.idle4, b.idle5, b.twitch1, b.twitch2, b.twitch3) =
            ("Move", "Order", "Idle1", "Idle2", "Idle3", "Idle4", "Idle5", "Twitch1", "Twitch2", "Twitch3");
        // The boss has one order side only, at the left drop's position (-0.6, -2.5).
        b.pointOrder1 = Obj("LeftDrop", root.transform, -0.6f, -2.5f);
        b.dropCup = b.pointOrder1.AddComponent<DropProduct>();
        b.cupLeft = Obj("CupLeft", b.pointOrder1.transform, active: false);
        Obj("DrinkIcon", b.cupLeft.transform);
        var home = Obj("CupHome", root.transform, -0.6f, -2.5f);
        home.AddComponent<LayoutSlot>();
        var mine = Obj("PointerCupGuest", home.transform, tag: "GridDrinkOrder");
        var dc = mine.AddComponent<DragCupGuest>();
        mine.AddComponent<CanvasGroup>();
        dc.box2d = mine.AddComponent<BoxCollider2D>();
        dc.boss = b;
        dc.currentParent = home.transform;
        b.bubble1 = Obj("Bubble1", root.transform, active: false);
        b.bubble2 = Obj("Bubble2", root.transform, active: false);
        b.drinkOrder = Obj("DrinkOrder", b.bubble1.transform);
        b.barbicue1 = Obj("Skewer1", b.bubble2.transform);
        b.barbicue2 = Obj("Skewer2", b.bubble2.transform);
        b.barbicue3 = Obj("Skewer3", b.bubble2.transform);
        foreach (var f in new[] { "slDrink1", "slDrink2" })
            Set(b, f, Add<Slider>(f, root.transform, active: false));
        b.timeCooldown = Add<Slider>("Patience", root.transform);
        // Order matters: maxValue first, so that the value 30 is not clamped to the default
        // maximum of 1.
        b.timeCooldown.maxValue = 30;
        b.timeCooldown.value = 30;
        b.tranMove = root.transform;
        Fill(root.transform, b, dc);
        return root;
    }

    static GameObject CoinPrefab()
    {
        var root = Obj("CurrencyGuest", null, active: false, tag: "CurrencyGuest");
        var c = root.AddComponent<CurrencyGuest>();
        c.spriteCurrency = root.AddComponent<SpriteRenderer>();
        root.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        c.coin = new Sprite { name = "Coin" };
        c.tip = new Sprite { name = "Tip" };
        return root;
    }

    static GameObject ParticlePrefab()
    {
        var root = Obj("ParticleCoin", null, active: false, tag: "ParticleCoin");
        root.AddComponent<DestroyObject>().timeOff = 1f;
        return root;
    }
}
