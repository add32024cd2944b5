using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Picking through the camera ray: regions, objects and 3D buttons under the mouse.</summary>
public class PickingTests : Scene
{
    // Screen points left and right of the centre; their rays hit the globe's front faces here.
    static readonly Vector2 Left = new Vector2(300, 350), Right = new Vector2(500, 350);
    static readonly Vector3 LeftHit = new Vector3(-1.6233f, 0.8117f, -1.5650f), RightHit = new Vector3(1.6233f, 0.8117f, -1.5650f);
    static readonly Vector2 Nothing = new Vector2(400, 590);

    /// <summary>Main camera at (0,0,-10) looking +z, and the pointer input.</summary>
    static void View()
    {
        var cam = Go("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        Add<inputC>("input");
    }

    /// <summary>An octahedron of radius 4 round the origin: submesh 0 the west half (x&lt;0),
    /// submesh 1 the east half, one material each.</summary>
    static GameObject Globe()
    {
        var go = Go("globe");
        var mesh = new Mesh { vertices = new[] { new Vector3(-4, 0, 0), new Vector3(4, 0, 0), new Vector3(0, 4, 0), new Vector3(0, -4, 0), new Vector3(0, 0, -4), new Vector3(0, 0, 4) } };
        mesh.subMeshCount = 2;
        mesh.SetTriangles(new[] { 0, 2, 4, 0, 4, 3, 0, 3, 5, 0, 5, 2 }, 0);
        mesh.SetTriangles(new[] { 1, 4, 2, 1, 3, 4, 1, 5, 3, 1, 2, 5 }, 1);
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        go.AddComponent<MeshRenderer>().materials = new[] { new Material { color = Color.gray }, new Material { color = Color.gray } };
        go.AddComponent<MeshCollider>();
        return go;
    }

    static void Point(Vector2 at) { Input.mousePosition = at; Host.Frame(); }

    static void Click(Vector2 at, int button = 0)
    {
        Input.mousePosition = at;
        Input.SetMouseButton(button, true);
        Host.Frame();
        Input.SetMouseButton(button, false);
        Host.Frame();
    }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }
    static void Near(Color expected, Color actual)
    {
        Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) < 0.01f, expected + " != " + actual);
    }

    // MeshId numbers the regions of both targets, generate puts a label cube at each region's
    // centre into a fresh LabelId holder, and in edit a click moves the hit region's label there.
    [Fact]
    public void GenerateLabelsEveryRegionAndEditMovesTheClickedOne()
    {
        MeshLocator locator = null;
        Host.Build(() =>
        {
            View();
            // A second target beside the globe: a square fanned round its centre (6,4,0).
            var island = Go("island");
            var mesh = new Mesh { vertices = new[] { new Vector3(6, 4, 0), new Vector3(5, 3, 0), new Vector3(5, 5, 0), new Vector3(7, 5, 0), new Vector3(7, 3, 0) } };
            mesh.triangles = new[] { 0, 1, 2, 0, 2, 3, 0, 3, 4, 0, 4, 1 };
            island.AddComponent<MeshFilter>().sharedMesh = mesh;
            island.AddComponent<MeshRenderer>();
            island.AddComponent<MeshCollider>();
            Add<MeshId>("map").target = new[] { Globe(), island };
            locator = Add<MeshLocator>("locator");
            locator.laikytojasPrefab = Host.Prefab(Go("holder"));
            locator.laikytojasPrefab.AddComponent<LabelId>();
            locator.kubas = Host.Prefab(Go("kubas"));
            locator.generate = true;
        });
        Host.Frame();

        Assert.Equal(3, MeshId.valstybiuSkaicius);
        Assert.False(locator.generate);
        GameObject[] label = locator.laikytojas.GetComponent<LabelId>().label;
        Assert.Equal(3, label.Length);
        Assert.All(label, l => Assert.Same(locator.laikytojas, l.transform.parent));
        Near(new Vector3(-4, 0, 0), label[0].transform.position);
        Near(new Vector3(4, 0, 0), label[1].transform.position);
        Near(new Vector3(6, 4, 0), label[2].transform.position);

        locator.edit = true;
        Click(new Vector2(712, 480));
        Assert.Equal(2, locator.selected);
        Near(new Vector3(6.0044f, 3.4641f, 0), label[2].transform.position);
        Near(new Vector3(-4, 0, 0), label[0].transform.position);

        Click(Right);
        Assert.Equal(1, locator.selected);
        Near(RightHit, label[1].transform.position);
        // turned toward the globe's centre
        Near(-RightHit.normalized, label[1].transform.forward);
    }

    // Selector tints the hovered region's material and gives the previous one defColor back.
    [Fact]
    public void SelectorTintsTheHoveredRegionAndRestoresThePrevious()
    {
        GameObject globe = null;
        Host.Build(() =>
        {
            View();
            globe = Globe();
            var s = Add<Selector>("selector");
            s.target = globe;
            s.defColor = Color.green;
            s.mouseColor = Color.red;
        });
        Material[] m = globe.renderer.materials;

        Point(Right);
        Near(Color.green, m[0].color);
        Near(Color.red, m[1].color);

        Point(Left);
        Near(Color.red, m[0].color);
        Near(Color.green, m[1].color);
    }

    // Live selectorObjeect tints the listed object under the pointer and restores it when the
    // pointer leaves; a click (not through UI) selects the item with the menu's offset, opens the
    // menu and shows the object's (remapped) text in the info bar.
    [Fact]
    public void ClickOnListedObjectSelectsItemOpensMenuAndShowsItsText()
    {
        GameObject a = null, b = null;
        Text text = null;
        Animator bar = null;
        Host.Build(() =>
        {
            View();
            Add<EventSystem>("events");
            var control = Add<UiControl>("ui");
            control.scenos = new[] { Group(new[] { 0 }, "shop") };
            control.startScena = new[] { 0, 0 };
            control.offSet = new[] { 3 };
            a = Add<BoxCollider>("a").gameObject;
            b = Add<BoxCollider>("b").gameObject;
            a.transform.position = new Vector3(-3, 0, 0);
            b.transform.position = new Vector3(3, 0, 0);
            a.AddComponent<MeshRenderer>().material.color = Color.blue;
            b.AddComponent<MeshRenderer>().material.color = Color.gray;
            var sel = Add<selectorObjeect>("selector");
            sel.objektai = new[] { a, b };
            sel.live = true;
            sel.selectOn = true;
            sel.selectedNr = new[] { 0, 2 };
            sel.spalva = Color.red;
            sel.gameObject.AddComponent<selectorForUi>();
            var info = Add<infoBarAnimator>("infoBar");
            info.tekst = Add<Text>("text", info.transform).gameObject;
            info.tekstai = new[] { "zero", "one", "two" };
            info.offOn = Add<Animator>("bar").gameObject;
            bar = info.offOn.GetComponent<Animator>();
            text = info.tekst.GetComponent<Text>();
            Add<InfoBarSelector>("infoSelector").infoBar = info.gameObject;
        });
        Point(Nothing);

        Point(new Vector2(556, 300));
        Near(Color.red, b.renderer.material.color);
        Near(Color.blue, a.renderer.material.color);
        Point(Nothing);
        Near(Color.gray, b.renderer.material.color);
        Assert.False(selectorObjeect.mouseOn);

        // a click over UI picks nothing
        Input.pointerOverUI = true;
        Click(new Vector2(556, 300));
        Assert.False(UiControl.meniuOn);
        Assert.Equal("", text.text);

        Input.pointerOverUI = false;
        Click(new Vector2(556, 300));
        Assert.Equal(1 + 3, UiControl.itemSelected);
        Assert.True(UiControl.meniuOn);
        Assert.Equal("two", text.text);
        Assert.True(bar.GetBool("OffOn"));
    }

    // SelectGo fades toward selectColor while hovered and back after the pointer leaves; a
    // click while hovered loads its level.
    [Fact]
    public void SelectGoFadesOnHoverAndClickLoadsItsLevel()
    {
        Renderer button = null, plain = null;
        Host.AddScene(2, () => Go("level 2"));
        Host.Build(() =>
        {
            View();
            var go = Go("button");
            button = go.AddComponent<MeshRenderer>();
            button.material.color = Color.black;
            var s = go.AddComponent<SelectGo>();
            s.selectColor = Color.white;
            s.zaidimoLygis = 2;
            plain = Go("plain").AddComponent<MeshRenderer>();
            plain.material.color = Color.red;
            plain.gameObject.AddComponent<SelectGo>().select = false;
        });
        Point(Nothing);
        Near(Color.black, button.material.color);
        Near(Color.red, plain.material.color); // keeps its colour without select

        Input.mousePosition = new Vector2(400, 300);
        Host.Frames(5);
        Near(new Color(0.4f, 0.4f, 0.4f), button.material.color);
        Host.Frames(10);
        Near(Color.white, button.material.color);

        Input.mousePosition = Nothing;
        Host.Frames(5);
        Assert.True(button.material.color.r < 0.7f && button.material.color.r > 0.5f);
        Host.Frames(10);
        Near(Color.black, button.material.color);
        Assert.Equal(0, Application.loadedLevel);

        Click(new Vector2(400, 300));
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("level 2"));
    }

    // worldMover puts the current marker where a click hits the globe, standing upright on it
    // (turned toward the centre); a right click moves on to the next marker and places it.
    [Fact]
    public void WorldMoverPlacesMarkersOnTheGlobe()
    {
        GameObject first = null, second = null;
        Host.Build(() =>
        {
            View();
            var mover = Add<worldMover>("mover");
            mover.apskritimas = Globe();
            first = Go("marker 0");
            second = Go("marker 1");
            mover.placeObject = new[] { first, second };
        });
        Point(Nothing);

        Click(Left);
        Near(LeftHit, first.transform.position);
        Near(LeftHit.normalized, first.transform.up);
        Near(Vector3.zero, second.transform.position);

        Click(Right, 1);
        Near(RightHit, second.transform.position);
        Near(RightHit.normalized, second.transform.up);
        Near(LeftHit, first.transform.position);

        // UiPaint lays a copy where the button goes down on its sheet; letting go off it ends the stroke.
        var sheet = Add<BoxCollider>("sheet");
        sheet.transform.position = new Vector3(0, 4.6f, 0);
        var paint = Add<UiPaint>("paint");
        paint.popierius = sheet.gameObject;
        paint.prefab = Host.Prefab(Go("piece"));
        Input.SetMouseButton(0, true);
        Point(Camera.main.WorldToScreenPoint(new Vector3(0, 4.6f, -0.5f)));
        Point(Left);
        Input.SetMouseButton(0, false);
        Point(Left);
        Point(Camera.main.WorldToScreenPoint(new Vector3(0.3f, 4.6f, -0.5f)));
        Assert.NotNull(GameObject.Find("klonas:1"));
        Assert.Null(GameObject.Find("klonas:2"));
    }
}
