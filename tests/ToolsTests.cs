/*
 * Exercises the input, camera, movement, menu, editor, plan and file helpers one component at a
 * time. Each test builds objects through the Scene base, then drives them with Input settings,
 * touches, Host frames and simulated seconds, and checks positions, statics and animator flags.
 * The helpers at the top compare vectors and rotations with small tolerances and wrap a touch set
 * or a mouse state together with the frames that let inputC read it. The XML and text-file tests
 * use temporary paths and remove them in finally blocks.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ToolsTests : Scene
{
    /// <summary>
    /// Vectors count as equal within 0.001 units; rotations in Turned within 0.05 degrees.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) { Assert.True(Vector3.Distance(want, got) < 1e-3f, want + " != " + got); }
    static void Turned(Vector3 euler, Quaternion got) { Assert.True(Quaternion.Angle(Quaternion.Euler(euler), got) < 0.05f, euler + " != " + got.eulerAngles); }
    /// <summary>
    /// Input.touches is read on the next frame, so each touch set is followed by one frame.
    /// </summary>
    static void Touches(params Touch[] t) { Input.touches = t; Host.Frame(); }
    /// <summary>
    /// All moved touches sit at y 300; only x and the per-frame delta vary.
    /// </summary>
    static Touch Moved(float x, float dx, float dy) { return new Touch { phase = TouchPhase.Moved, position = new Vector2(x, 300), deltaPosition = new Vector2(dx, dy) }; }
    static void Mouse(bool down, int frames = 1) { Input.SetMouseButton(0, down); Host.Frames(frames); }

    // inputC turns mouse and touch into click, pan and zoom.
    [Fact]
    public void InputCClicksDragsZoomsAndPansByTouch()
    {
        Add<EventSystem>("events");
        Add<Camera>("cam").tag = "MainCamera";
        Add<inputC>("input");
        Host.Frame();
        // A quick press and release sets click for one frame only; a press held for 15 frames
        // gives no click.
        Mouse(true); Mouse(false);
        Assert.True(inputC.click);
        Host.Frame();
        Assert.False(inputC.click);
        Mouse(true, 15); Mouse(false);
        Assert.False(inputC.click);

        // While the button is held, a mouse x of 5 comes out as a move of 3, y -1 passes through,
        // and peleJuda is set. A scroll of 0.5 gives a zoom of -1.
        Input.SetAxis("Mouse X", 5); Input.SetAxis("Mouse Y", -1);
        Mouse(true);
        Assert.True(inputC.peleJuda);
        Assert.Equal(new Vector2(3, -1), inputC.inputMove);
        Input.SetAxis("Mouse X", 0); Input.SetAxis("Mouse Y", 0); Input.SetAxis("Mouse ScrollWheel", 0.5f);
        Mouse(false);
        Assert.False(inputC.peleJuda);
        Assert.Equal(new Vector2(-1, 0), inputC.inputZoom);

        // Releasing over UI gives no click.
        Input.pointerOverUI = true;
        Mouse(true); Mouse(false);
        Assert.False(inputC.click);
        Input.pointerOverUI = false;

        // After a second with no input, the first tap acts as a mouse click.
        var tap = new Touch { position = new Vector2(400, 300) }; // the first tap: touch acts as the mouse
        Host.Seconds(1); Touches(tap); tap.phase = TouchPhase.Ended; Touches(tap);
        Assert.True(inputC.click);
        // A single moving finger pans; a delta of (5, 100) comes out as (1, 2).
        Touches(Moved(100, 5, 100));
        Assert.Equal(new Vector2(1, 2), inputC.inputMove);
        // Two fingers 200 apart that each move 10 outward widen the gap by 20; that gives a zoom
        // of -20 / 600 x 40, about -1.33, and ends the pan.
        Touches(Moved(100, -10, 0), Moved(300, 10, 0));
        Assert.Equal(-20 / 600f * 40, inputC.inputZoom.x, 4);
        Assert.Equal(Vector2.zero, inputC.inputMove); // a second finger ends the pan
        Touches(Moved(100, 5, 100));
        Assert.Equal(Vector2.zero, inputC.inputZoom); // and lifting it ends the pinch
        // With no fingers down, the pan keeps going and fades: (1, 2) becomes (0.98, 1.98) after
        // one frame and zero after three seconds.
        Touches();
        Assert.Equal(new Vector2(0.98f, 1.98f), inputC.inputMove);
        Host.Seconds(3);
        Assert.Equal(Vector2.zero, inputC.inputMove);
    }

    // moverPos turns, moves and zooms from inputC's statics.
    [Fact]
    public void MoverPosTurnsMovesAndZoomsWithinLimits()
    {
        Transform turned = null, moved = null, zoomer = null;
        Host.Build(() =>
        {
            var a = Add<moverPos>("rotor");
            a.transform.position = new Vector3(0, 0, -5);
            // The rotor starts at z -5 and zooms toward its zoomTarget at z -10. Pitch is limited
            // to ±30 and yaw to ±180.
            turned = a.transform; // no movingTarget: each mover moves itself
            a.zoomTarget = Go("far").transform;
            a.zoomTarget.position = new Vector3(0, 0, -10);
            a.judejimooTipas = moverPos.JudejimooTipas.sukti;
            a.inputRotLimits = new Vector4(-180, 180, -30, 30);
            zoomer = a.transform;
            var b = Add<moverPos>("mover");
            moved = b.transform;
            moved.localPosition = new Vector3(1, 0, 0);
            b.zoomTarget = Go("z").transform;
            b.zoomTipas = moverPos.ZoomTipas.none;
            // The second mover only moves and starts at local x 1; inputLimits caps its travel.
            b.inputLimits = new Vector2(2, 2);
        });
        // One frame of a move of (-2, -5) turns the yaw by -20 to 340 and drives the pitch to its
        // 30 limit; a zoom of 1 moves the rotor from z -5 to -4.
        inputC.inputMove = new Vector2(-2, -5);
        inputC.inputZoom = new Vector2(1, 0);
        Host.Frame();
        Turned(new Vector3(30, 340, 0), turned.localRotation);
        Near(new Vector3(0, 0, -4), zoomer.position);
        // After ten frames in all the yaw is at the -180 limit, read as 180, the mover has gone to
        // x -1 and the rotor has stopped at z -2.
        Host.Frames(9);
        Turned(new Vector3(30, 180, 0), turned.localRotation);
        Near(new Vector3(-1, 0, -2), moved.localPosition);
        Near(new Vector3(0, 0, -2), zoomer.position);
    }

    // The small camera helpers.
    [Fact]
    public void CameraHelpersClipFaceSplitDisableAndScroll()
    {
        var cam = Add<Camera>("cam");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        // The camera is 10 units from this target, so the far plane becomes 10 + 2 = 12.
        Add<CameraControl>("target").atstumoKorekcija = 2;
        var face = Add<lookAtCamera>("label");
        face.transform.position = new Vector3(3, 0, 0);
        var split = Add<splitCamera>("split");
        split.kamera = cam;
        split.startas = Go("a").transform;
        split.pabaiga = Go("b").transform;
        // The split end at x 200 gives a viewport width of 200 / 800 = 0.25, and 0.5 once the
        // screen is 400 wide.
        split.pabaiga.position = new Vector3(200, 0, 0);
        var holder = Add<uiColizionRemove>("ui");
        // Colliders under the holder are turned off, nested ones included.
        var box = Add<BoxCollider>("box", holder.transform);
        var mesh = Add<MeshCollider>("mesh", box.transform);
        var scroll = Add<offset>("water");
        scroll.gameObject.AddComponent<MeshRenderer>();
        scroll.animate = true;
        Host.Seconds(1);
        Assert.Equal(12, cam.farClipPlane, 4);
        Near((cam.transform.position - face.transform.position).normalized, face.transform.forward);
        Assert.Equal(0.25f, cam.rect.width, 4);
        Assert.False(box.enabled || mesh.enabled);
        Assert.Equal(0.49f, scroll.renderer.material.GetTextureOffset("_MainTex").x, 3);
        Screen.width = 400;
        Host.Frame();
        Assert.Equal(0.5f, cam.rect.width, 4);
    }

    // pathMover, flat and on the globe.
    [Fact]
    public void PathMoverWalksAndLoopsTheList()
    {
        // Both movers go at speed 10 through (0,0,0), (2,0,0) and (2,0,2); the globe mover's first
        // point is moved to (0, 0, 5).
        pathMover flat = null, globe = null;
        Host.Build(() =>
        {
            flat = Add<pathMover>("flat");
            flat.flat = true;
            globe = Add<pathMover>("globe");
            foreach (var m in new[] { flat, globe })
            {
                m.agent = Go("agent");
                m.speed = 10;
                m.list = new[] { Go("p0"), Go("p1"), Go("p2") };
                m.list[1].transform.position = new Vector3(2, 0, 0);
                m.list[2].transform.position = new Vector3(2, 0, 2);
            }
            globe.list[0].transform.position = new Vector3(0, 0, 5);
        });
        Host.Frames(6);
        // Six frames cover three units of path: two to the second point and one toward the third.
        Near(new Vector3(2, 0, 1), flat.agent.transform.position);
        Near(new Vector3(2, 0, 1), globe.agent.transform.position);
        // The globe mover puts its agent under an object named Agentas.
        Assert.Equal("Agentas", globe.agent.transform.parent.name);
        Host.Frames(6);
        // Six frames later the globe agent has come back to its first point, so the list loops.
        Near(new Vector3(0, 0, 5), globe.agent.transform.position);
        Host.Frames(16);
        Near(new Vector3(0.2f, 0, 0), flat.agent.transform.position);
    }

    // Show/hide and animator switch buttons, and the start selection.
    [Fact]
    public void ShowHideSwitchesAndStartSelection()
    {
        animationControl control = null;
        meniuFirst menu = null;
        // Set before the scene is built, so selectOnStart reads selection 1 when it starts.
        UiControl.selected = 1;
        var tree = Host.Prefab(Go("tree"));
        Host.Build(() =>
        {
            control = Add<animationControl>("buttons");
            control.shwoHideObjektai = new[] { Go("o0"), Go("o1"), Go("o2") };
            control.offOn = Add<Animator>("panel").gameObject;
            menu = Add<meniuFirst>("menu");
            menu.targetAnim = Add<Animator>("menuPanel").gameObject;
            var start = Add<selectOnStart>("spot");
            start.transform.position = new Vector3(3, 0, 0);
            start.prefab = new[] { Go("other"), tree };
        });
        Host.Frame();
        // ShowHide(2) leaves only the third object active; ShowHide(3), past the end, changes
        // nothing.
        control.ShowHide(2);
        control.ShowHide(3);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(control.shwoHideObjektai, o => o.activeSelf));
        var panel = control.offOn.GetComponent<Animator>();
        control.OffOn();
        Assert.True(panel.GetBool("OffOn"));
        // OffOnMap closes the panel and clears both menu statics as well.
        UiControl.meniuOn = selectorObjeect.offOn = true;
        control.OffOnMap();
        Assert.False(panel.GetBool("OffOn") || UiControl.meniuOn || selectorObjeect.offOn);
        // MeniuOfOn toggles meniuOn each call.
        menu.MeniuOfOn();
        Assert.True(menu.targetAnim.GetComponent<Animator>().GetBool("meniuOn"));
        menu.MeniuOfOn();
        Assert.False(menu.targetAnim.GetComponent<Animator>().GetBool("meniuOn"));
        // The start spot makes a child named Medis_Nr_1 at its own position.
        var made = GameObject.Find("spot").transform.Find("Medis_Nr_1");
        Near(new Vector3(3, 0, 0), made.position);
    }

    // uiEditor switches edit tools on and off; Tab reloads the level in the other mode.
    [Fact]
    public void EditModeSwitchesToolsAndTabReloads()
    {
        uiEditor editor = null;
        int loads = 0;
        Host.AddScene(0, () =>
        {
            // was is false on the first load and true on each later one. Each load builds the
            // tools in the state opposite to the mode the editor should end in, so the checks show
            // that uiEditor switched them.
            bool was = loads++ > 0;
            var root = Go("UI");
            var control = root.AddComponent<UiControl>();
            control.redaguoti = true;
            control.scenos = new[] { Group(new[] { 0 }, "start") };
            control.startScena = control.offSet = new[] { 0, 0 };
            root.AddComponent<UiLoader>().controlButton = new[] { Go("home"), Go("back") };
            editor = Add<uiEditor>("editor");
            editor.editor = Add<MeshAnaliser>("mesh");
            editor.editor.editMode = editor.editor.enabled = was;
            editor.reader = Add<MapReader>("reader");
            editor.reader.enabled = !was;
            editor.editorList = new[] { Go("tools") };
            editor.hideList = new[] { Go("labels") };
            editor.editorList[0].SetActive(was);
            editor.hideList[0].SetActive(!was);
        });
        // In edit mode the mesh tool is enabled and in edit mode, the reader is off, the tool list
        // is shown and the hide list is hidden; out of edit mode all five are reversed.
        System.Action<bool> shows = on => Assert.Equal(new[] { on, on, !on, on, !on }, new[] { editor.editor.editMode,
            editor.editor.enabled, editor.reader.enabled, editor.editorList[0].activeSelf, editor.hideList[0].activeSelf });
        Host.Load(0);
        Host.Frame();
        shows(true);
        // Holding Tab reloads scene 0 within two frames, and the reloaded scene comes up out of
        // edit mode.
        Input.SetKey(KeyCode.Tab, true);
        Host.Frames(2);
        Assert.Equal(2, loads);
        shows(false);
    }

    // UiPlanas, ticked in edit mode, lays out the plan's and the legend's buttons.
    [Fact]
    public void ShopPlanButtonsGetNumbersNamesAndColours()
    {
        Application.isPlaying = false;
        UiPlanas plan = null;
        // Makes a button with a text and an image under the given parent; the shop gets three
        // buttons and the legend two.
        System.Func<Transform, UiText> button = p =>
        {
            var b = Add<UiText>("b", p);
            b.tekstas = Add<Text>("t", b.transform);
            b.paveikslelis = Add<Image>("i", b.transform);
            return b;
        };
        Host.Build(() =>
        {
            plan = Add<UiPlanas>("plan");
            plan.uiParduotuve = Go("shop");
            plan.uiLegenda = Go("legend");
            for (int i = 0; i < 2; i++) { button(plan.uiParduotuve.transform); button(plan.uiLegenda.transform); }
            button(plan.uiParduotuve.transform).tekstas.text = "x";
            plan.meniuNr = new[] { 3, 4 };
            plan.name = new[] { "Pienas", "Duona" };
            plan.spalvos = new[] { Color.red, Color.green };
            plan.shopText = false;
            plan.textSize = 30;
        });
        Host.Frame();
        // Buttons are gathered only when search is set, and search is cleared again after one
        // frame.
        Assert.Empty(plan.knopkesLayout);
        plan.search = true;
        Host.Frame();
        Assert.False(plan.search);
        Assert.Equal(3, plan.knopkesLayout.Length);
        foreach (var list in new[] { plan.knopkesLayout, plan.knopkesLegenda })
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(new[] { 3, 4 }[i], list[i].loadLevel);
                Assert.Equal(plan.name[i], list[i].tekstas.text);
                Assert.Equal(plan.name[i], list[i].name);
                Assert.Equal(30, list[i].tekstas.fontSize);
                Assert.Equal(plan.spalvos[i], list[i].paveikslelis.color);
                // With shopText off, only the legend buttons show their text. The third shop
                // button, which has no name, keeps its x but has its text disabled.
                Assert.Equal(list == plan.knopkesLegenda, list[i].tekstas.enabled);
            }
        Assert.Equal("x", plan.knopkesLayout[2].tekstas.text);
        Assert.False(plan.knopkesLayout[2].tekstas.enabled);
    }

    // MonsterContainer saves and loads XML; a DTD is refused.
    [Fact]
    public void MonsterXmlRoundTripsAndRefusesDtd()
    {
        string file = Path.GetTempFileName();
        try
        {
            var box = new MonsterContainer { Monsters = new[] { 4, 7 } };
            box.Save(file);
            Assert.Equal(box.Monsters, MonsterContainer.Load(file).Monsters);
            string xml = File.ReadAllText(file);
            Assert.Equal(box.Monsters, MonsterContainer.LoadFromText(xml).Monsters);
            // A DOCTYPE with an internal entity put in front of the root must make loading throw,
            // with DTD named in the inner exception's message.
            string dtd = "<!DOCTYPE MonsterCollection [<!ENTITY e \"9\">]>";
            var e = Assert.ThrowsAny<System.Exception>(() => MonsterContainer.LoadFromText(xml.Replace("<MonsterCollection", dtd + "<MonsterCollection")));
            Assert.Contains("DTD", e.InnerException.Message);
        }
        finally { File.Delete(file); }
    }

    // TxtLoader writes and reads texts under text/ of the working directory.
    [Fact]
    public void TxtLoaderRoundTripsListsAndTexts()
    {
        // The working directory is switched to a fresh temporary folder and put back before that
        // folder is deleted, so the text/ folder and its files do not outlive the test.
        string old = Directory.GetCurrentDirectory(), dir = Directory.CreateTempSubdirectory().FullName;
        try
        {
            Directory.SetCurrentDirectory(dir);
            Directory.CreateDirectory("text");
            var list = new[] { "Vilnius", "Kaunas" };
            TxtLoader.SaveList(list, "a");
            Assert.Equal(list, TxtLoader.LoadList("a", 2));
            TxtLoader.SaveList2(list, "b");
            Assert.Equal(list, TxtLoader.LoadList2("b", 2));
            TxtLoader.SaveTxt("Sveiki", "c");
            Assert.Equal("Sveiki", TxtLoader.LoadTxt("c"));
            // SaveTxt writes c.txt under text/ of the working directory.
            Assert.True(File.Exists(Path.Combine(dir, "text", "c.txt")));
        }
        finally { Directory.SetCurrentDirectory(old); Directory.Delete(dir, true); }
    }
}
