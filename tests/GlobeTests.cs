/*
 * Exercises the globe and map scripts in small scenes built from unit quads in the z = 0 plane,
 * seen by a camera at z = -10 that is tagged MainCamera so Camera.main and ScreenAt can find it. A
 * click is simulated by projecting a world point to the screen, putting Input.mousePosition there
 * and pressing and releasing mouse button 0 across frames; most checks then read the colour of one
 * region's material. World and Rotator fill the shared fields globe, kamera and mover, so
 * RegionColor and the camera checks work only after they ran inside Host.Build. Quads, Region and
 * Labels must agree on coordinates for each click to land on the intended region.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GlobeTests : Scene
{
    /// <summary>
    /// Valued regions are expected at Color.Lerp(Def, Val, value): value 0.5 gives halfway from
    /// white to red. Mark is the highlight colour, and Def is the colour every new Material starts
    /// with.
    /// </summary>
    static readonly Color Def = Color.white, Val = Color.red, Mark = Color.yellow;
    // Labels of the four regions; the camera pivot turns to face their negated positions.
    static readonly Vector3[] Labels = { new Vector3(5, 0, 0), new Vector3(0, 0, 5), new Vector3(-5, 0, 0), new Vector3(3, -2, 5) };

    /// <summary>
    /// Filled by World with target A, then target B, two regions each, so region n lives on globe[n
    /// / 2] as material n % 2.
    /// </summary>
    GameObject[] globe;
    Transform kamera;
    moverPos mover;

    static void Is(Color want, Color got) { Assert.True(want == got, want + " != " + got); }

    // A quad of size 1 per region (its own submesh and material), side by side from x0 at z=0.
    static GameObject Quads(string name, float x0, int regions)
    {
        var go = Go(name);
        var v = new Vector3[regions * 4];
        var mesh = new Mesh { subMeshCount = regions };
        for (int r = 0; r < regions; r++)
        {
            // Region r spans x0 + r to x0 + r + 1 and y -0.5 to 0.5. For A (x0 = -2) that gives x
            // -2..-1 and -1..0; for B (x0 = 1) it gives x 1..2 and 2..3, leaving an empty gap from
            // 0 to 1.
            float x = x0 + r;
            v[r * 4] = new Vector3(x, -0.5f, 0); v[r * 4 + 1] = new Vector3(x, 0.5f, 0);
            v[r * 4 + 2] = new Vector3(x + 1, 0.5f, 0); v[r * 4 + 3] = new Vector3(x + 1, -0.5f, 0);
        }
        mesh.vertices = v;
        // Two triangles per region: r = 1 gives 4,5,6 and 4,6,7. The stub's triangles property
        // joins the submeshes in order, so a MeshCollider hit reports triangleIndex 2r or 2r + 1
        // for region r.
        for (int r = 0; r < regions; r++) mesh.SetTriangles(new[] { r * 4, r * 4 + 1, r * 4 + 2, r * 4, r * 4 + 2, r * 4 + 3 }, r);
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        // One new material per submesh, so each region's colour can be changed and read on its
        // own.
        go.AddComponent<MeshRenderer>().materials = Enumerable.Range(0, regions).Select(i => new Material()).ToArray();
        // No sharedMesh is set, so raycasts use the MeshFilter's mesh through the stub collider's
        // fallback.
        go.AddComponent<MeshCollider>();
        return go;
    }

    /// <summary>
    /// Needs a camera tagged MainCamera in the scene; without one, Camera.main is null.
    /// </summary>
    static Vector3 ScreenAt(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    static void Click(Vector3 world)
    {
        // The button is held for one frame and released, then two more frames run, so reactions to
        // the press, to the release and on the frame after have all happened before the test
        // asserts.
        Input.mousePosition = ScreenAt(world);
        Input.SetMouseButton(0, true); Host.Frame();
        Input.SetMouseButton(0, false); Host.Frames(2);
    }

    // Region n: 0,1 on target A (x -2..0), 2,3 on target B (x 1..3).
    static Vector3 Region(int n) { return new Vector3(n < 2 ? -1.5f + n : 1.5f + n - 2, 0, 0); }
    /// <summary>
    /// Region(0..3) are the quad centres x -1.5, -0.5, 1.5 and 2.5. Region 3, for example, is
    /// globe[1].materials[1], the quad at x 2..3.
    /// </summary>
    Color RegionColor(int n) { return globe[n / 2].renderer.materials[n % 2].color; }

    MapReader World()
    {
        // With the default rotation the camera looks along +z, so from z = -10 it sees the quads
        // at z = 0 head on.
        var cam = Add<Camera>("cam");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        Add<inputC>("input");
        globe = new[] { Quads("A", -2, 2), Quads("B", 1, 2) };
        // MeshId gets both targets in this order, which matches the numbering of regions 0 and 1
        // on A and 2 and 3 on B that the tests rely on.
        Add<MeshId>("meshId").target = globe;
        return Add<MapReader>("reader");
    }

    WorldRotate Rotator(MapReader reader, bool pazymeti)
    {
        var holder = Add<LabelId>("labels");
        // One label object per Labels entry. A pick with Id n is expected to turn the pivot to
        // face -Labels[n].
        holder.label = Labels.Select((p, i) => { var l = Go("label" + i); l.transform.position = p; return l; }).ToArray();
        kamera = Go("kamera").transform;
        mover = kamera.gameObject.AddComponent<moverPos>();
        mover.judejimooTipas = moverPos.JudejimooTipas.sukti;
        mover.zoomTipas = moverPos.ZoomTipas.none;
        mover.movingTarget = kamera;
        mover.zoomTarget = Go("zoom").transform;
        var rotate = Add<WorldRotate>("rotate");
        rotate.zemelapis = reader; rotate.label = holder; rotate.kamera = kamera; rotate.target = Go("target").transform;
        // startId 1 makes the pivot start facing -Labels[1].
        rotate.kamerosJudintojas = mover; rotate.startId = 1; rotate.selector = true; rotate.pazymeti = pazymeti;
        return rotate;
    }

    // Clicks pick regions across two MeshId targets; values, highlight and ClearData colour them.
    [Fact]
    public void MapReaderPicksAndColoursRegions()
    {
        MapReader reader = null;
        Host.Build(() => { reader = World(); Add<Mapper>("mapper").zemelapiuSkaicius = 2; });
        Host.Frame();
        Assert.Equal(2, MapReader.selectedMap);

        // Region 3 is clicked before region 1, so the second click shows that the selection
        // changes.
        Click(Region(3));
        Assert.Equal(3, reader.selected);
        Click(Region(1));
        Assert.Equal(1, reader.selected);
        // y = 3 is above every quad (they span y -0.5..0.5), so this click hits nothing and the
        // selection must stay 1.
        Click(new Vector3(0, 3, 0));
        Assert.Equal(1, reader.selected);

        // Region 0 gets value 0.5 and is expected halfway from white to red. Setting inValstybe[0]
        // to 2 makes region 2 the marked one, and the untouched regions 1 and 3 stay at Def.
        reader.setValue(0, 0.5f, "a");
        reader.inValstybe[0] = 2;
        reader.UpdateMap();
        Is(Color.Lerp(Def, Val, 0.5f), RegionColor(0));
        Is(Def, RegionColor(1));
        Is(Mark, RegionColor(2));
        Is(Def, RegionColor(3));

        // ClearData and an inValstybe[0] of -1 both come before UpdateMap, after which regions 0
        // and 2 are expected back at Def.
        reader.ClearData();
        reader.inValstybe[0] = -1;
        reader.UpdateMap();
        Is(Def, RegionColor(0));
        Is(Def, RegionColor(2));
    }

    // The camera pivot starts facing startId, turns to a picked country and hands back to moverPos.
    [Fact]
    public void WorldRotateTurnsToThePickedCountry()
    {
        WorldRotate rotate = null;
        MapReader reader = null;
        Host.Build(() => { reader = World(); rotate = Rotator(reader, true); });
        Host.Frame();
        // Labels[1] is (0, 0, 5), so the pivot starts looking along (0, 0, -1). After 1.2 s,
        // moverPos is expected to be running again.
        Assert.True(Vector3.Angle(kamera.forward, -Labels[1]) < 0.01f);
        Host.Seconds(1.2f);
        Assert.True(mover.enabled);

        // Picking region 3 starts a turn. Id and naujaVieta change at once, and moverPos is
        // switched off while WorldRotate drives the pivot.
        Click(Region(3));
        Assert.Equal(3, rotate.Id);
        Assert.True(rotate.naujaVieta);
        Assert.False(mover.enabled);
        Is(Mark, RegionColor(3));
        Is(Def, RegionColor(1));

        // -Labels[1] = (0, 0, -5) and -Labels[3] = (-3, 2, -5) are about 36 degrees apart, so
        // after 1.1 s the pivot must be within about 3.6 degrees of the target.
        float turn = Vector3.Angle(-Labels[1], -Labels[3]);
        Host.Seconds(1.1f);
        Assert.True(Vector3.Angle(kamera.forward, -Labels[3]) < turn * 0.1f);
        Assert.True(mover.enabled);
        Assert.False(rotate.naujaVieta);
        // -Labels[3] points upward (y = 2), a pitch of about -19 degrees that eulerAngles reports
        // as x ≈ 341. moverPos is expected to receive it in inputRot as x - 360 ≈ -19, with the
        // yaw first.
        Assert.True(kamera.eulerAngles.x > 270);
        Assert.Equal(new Vector3(kamera.eulerAngles.y, kamera.eulerAngles.x - 360, 0), mover.inputRot);

        // A goTo to the country already faced (as the item editor sends) ends, and picks count again.
        rotate.goTo = true;
        // Waiting as long as the earlier turns lets this goTo finish before the next click is
        // tested.
        Host.Seconds(1.2f);
        Click(Region(1));
        Assert.Equal(1, rotate.Id);
    }

    // Basket item origins get values; picking one selects, highlights and turns to it; delete rebuilds.
    [Fact]
    public void BasketOriginsOnTheGlobe()
    {
        // The basket holds catalogue items 0 and 1. With prekesKilme {0, 3, 1}, their origins are
        // regions 0 and 3, while region 1, item 2's origin, has no basket item.
        UiKrepselis.AddJustItem(0);
        UiKrepselis.AddJustItem(1);
        WorldRotate rotate = null;
        UiKrepselisItem[] rows = null;
        Host.Build(() =>
        {
            var all = Add<visosPrekes>("catalogue");
            all.setup = true; all.notLoad = true;
            all.prekesPavadinimas = new[] { "a", "b", "c" };
            all.prekesKaina = new[] { 1f, 2f, 3f };
            all.prekesKilme = new[] { 0, 3, 1 };
            var reader = World();
            rotate = Rotator(reader, false);
            var origins = Add<PrekiuZemelapis>("origins");
            origins.map = reader; origins.worldRotate = rotate;
            var list = Go("list").transform;
            rows = new[] { Add<UiKrepselisItem>("row0", list), Add<UiKrepselisItem>("row1", list) };
            // rows[1] is given Id 1, so deleting rows[0] is expected to leave only item 1 in
            // UiKrepselis.prekes.
            rows[1].Id = 1;
        });
        Host.Frame();
        // Each origin in the basket is expected a tenth of the way from white to red; region 1
        // stays at Def.
        Color valued = Color.Lerp(Def, Val, 0.1f);
        Is(valued, RegionColor(0));
        Is(valued, RegionColor(3));
        Is(Def, RegionColor(1));
        Host.Seconds(1.2f);

        // Region 1 has no basket item, so the pick is expected to leave UiControl.selected at 0
        // and region 1 unmarked.
        Click(Region(1));
        Host.Seconds(1.2f);
        Assert.Equal(0, UiControl.selected);
        Is(Def, RegionColor(1));

        // Region 3 is item 1's origin, so it is selected, marked and turned to. After 1.2 s the
        // pivot should face -Labels[3] within 5 degrees.
        Click(Region(3));
        Assert.Equal(3, UiControl.selected);
        Is(Mark, RegionColor(3));
        Assert.Equal(3, rotate.Id);
        Host.Seconds(1.2f);
        Assert.True(Vector3.Angle(kamera.forward, -Labels[3]) < 5);

        // Deleting item 0 clears region 0's colour, while region 3 keeps its colour because item 1
        // still comes from there.
        rows[0].DeletItem();
        Host.Frames(2);
        Assert.Equal(new[] { 1 }, UiKrepselis.prekes);
        Is(Def, RegionColor(0));
        Is(valued, RegionColor(3));
    }

    // Mapper's data sets scale and colour map regions; hover shows the texts, click loads the level.
    [Fact]
    public void MapperShowsDataSetsOnRegions()
    {
        Color grey = Color.gray, selectColor = new Color(0.996f, 0.860f, 0.363f, 0.0f);
        Host.AddScene(3, () => Go("level3"));
        map a = null, b = null;
        Mapper mapper = null;
        Text[] texts = null;
        Host.Build(() =>
        {
            var cam = Add<Camera>("cam");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            mapper = Add<Mapper>("mapper");
            mapper.gameObject.AddComponent<Animator>();
            mapper.spalvos = new[] { Color.red, Color.blue };
            mapper.spalva = grey;
            mapper.meniu = Add<Animator>("meniu").gameObject;
            texts = new[] { Add<Text>("name"), Add<Text>("about"), Add<Text>("about2") };
            mapper.valstybesTekstas = texts[0].gameObject; mapper.aprasymoTekstas = texts[1].gameObject; mapper.aprasymoTekstas2 = texts[2].gameObject;
            // Two one-region maps, a at x -2.5..-1.5 and b at x 1.5..2.5. value[k] is each map's
            // figure in data set k, and spalvos[k] is that set's colour.
            a = Quads("A", -2.5f, 1).AddComponent<map>();
            a.value = new[] { 0.5f, 0.25f }; a.pavadinimas = "A"; a.aprasymas = new[] { "a0" }; a.aprasymasAntra = new[] { "A0", "A1" };
            b = Quads("B", 1.5f, 1).AddComponent<map>();
            b.value = new[] { 0f, 0.75f }; b.pavadinimas = "B"; b.zaidimoLygis = 3;
        });
        Host.Frame();
        // In data set 0, a's value 0.5 gives halfway from grey to red and a height of 2.5. b's 0
        // leaves it grey with its collider off, and the stub raycast skips disabled colliders.
        Is(Color.Lerp(grey, Color.red, 0.5f), a.renderer.material.color);
        Assert.Equal(2.5f, a.transform.localScale.y, 4);
        Is(grey, b.renderer.material.color);
        Assert.False(b.collider.enabled);

        // (-2, 0, 0) lies on a. Hovering is expected to raise a to height 4, use selectColor, fill
        // the three texts from pavadinimas, aprasymas[0] and aprasymasAntra[0], and open the menu.
        Input.mousePosition = ScreenAt(new Vector3(-2, 0, 0));
        Host.Frame();
        Assert.Equal(4f, a.transform.localScale.y, 4);
        Is(selectColor, a.renderer.material.color);
        Assert.Equal(new[] { "A", "a0", "A0" }, texts.Select(t => t.text));
        var menu = mapper.meniu.GetComponent<Animator>();
        Assert.True(menu.GetBool("OffOn"));

        // (0, 4, 0) is above both maps. a is back at rest height by 1.5 s, but the menu is
        // expected to stay open until some time between 1.5 and 2.1 s.
        Input.mousePosition = ScreenAt(new Vector3(0, 4, 0));
        Host.Seconds(1.5f);
        Assert.Equal(2.5f, a.transform.localScale.y, 4); // back at rest height
        Assert.True(menu.GetBool("OffOn"));
        Host.Seconds(0.6f);
        Assert.False(menu.GetBool("OffOn"));

        // Data set 1 uses blue. a's 0.25 goes a quarter of the way to blue at height 2, and b's
        // 0.75 colours it and enables its collider, so the click on b can load its zaidimoLygis,
        // scene 3.
        mapper.ButtonPaspausta(1);
        Host.Frame();
        Assert.Equal(1, mapper.GetComponent<Animator>().GetInteger("Veiksmas"));
        Is(Color.Lerp(grey, Color.blue, 0.25f), a.renderer.material.color);
        Assert.Equal(2f, a.transform.localScale.y, 4);
        Is(Color.Lerp(grey, Color.blue, 0.75f), b.renderer.material.color);
        Assert.True(b.collider.enabled);

        Click(new Vector3(2, 0, 0));
        Assert.Equal(3, Application.loadedLevel);
    }

    // The legend is built in edit mode; in play it marks the map on show and fits the screen.
    [Fact]
    public void MapLegendBuiltInEditModeFollowsTheMap()
    {
        // With isPlaying false, the first frame runs as in the editor, where generuoti builds the
        // entries from the prefab and is then expected to reset.
        Application.isPlaying = false;
        var entry = Go("entry");
        Add<Text>("name", entry.transform);
        Add<Image>("spalva", entry.transform);
        Host.Prefab(entry);
        var colours = new[] { Color.red, Color.green, Color.blue };
        infoMapGenerator gen = null;
        Host.Build(() =>
        {
            gen = Add<CanvasScaler>("legend").gameObject.AddComponent<infoMapGenerator>();
            gen.prefab = entry; gen.generatoriausVieta = Go("entries", gen.transform).transform;
            gen.pavadinimas = new[] { "one", "two", "three" }; gen.spalvos = colours; gen.generuoti = true;
        });
        Host.Frame();
        Transform list = gen.generatoriausVieta;
        Assert.Equal(3, list.childCount);
        Assert.False(gen.generuoti);
        var info = gen.GetComponent<inforMap>();
        for (int i = 0; i < 3; i++)
        {
            Transform e = list.GetChild(i);
            Assert.Equal(gen.pavadinimas[i], e.GetComponentInChildren<Text>().text);
            Is(colours[i], e.Find("spalva").GetComponent<Image>().color);
            Assert.Same(e.gameObject, info.objektai[i]);
            Assert.Same(e.Find("spalva").gameObject, info.spalvosObjektai[i]);
        }
        Assert.Equal(gen.pavadinimas, info.pavadinimas);
        // Expected as 50 + 50 plus 80 per entry: 100 + 240 = 340 for three entries.
        Assert.Equal(50 * 2 + 3 * 80, info.ilgis);

        Mapper.mapNumber = 1;
        Application.isPlaying = true;
        Host.Frame();
        // With mapNumber 1, only entry 1's colour swatch is shown, and the scale factor stays at
        // 1.
        Assert.Equal(new[] { false, true, false }, info.spalvosObjektai.Select(o => o.activeSelf));
        var scaler = gen.GetComponent<CanvasScaler>();
        Assert.Equal(1f, scaler.scaleFactor);

        Mapper.mapNumber = 2;
        Screen.height = 200;
        Host.Frame();
        Assert.Equal(new[] { false, false, true }, info.spalvosObjektai.Select(o => o.activeSelf));
        // With mapNumber 2 and a 200-pixel screen, ilgis becomes 50 + 160 + 50 = 260 and
        // scaleFactor 200 / 260, about 0.77.
        Assert.Equal(200f / info.ilgis, scaler.scaleFactor);
        Assert.Equal(50 + 80 * 2 + 50, info.ilgis);
    }

    // sizeChanger scales each bar by its value and colours its children.
    [Fact]
    public void SizeChangerScalesAndColoursBars()
    {
        Application.isPlaying = false;
        Transform[] bars = null;
        Host.Build(() =>
        {
            var s = Add<sizeChanger>("bars");
            bars = new[] { Go("bar0").transform, Go("bar1").transform };
            // Each bar gets one MeshRenderer child, whose material is expected to take the bar's
            // colour.
            foreach (Transform bar in bars) Add<MeshRenderer>("part", bar);
            // Each expected scale is 1 + dydis × value on each axis. Value 2 gives (1, 1 + 0.5·2,
            // 1 + 0.25·2) = (1, 2, 1.5), and value 4 gives (1, 3, 2).
            s.objektai = bars; s.dydis = new Vector3(0, 0.5f, 0.25f);
            s.reiksmes = new[] { 2f, 4f }; s.spalva = new[] { Color.red, Color.green }; s.update = true;
        });
        Host.Frame();
        Assert.True(new Vector3(1, 2, 1.5f) == bars[0].localScale);
        Assert.True(new Vector3(1, 3, 2) == bars[1].localScale);
        Is(Color.red, bars[0].GetChild(0).renderer.material.color);
        Is(Color.green, bars[1].GetChild(0).renderer.material.color);
    }
}
