/*
 * Drives the shop scripts through Host. Tests build a scene, press buttons by calling their
 * methods or clicking world points, and check the labels, money and item lists that the scripts
 * keep in static fields. Catalogue fills a visosPrekes from arrays given in code, and Label and
 * Shown create and read the Text labels. Because money and item lists are statics, each test
 * depends on Scene restoring them. The expected sums then show the starting amounts, for example
 * 38 after buying an item priced 2 means 40 before.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Scene
{
    // The catalogue as a scene holds it: visosPrekes copies its inspector arrays to the statics.
    static void Catalogue(float[] kainos, params string[] names)
    {
        var v = Add<visosPrekes>("catalogue");
        // With setup and notLoad set, the given arrays are used as they are;
        // CatalogueReadsItsTextAssetsOnce covers the path without notLoad.
        v.setup = true; v.notLoad = true; v.prekesPavadinimas = names; v.prekesKaina = kainos;
        // Descriptions are the names in lower case, so item B is described as b in the item panel
        // check.
        v.prekesAprasymas = names.Select(n => n.ToLower()).ToArray();
        // A separate new sprite for each item lets the panel's image be matched by reference.
        v.prekesImage = names.Select(n => new Sprite()).ToArray();
    }

    static void Camera3D() { var c = Add<Camera>("camera"); c.tag = "MainCamera"; c.transform.position = new Vector3(0, 0, -10); }

    static Text Label(string name) { return Add<Text>(name); }
    static string Shown(GameObject label) { return label.GetComponent<Text>().text; }

    /// <summary>
    /// x is a world point on the line y = 0, z = 0 seen through the main camera, so the boxes and
    /// regions placed along x are hit by their world x.
    /// </summary>
    static void Point(float x) { Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, 0, 0)); Host.Frame(); }

    static void Click(float x)
    {
        // The button is already down on the frame the pointer arrives and is released on the next
        // frame.
        Input.SetMouseButton(0, true); Point(x);
        Input.SetMouseButton(0, false); Host.Frame();
    }

    // BackButton(3) first only closes the item panel; the second press loads scene 3.
    static void BackTwice(System.Action<int> back)
    {
        // The caller must have added scene 3 with Host.AddScene, or the second press has no scene
        // to reach.
        back(3); Host.Frame();
        Assert.Equal(0, Application.loadedLevel);
        back(3); Host.Frame();
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void MenuButtonsFromTheSceneList()
    {
        UiButton list = null;
        Host.Build(() =>
        {
            // Three names but only two levels, so meniu's entry 2 points past them; the test
            // expects that third button to be inactive and grey.
            var group = Group(new[] { 1, 2 }, "a", "b", "c");
            group.meniu = new[] { 0, 1, 2 };
            Add<UiControl>("control").scenos = new[] { group };
            var m = Add<UiMeniu>("meniu");
            m.meniu = Add<Animator>("panel").gameObject;
            m.meniuText = list = Add<UiButton>("buttons");
            var button = Go("button");
            button.AddComponent<UiText>().tekstas = Add<Text>("label", button.transform);
            m.prefab = Host.Prefab(button);
        });
        // Scene 1 is registered before the frame so that the first button's LoadLevel can reach
        // it.
        Host.AddScene(1, () => { }); Host.Frame();
        var buttons = list.GetComponentsInChildren<UiText>();
        Assert.Equal(new[] { "a", "b", "c" }, buttons.Select(b => b.tekstas.text));
        Assert.Equal(new[] { true, true, false }, buttons.Select(b => b.active));
        Assert.Equal(Color.gray, buttons[2].tekstas.color);
        buttons[0].LoadLevel(); Host.Frame();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ItemPanelFollowsTheSelectionAndBuys()
    {
        UiMeniu m = null;
        Host.Build(() =>
        {
            var c = Add<UiControl>("control");
            c.scenos = new[] { Group(new[] { 0, 3 }, "start", "basket"), Group(new[] { 2 }, "shop") };
            // startScena picks group 1, whose offset of 1 turns selection 0 into item 1.
            c.startScena = new[] { 1, 0 }; c.offSet = new[] { 0, 1 };
            Catalogue(new[] { 1f, 2f }, "A", "B");
            Add<UiKrepselis>("basket");
            m = Add<UiMeniu>("meniu");
            m.meniu = Add<Animator>("panel").gameObject;
            m.prekesPavadinimas = Label("name"); m.prekesAprasymas = Label("about"); m.prekesKaina = Label("price");
            m.prekesPaveikslelis = Add<Image>("image");
            m.krepselisPrekes = Label("count"); m.krepselisPinigai = Label("money");
        });
        Host.AddScene(3, () => { }); Host.Frame();
        UiControl.UpdateSelected(0); // item 1 through the offset of group 1
        Host.Frame();
        // Item 1 is B, priced 2, and the price is shown with a euro sign.
        Assert.Equal(new[] { "B", "b", "2€" }, new[] { m.prekesPavadinimas.text, m.prekesAprasymas.text, m.prekesKaina.text });
        Assert.Same(visosPrekes.itemsImage[1], m.prekesPaveikslelis.sprite);
        m.PirktiPreke();
        // Buying B at 2 leaves 38, so the basket held 40 before.
        Assert.Equal(38f, UiKrepselis.money);
        Assert.Equal(new[] { 1 }, UiKrepselis.prekes);
        // The count and money labels already show the purchase without another frame.
        Assert.Equal(new[] { "1", "38€" }, new[] { m.krepselisPrekes.text, m.krepselisPinigai.text });
        // The basket button leads to scene 3, which is registered at the start of the test.
        m.KrepselisLevel(); Host.Frame();
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void BasketRowsDeleteAndF2FillsTheBasket()
    {
        Transform holder = null;
        Host.Build(() =>
        {
            Catalogue(new[] { 0f, 3f }, "A", "B");
            Add<UiKrepselis>("basket");
            Add<UiLoader>("loader").controlButton = new[] { Go("home"), Go("back") };
            var gen = Add<UiKrepselisGenerator>("list");
            // test with testItem fills the basket on start with items 1 and then 0, one row each.
            gen.test = true; gen.testItem = new[] { 1, 0 };
            holder = (gen.holder = Go("holder")).transform;
            var row = Go("row");
            row.AddComponent<UiKrepselisItem>().prekesPavadinimas = Add<Text>("name", row.transform);
            gen.prefab = Host.Prefab(row);
            gen.end = Host.Prefab(Go("end"));
        });
        Host.Frame();
        var rows = holder.GetComponentsInChildren<UiKrepselisItem>();
        // Item 0's row reads preke neaktyvi instead of its name A.
        Assert.Equal(new[] { "B", "preke neaktyvi" }, rows.Select(r => r.prekesPavadinimas.text));
        // The end prefab is placed after both rows, as child 2.
        Assert.Equal("end(Clone)", holder.GetChild(2).name);
        // Deleting the row for item 1 gives back its price: 40 + 3 = 43. It leaves item 0, sets
        // PrekiuZemelapis.atnaujinti and removes that row, leaving one row and the end marker.
        rows[0].DeletItem(); Host.Frame();
        Assert.Equal(43f, UiKrepselis.money);
        Assert.Equal(new[] { 0 }, UiKrepselis.prekes);
        Assert.True(PrekiuZemelapis.atnaujinti);
        Assert.Equal(2, holder.childCount);
        // F2 replaces the list instead of appending to it: item 0 from before is gone.
        Input.SetKey(KeyCode.F2, true); Host.Frame();
        Assert.Equal(new[] { 1 }, UiKrepselis.prekes);
    }

    [Fact]
    public void CartButtonsNeedItems()
    {
        Button cart = null; Text count = null;
        Host.Build(() =>
        {
            var c = Add<UiKrepselioControl>("cart");
            c.krepselis = new[] { (cart = Add<Button>("cartButton")).gameObject };
            c.krepselisPrekes = new[] { count = Label("count") };
        });
        // The control rereads the static basket every frame, so the button follows AddJustItem and
        // Clear one frame later.
        Host.Frames(2);
        Assert.False(cart.interactable);
        UiKrepselis.AddJustItem(0); Host.Frame();
        Assert.True(cart.interactable);
        Assert.Equal("1", count.text);
        UiKrepselis.prekes.Clear(); Host.Frame();
        Assert.False(cart.interactable);
    }

    [Fact]
    public void CatalogueReadsItsTextAssetsOnce()
    {
        Host.Build(() =>
        {
            var v = Add<visosPrekes>("catalogue");
            v.setup = true; v.prekesPavadinimas = new[] { "x", "y" }; v.prekesKaina = new float[2];
            // Names and prices are split on #, valstybes on newlines, and prices are parsed as
            // floats.
            v.prekes = new TextAsset("A#B"); v.kainos = new TextAsset("1.5#2"); v.kilme = new TextAsset("1#0");
            v.valstybes = new TextAsset("Lietuva\nLatvija");
        });
        // A second catalogue with notLoad and other names must not overwrite the statics loaded
        // from the text assets.
        Host.Build(() =>
        {
            var again = Add<visosPrekes>("again");
            again.setup = true; again.notLoad = true; again.prekesPavadinimas = new[] { "C" };
        });
        Assert.Equal(new[] { "A", "B" }, visosPrekes.itemsPavadinimas);
        Assert.Equal(new[] { 1.5f, 2f }, visosPrekes.itemsKaina);
        Assert.Equal(new[] { 1, 0 }, visosPrekes.itemsKilme);
        Assert.Equal(new[] { "Lietuva", "Latvija" }, visosPrekes.itemsValstybes);
    }

    [Fact]
    public void ItemEditorStoresTypedValuesAndFiles()
    {
        // The editor's files go into the text folder under the working directory, so the test
        // moves into a temporary folder and moves back in finally.
        string old = Directory.GetCurrentDirectory(), dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(dir, "text"));
        try
        {
            Directory.SetCurrentDirectory(dir);
            UIPrekesEditor ed = null;
            InputField name = null, price = null;
            Host.Build(() =>
            {
                Catalogue(new[] { 1f, 2f }, "A", "B");
                ed = Add<UIPrekesEditor>("editor");
                ed.worldrotate = Add<WorldRotate>("globe");
                ed.worldrotate.enabled = false; // no globe turns in this scene
                ed.holder = Go("holder");
                ed.prefab = Host.Prefab(Go("row"));
                ed.prefab.AddComponent<UiKrepselisItem>();
                ed.end = Host.Prefab(Go("end"));
                name = Add<InputField>("nameField");
                // Each field's text component is the same Text the editor reads, so text typed
                // into the field is what the editor sees.
                ed.prekesPavadinimas = name.textComponent = Add<Text>("name", name.transform);
                price = Add<InputField>("priceField");
                ed.prekesKaina = price.textComponent = Add<Text>("price", price.transform);
            });
        Host.Frame();
            var rows = ed.holder.GetComponentsInChildren<UiKrepselisItem>();
            // The editor lists one row per item and opens with item 0 in the fields.
            Assert.Equal((2, "A"), (rows.Length, name.text));
            name.text = "C"; price.text = "7";
            // Edit on row 1 first stores C and 7 into the item being shown, item 0, and then loads
            // item 1, B at 2, into the fields.
            rows[1].Edit(); Host.Frame();
            Assert.Equal(new[] { "B", "2" }, new[] { name.text, price.text });
            Assert.Equal(new[] { "C", "B" }, visosPrekes.itemsPavadinimas);
            Assert.Equal(new[] { 7f, 2f }, visosPrekes.itemsKaina);
            visosPrekes.itemsKilme[1] = 4;
            // SaveTxt writes names, prices and itemsKilme; after they are wiped in memory, LoadTxt
            // must bring back C, B, 7, 2 and the 4 set before saving.
            ed.SaveTxt();
            visosPrekes.itemsPavadinimas = new[] { "", "" };
            visosPrekes.itemsKaina[0] = visosPrekes.itemsKilme[1] = 0;
            ed.LoadTxt();
            Assert.Equal(new[] { "C", "B" }, visosPrekes.itemsPavadinimas);
            Assert.Equal(new[] { 7f, 2f }, visosPrekes.itemsKaina);
            Assert.Equal(new[] { 0, 4 }, visosPrekes.itemsKilme);
        }
        finally
        {
            // The working directory is moved out of the temporary folder before that folder is
            // deleted.
            Directory.SetCurrentDirectory(old);
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void ObjectPickOpensItemAfterOneSecond()
    {
        PrekiuKrepselis shop = null;
        Host.Build(() =>
        {
            Camera3D();
            Add<inputC>("input");
            Catalogue(new[] { 1f, 2f }, "A", "B");
            // Boxes at x -3 and 3, listed in that order, so the box at 3 is item 1, B.
            var goods = new[] { -3f, 3f }.Select(x =>
            {
                var box = Add<MeshRenderer>("box" + x).gameObject;
                box.AddComponent<BoxCollider>().transform.position = new Vector3(x, 0, 0);
                return box;
            }).ToArray();
            shop = Add<PrekiuKrepselis>("shop");
            shop.GetComponent<selectorObjeect>().objektai = goods;
            // setupMoney sets the starting money; buying B at 2 later leaves 48, so it starts at
            // 50.
            shop.setupMoney = true;
            shop.pavadinimas = Label("name").gameObject; shop.kaina = Label("price").gameObject;
            shop.prekiuTextObect = Label("count").gameObject; shop.piniguTextObect = Label("money").gameObject;
        });
        Host.AddScene(3, () => { }); Host.Frame();
        Click(3); // within the first second: ignored
        Assert.False(PrekiuKrepselis.offOn);
        // After a full second, the same click opens the item panel for box 1.
        Host.Seconds(1);
        Click(3);
        Assert.True(PrekiuKrepselis.offOn);
        Assert.Equal(new[] { "B", "2€" }, new[] { Shown(shop.pavadinimas), Shown(shop.kaina) });
        shop.PirktiPreke();
        Assert.Equal(48f, PrekiuKrepselis.money);
        Assert.Equal(new[] { "1", "48€" }, new[] { Shown(shop.prekiuTextObect), Shown(shop.piniguTextObect) });
        // Leaving through BackButton also clears offOn.
        BackTwice(shop.BackButton);
        Assert.False(PrekiuKrepselis.offOn);
    }

    [Fact]
    public void RegionPickTintsAndOpensItem()
    {
        krepselis shop = null; Renderer map = null;
        Host.Build(() =>
        {
            Camera3D();
            Add<inputC>("input");
            // Two regions side by side: submesh 0 left of x=0, submesh 1 right of it.
            var mesh = new Mesh { vertices = new[] { new Vector3(-4, -2, 0), new Vector3(-4, 2, 0), new Vector3(0, 2, 0), new Vector3(0, -2, 0), new Vector3(4, 2, 0), new Vector3(4, -2, 0) } };
            mesh.SetTriangles(new[] { 0, 1, 2, 0, 2, 3 }, 0);
            mesh.SetTriangles(new[] { 3, 2, 4, 3, 4, 5 }, 1);
            map = Add<MeshRenderer>("map");
            map.materials = new[] { new Material(), new Material() };
            map.gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
            map.gameObject.AddComponent<MeshCollider>();
            shop = Add<krepselis>("shop");
            shop.target = map.gameObject; shop.mouseColor = Color.red; shop.setupMoney = true;
            // prekesNr maps submesh index to item: submesh 1 is item 0, A at 3.
            shop.prekesNr = new[] { 1, 0 }; shop.prekesPavadinimas = new[] { "A", "B" }; shop.prekesKaina = new[] { 3f, 5f };
            shop.pavadinimas = Label("name").gameObject; shop.kaina = Label("price").gameObject;
        });
        Host.AddScene(3, () => { }); Host.Frame();
        // Hovering submesh 1 tints material 1; moving to submesh 0 tints material 0 and turns
        // material 1 white again.
        Point(2);
        Assert.Equal(Color.red, map.materials[1].color);
        Point(-2);
        Assert.Equal(new[] { Color.red, Color.white }, map.materials.Select(x => x.color));
        // Clicking x 2 opens submesh 1, which prekesNr maps to item A, priced 3.
        Click(2);
        Assert.True(krepselis.offOn);
        Assert.Equal(new[] { "A", "3€" }, new[] { Shown(shop.pavadinimas), Shown(shop.kaina) });
        shop.PirktiPreke();
        // 50 minus A's price of 3 gives 47, and the basket records item 0.
        Assert.Equal(47f, krepselis.money);
        Assert.Equal(new[] { 0 }, krepselis.prekes);
        BackTwice(shop.BackButton);
    }

    [Fact]
    public void LevelButtonsReachTheirScenes()
    {
        loader load = null; PrekesInfo info = null; PelnasAnim anim = null; mobileOrDesktop md = null;
        // Every scene runs the same builder, so after each load load, info, anim and md point at
        // the objects of the scene loaded last.
        for (int i = 0; i < 5; i++)
            Host.AddScene(i, () =>
            {
                Add<UiControl>("control").scenos = new[] { Group(new[] { 0, 2 }, "a", "b"), Group(new[] { 4 }, "c") };
                load = Add<loader>("loader");
                (info = Add<PrekesInfo>("info")).loadLevel = new[] { 3 };
                anim = Add<PelnasAnim>("anim");
                anim.gameObject.AddComponent<Animator>();
                anim.anim = new bool[1]; anim.boolName = new[] { "open" };
                md = Add<mobileOrDesktop>("md");
                md.desktop = new[] { Go("desktop") }; md.mobile = new[] { Go("mobile") };
                md.desktop[0].SetActive(false);
                md.loadScene = new[] { Vector2.zero, new Vector2(1, 0) }; // group 1, level 0
            });
        Host.Load(0);
        // Each press gets two frames for the load before loadedLevel is checked.
        void Press(System.Action press, int level) { press(); Host.Frames(2); Assert.Equal(level, Application.loadedLevel); }
        Press(() => load.LoadLevel(2), 2);
        // Index 0 reaches 3, the only entry in loadLevel; index 1 reaches scene 1.
        Press(() => info.LoadLevel(0), 3);
        Press(() => info.LoadLevel(1), 1);
        var animator = anim.GetComponent<Animator>();
        // Each press flips the open bool, so two presses leave it false.
        anim.ButtonPaspausta(0);
        Assert.True(animator.GetBool("open"));
        anim.ButtonPaspausta(0);
        Assert.False(animator.GetBool("open"));
        // On this host md shows desktop and hides mobile, the reverse of how the scene set them
        // up.
        Assert.Equal((true, false), (md.desktop[0].activeSelf, md.mobile[0].activeSelf));
        // loadScene[1] is group 1, level 0, and group 1's only level is 4.
        Press(() => md.LoadScene(1), 4);
    }
}
