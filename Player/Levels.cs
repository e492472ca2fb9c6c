using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels' scenes. Each level's controller is made first, so that its Start runs before its persons' Start and
/// their onStart reaches it. Objects and colliders that a script switches on later start off, unless the script
/// answers a click that comes too early (Game8's and Game11's doors, Game10's key); items sit where a drag can
/// reach their place (_objActivate).
/// </summary>
public static partial class Scenes
{
    /// <summary>What every level has beside its controller: camera, input, audio, fade, hint arrow and hand, inventory.</summary>
    static Camera Level(MonoBehaviour game, bool hand = true, bool other = false)
    {
        Camera camera = Camera();
        EventSystem();
        Audio(other);
        Add<C_GameManager>(Obj("GameManager"));
        Set(game, "_fade", Fade());
        GameObject arrow = Obj("Arrow");
        Add<SpriteRenderer>(arrow).enabled = false;
        Add<C_Arrow>(arrow)._period = Add<C_PeriodController>(arrow);
        if (hand)
        {
            GameObject h = Obj("Hand");
            Add<SpriteRenderer>(h).enabled = false;
            Set(game, "hand_wins", Add<C_HandWins>(h));
        }
        GameObject canvas = Obj("Canvas");
        Add<Canvas>(canvas);
        GameObject inventory = Obj("Inventory", 0, 0, canvas);
        C_InventoryController controller = Add<C_InventoryController>(inventory);
        Set(controller, "_panel", Obj("InventoryPanel", 0, -4, inventory, false));
        for (int i = 0; i < 5; i++)
        {
            controller._cells.Add(new C_InventoryCell { _place = Obj("Cell" + (i + 1), -3 + 2 * i, -4, inventory).transform });
        }
        return camera;
    }

    static T Game<T>() where T : MonoBehaviour, new()
    {
        return Add<T>(Obj("Game"));
    }

    static C_ItemInteractive Item(string name, float x, float y, GameObject target, bool collider = true, GameObject parent = null, bool active = true)
    {
        C_ItemInteractive item = Add<C_ItemInteractive>(Sprite(name, x, y, parent, active, collider));
        item._objActivate = target;
        item._hint = Add<SpriteRenderer>(Obj(name + "Hint", 0, 0, item.gameObject));
        item._hint.enabled = false;
        return item;
    }

    static C_InteractivePlace Place(string name, float x, float y, bool collider = true, GameObject parent = null, bool active = true)
    {
        return Add<C_InteractivePlace>(Sprite(name, x, y, parent, active, collider));
    }

    static C_Door Door(string name, float x, float y, bool collider = true)
    {
        return Add<C_Door>(Sprite(name, x, y, null, true, collider));
    }

    static C_OtherItems Other(string name, float x, float y, bool collider = true)
    {
        return Add<C_OtherItems>(Sprite(name, x, y, null, true, collider));
    }

    /// <summary>A place an item is dropped on.</summary>
    static GameObject Spot(string name, float x, float y, GameObject parent = null)
    {
        GameObject go = Obj(name, x, y, parent);
        Add<SpriteRenderer>(go);
        return go;
    }

    static void Peppa(List<C_Person> persons, string name, float x, float y, bool active = true)
    {
        persons.Add(Person(name, C_Enums.Person.Peppa, x, y, active));
    }

    static void George(List<C_Person> persons, string name, float x, float y, bool active = true)
    {
        persons.Add(Person(name, C_Enums.Person.George, x, y, active));
    }

    // Stick and bucket: the bucket goes under the hook, the stick knocks the key down, the gate opens.
    static void Game1()
    {
        C_Game1 g = Game<C_Game1>();
        Level(g);
        Peppa(g._persons, "Peppa", -4, -2);
        George(g._persons, "George", -6, -2);
        Peppa(g._persons, "PeppaBarrel", 2.33f, -2.65f, false);
        Peppa(g._persons, "PeppaStick", 2.33f, -2.65f, false);
        Peppa(g._persons, "PeppaGate", 4, -2, false);
        g._persons[0]._peppaThing = Spot("PeppaThing", 0, 1, g._persons[0].gameObject);
        g._items.Add(Item("Bucket", -2, 1, Spot("BucketSpot", 2, 0), false));
        g._items.Add(Item("Stick", 0, 2, Spot("StickSpot", 3, 3), false));
        g._items[0].item = C_Enums.GameItems.Vedro;
        g._items[0].isNeedToMove = true;
        g._items[1].item = C_Enums.GameItems.Stick;
        g._places.Add(Place("Hook", 3, 3, false));
        g._otherItems.Add(Other("GateLock", 5, 0, false));
        g._door = Door("Gate", 5, 0, false);
        g._currentPerson = g._persons[0];
    }

    // The cactus: water it, take the key it drops, open the door.
    static void Game2()
    {
        C_Game2 g = Game<C_Game2>();
        Level(g);
        Peppa(g._persons, "Peppa", -3, -2);
        George(g._persons, "George", -5, -2);
        g._places.Add(Place("Cactus", 2, 0));
        g._places[0].isActive = true;
        g._items.Add(Item("WateringCan", -1, 1, Spot("CactusPot", 2, -1)));
        g._door = Door("Door", 5, 0);
        g._items.Add(Item("Key", 2, 0, g._door.gameObject, true, null, false));
        g._otherItems.Add(Other("CactusBloom", 2, 1, false));
        Add<Animator>(g._otherItems[0].gameObject).enabled = false;
        g._particles.Add(Add<ParticleSystem>(Obj("Drops", 2, 1, null, false)));
    }

    // The hall: three things put back in their places, then the door opens.
    static void Game3()
    {
        C_Game3 g = Game<C_Game3>();
        Level(g);
        Peppa(g._persons, "Peppa", -4, -2);
        George(g._persons, "George", -6, -2);
        for (int i = 0; i < 3; i++)
        {
            g._items.Add(Item("Thing" + (i + 1), -2 + 2 * i, 2, Spot("Shelf" + (i + 1), -3 + 3 * i, 0)));
        }
        g._door = Door("Door", 5, 0);
    }

    // The latch: hand George the thing, he catches the latch, the door slides open.
    static void Game4()
    {
        C_Game4 g = Game<C_Game4>();
        Level(g);
        Peppa(g._persons, "Peppa", -3, -2);
        George(g._persons, "George", 3, 2);
        g._places.Add(Place("Latch", 4, 2));
        Spot("LatchBar", 0, 0.078f, g._places[0].gameObject);
        g._items.Add(Item("Hanger", -5, 1, Spot("HangerSpot", 1, 2)));
        g._door = Door("Door", 5, 0);
    }

    // The second floor: climb on a chair, find the key in the cupboard, George opens the gate.
    static void Game5()
    {
        C_Game5 g = Game<C_Game5>();
        Level(g);
        Set(g, "mv_table", Add<SpriteRenderer>(Obj("Table", 0, -1)));
        Set(g, "mv_chair1", Add<SpriteRenderer>(Obj("Chair1", 1, -1)));
        Set(g, "mv_chair2", Add<SpriteRenderer>(Obj("Chair2", 2, -1)));
        Peppa(g._persons, "Peppa", -5, -2);
        George(g._persons, "George", 5, -2);
        Peppa(g._persons, "PeppaChair", 1, 0, false);
        Peppa(g._persons, "PeppaCupboard", 1, 0, false);
        Peppa(g._persons, "PeppaKey", 1, -2, false);
        GameObject chairSpot = Spot("ChairSpot", 1, -1);
        for (int i = 0; i < 3; i++)
        {
            g._items.Add(Item("Chair" + (i + 1) + "Item", -6 + 2 * i, 2, chairSpot));
        }
        g._places.Add(Place("Cupboard", 0, 3));
        g._places.Add(Place("Box", 2, 3, false));
        g._items.Add(Item("GateKey", 2, 3, Spot("Keyhole", 6, 0), false));
        Spot("GateKeyShine", 0, 0, g._items[3].gameObject).SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            g._otherItems.Add(Other("Clothes" + (i + 1), -1 + i, 3, false));
        }
        g._doors.Add(Door("Gate", 6, 0));
    }

    // The newspaper trick: the key is pushed out of the keyhole onto the paper, then opens the door.
    static void Game6()
    {
        C_Game6 g = Game<C_Game6>();
        Level(g);
        g._door = Door("Door", 5, 0);
        Set(g, "_gazette", Spot("Gazette", 4, -1.5f));
        Peppa(g._persons, "Peppa", -4, -2);
        George(g._persons, "George", 3, -2, false);
        Peppa(g._persons, "PeppaPen", 4, -2, false);
        George(g._persons, "GeorgeBehind", 7, -2);
        g._places.Add(Place("PaperSpot", 4, -1.48f));
        g._items.Add(Item("Paper", -2, 2, g._places[0].gameObject));
        g._items.Add(Item("Pen", 0, 2, Spot("Keyhole", 5, 1), false));
        g._items.Add(Item("Key", 0, 0, Spot("Lock", 5, 0.5f), true, g._places[0].gameObject, false));
    }

    // The parrot: find its food in the drawer, and it lets the door open.
    static void Game7()
    {
        C_Game7 g = Game<C_Game7>();
        Level(g);
        Peppa(g._persons, "Peppa", -4, -2);
        George(g._persons, "George", -6, -2);
        // Not George: the level's hints and bad lines go to every active George.
        Peppa(g._persons, "Parrot", 3, 2);
        g._places.Add(Place("ParrotPerch", 3, 2));
        g._places.Add(Place("Drawer", -1, 0));
        g._items.Add(Item("Food", -1, 0, Spot("Bowl", 3, 1), false));
        g._door = Door("Door", 5, 0, false);
    }

    // The clutter: four things swiped away from the door.
    static void Game8()
    {
        C_Game8 g = Game<C_Game8>();
        Level(g, false);
        Peppa(g._persons, "Peppa", -4, -2);
        George(g._persons, "George", -6, -2);
        for (int i = 0; i < 4; i++)
        {
            g._items.Add(Item("Junk" + (i + 1), 1 + i, -1, null));
        }
        g._door = Door("Door", 5, 0);
    }

    // The ladder: drag it under the hatch, George climbs and opens it, the second ladder leads out.
    static void Game9()
    {
        C_Game9 g = Game<C_Game9>();
        Level(g, false);
        Peppa(g._persons, "Peppa", -4, -2);
        George(g._persons, "George", -6, -2);
        George(g._persons, "GeorgeClimb", 2, 0, false);
        George(g._persons, "GeorgeTop", 2, 2, false);
        George(g._persons, "GeorgeOut", 2, 3, false);
        g._lader = Add<C_Lader>(Sprite("Ladder", -2, 0));
        g._lader.isMoveble = true;
        g._lader._bound = new C_BoundX { left = -3, right = 3 };
        g._lader._delta = 0.5f;
        g._lader._targetX = 2;
        g._lader2 = Spot("Ladder2", 2, 3);
        g._lader2.SetActive(false);
        GameObject cover = Obj("Cover", 2, 3);
        g._places.Add(Place("Hatch", 0, 0, true, Obj("CoverPanel", 0, 0, cover)));
        g._door = Obj("Attic", 2, 4, null, false);
        g._places.Add(Place("AtticDoor", 0, 0, true, g._door));
    }

    // The tower: a pyramid of boxes, George climbs for the key, jumps onto the pillow, opens the door.
    static void Game10()
    {
        C_Game10 g = Game<C_Game10>();
        Level(g);
        Peppa(g._persons, "Peppa", -5, -2);
        George(g._persons, "George", 0, -2);
        g._persons[1].GetComponent<BoxCollider>().enabled = false;
        George(g._persons, "GeorgeKey", 0, 3, false);
        George(g._persons, "GeorgeTower", 0, 3, false);
        George(g._persons, "GeorgeWalk", 0, -2, false);
        George(g._persons, "GeorgeDoor", 5, -2, false);
        GameObject[] stacks = { Spot("Stack3", 0, 1), Spot("Stack2", 0, 0), Spot("Stack1", 0, -1) };
        for (int i = 0; i < 12; i++)
        {
            g._items.Add(Item("Box" + (i + 1), -6 + i, 2, stacks[i / 4]));
        }
        Add<Rigidbody>(g._items[11].gameObject);
        g._items2.Add(Item("Key", 0, 4, Spot("Lock", 6, 0)));
        g._items2.Add(Item("Pillow", 3, 2, Spot("PillowSpot", 1, -2), false));
        g._door = Door("Door", 6, 0);
    }

    // The mirror: pull off the blanket, clean the mirror, the light shows the door.
    static void Game11()
    {
        C_Game11 g = Game<C_Game11>();
        Level(g);
        Peppa(g._persons, "Peppa", -3, -2);
        George(g._persons, "George", -5, -2);
        g._persons[0]._peppaThing = Spot("Blanket", 0, 1, g._persons[0].gameObject);
        g._places.Add(Place("Mirror", 1, 1));
        g._stuff = Obj("Stuff", -1, 2, null, false);
        g._items.Add(Item("Rag", 0, 0, g._places[0].gameObject, false, g._stuff));
        g._otherItems.Add(Other("Dirt", 1, 1, false));
        g._otherItems.Add(Other("Darkness", 0, 0, false));
        g._ray = Obj("Ray", 1, 1, null, false);
        g._dust = Add<Animator>(Obj("Dust", 1, 1, null, false));
        g._door = Door("Door", 5, 0);
    }

    // The cobweb: the spider scares George, a broom clears the web, the door opens.
    static void Game12()
    {
        C_Game12 g = Game<C_Game12>();
        Level(g);
        Peppa(g._persons, "Peppa", -4, -2);
        Peppa(g._persons, "PeppaBroom", 2, -2, false);
        George(g._persons, "George", -6, -2);
        George(g._persons, "Spider", 3, 2);
        g._places.Add(Place("Corner", 3, 2));
        g._places.Add(Place("Cobweb", 3, 0, false));
        Spot("Web", 0, 0, g._places[1].gameObject);
        Set(g, "_chain", Obj("Chain", 3, 1, null, false));
        g._otherItems.Add(Other("Shadow", 3, 2, false));
        g._items.Add(Item("Broom", -1, 2, g._places[1].gameObject, false));
        g._door = Door("Door", 5, 0, false);
    }

    // The garden: clear the leaves, the bark hides a key, the chest holds the toy; back to the living room.
    static void Game13()
    {
        C_Game13 g = Game<C_Game13>();
        g._cameras.Add(Level(g, true, true));
        g._cameras.Add(Camera(3, 0, "Camera2"));
        g._cameras[1].orthographicSize = 3;
        g._cameras[1].gameObject.SetActive(false);
        GameObject chest = Sprite("Chest", 5, -1, null, true, false);
        Add<Animator>(chest).enabled = false;
        Set(g, "_chest", Add<C_Chest>(chest));
        Peppa(g._persons, "Peppa", -5, -2);
        Peppa(g._persons, "PeppaTree", 2, -2, false);
        George(g._persons, "George", 0, -2);
        for (int i = 0; i < 3; i++)
        {
            g._otherItems.Add(Other("Leaf" + (i + 1), -2 + i, 0, false));
        }
        g._places.Add(Place("Bark", 4, 1, false));
        Add<Animator>(g._places[0].gameObject);
        Spot("Hollow", 0, 0, g._places[0].gameObject).SetActive(false);
        g._items.Add(Item("Stone", -1, 3, g._places[0].gameObject, false));
        g._items.Add(Item("ChestKey", 4, 1, chest, false));
    }
}
