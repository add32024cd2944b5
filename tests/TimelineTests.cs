/*
 * Exercises the timeline, chart, body-part selector and line-label components by building small
 * scenes through the Scene base, running frames and then reading component fields and UiControl
 * statics. Each test builds its objects inside a Host.Build callback, assigning the locals
 * declared before it. It then drives the scene with Host.Frame or Host.Frames, or with Input, and
 * checks the result. Info, Camera3D and Chart are shared builders, and the static arrays supply
 * the years, their descriptions and the monthly temperature and rainfall of two places.
 * Application.isPlaying and isEditor are set at the start of a test when a component must run as
 * in edit mode.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimelineTests : Scene
{
    /// <summary>
    /// years and texts are parallel, with three entries each: a year title and its description
    /// share an index.
    /// </summary>
    static readonly string[] years = { "1990", "2000", "2010" }, texts = { "first", "second", "third" };
    /// <summary>
    /// Twelve monthly temperatures and rainfall amounts for the first place; they sum to 76 and
    /// 650, so the chart test expects a mean of 6.3 and a total of 650.
    /// </summary>
    static readonly float[] c0 = { -5, -4, 0, 6, 12, 15, 18, 17, 12, 7, 1, -3 }, mm0 = { 40, 35, 40, 45, 60, 70, 80, 75, 60, 50, 50, 45 };
    /// <summary>
    /// The second place: temperatures sum to 296, a mean of 24.7, and rainfall sums to 725.
    /// </summary>
    static readonly float[] c1 = { 20, 21, 23, 25, 27, 28, 28, 28, 27, 25, 23, 21 }, mm1 = { 5, 5, 10, 20, 30, 40, 200, 250, 120, 30, 10, 5 };

    /// <summary>
    /// Builds an info bar whose titles are the years and whose descriptions are the texts, so a
    /// selection by index can be checked against texts[i].
    /// </summary>
    static UiTextBarInfo Info()
    {
        var info = Add<UiTextBarInfo>("info");
        info.infoTextAprasymas = texts; info.infoTextPavadinimas = years;
        return info;
    }

    /// <summary>
    /// Tagged MainCamera so Camera.main finds it; at z -10 it looks along +z at objects placed near
    /// the origin.
    /// </summary>
    static void Camera3D()
    {
        var cam = Add<Camera>("camera").gameObject;
        cam.tag = "MainCamera"; cam.transform.position = new Vector3(0, 0, -10);
    }

    static string Txt(GameObject g) { return g.GetComponent<Text>().text; }

    // A climate chart over a 600 x 400 panel with two places, as the scene holds it.
    static chartShow Chart()
    {
        // Place 0, Vilnius, is the one shown at start; seleced later picks index 1.
        Add<chartData>("data").duomenys = new[] { new cartInfo.chart("Vilnius", c0, mm0), new cartInfo.chart("Kairas", c1, mm1) };
        var show = Add<chartShow>("chart");
        show.lentele = Add<RectTransform>("panel", show.transform);
        // With the pivot at the lower-left corner, the chart's expected local positions count from
        // that corner: x up to 600 and y up to 400.
        show.lentele.pivot = Vector2.zero; show.lentele.sizeDelta = new Vector2(600, 400);
        show.lentele.position = new Vector3(100, 50, 0);
        show.animacija = show.gameObject.AddComponent<Animator>();
        // With 8 here, the chart test expects seven horizontal grid lines.
        show.linijos2Kiekis = 8;
        show.pavadinimas = Add<Text>("name", show.transform);
        // Thirteen labels each: indices 0 to 11 hold the months and index 12 holds the yearly mean
        // temperature and the rainfall total.
        show.Ctext = Enumerable.Range(0, 13).Select(i => Add<Text>("c" + i, show.transform)).ToArray();
        show.MMtext = Enumerable.Range(0, 13).Select(i => Add<Text>("mm" + i, show.transform)).ToArray();
        return show;
    }

    // timeLine2 builds markers from its prefab, slides its target and tells the info bars.
    [Fact]
    public void TimelinePlacesMarkersAndStepsThroughYears()
    {
        timeLine2 line = null; infoBarAnimator bar = null;
        Host.Build(() =>
        {
            // The marker template gets a RectTransform, one year Text and an img child that marks
            // the selected year; Host.Prefab turns it into the prefab the timeline copies.
            var marker = Go("marker"); marker.AddComponent<RectTransform>();
            var button = marker.AddComponent<timeLineButton>();
            button.tekstas = new[] { Add<Text>("year", marker.transform) };
            button.img = Go("img", marker.transform);
            line = Add<timeLine2>("timeline");
            line.prefab = Host.Prefab(marker);
            line.linija = Add<RectTransform>("linija");
            line.lineEnd = Go("end");
            // These weights sum to 4. The expected marker offsets 0, width/4 and width/2 are the
            // running sums 0, 1 and 2 before each marker, in quarters of the line width.
            line.metai = years; line.aprasymas = texts; line.timePosition = new float[] { 1, 1, 2 };
            line.uiTextBarInfo = Info();
            bar = Add<infoBarAnimator>("bar"); line.infoBar = bar.gameObject;
            line.next = Go("next"); line.prev = Go("prev");
            line.nextText = Add<Text>("nt").gameObject; line.prevText = Add<Text>("pt").gameObject;
            // One Next moves the target by atstumas, from x 20 to -80. The check below expects it
            // about 48 percent of the way after 13 frames and all the way after 33, with y kept at
            // 5.
            line.target = Go("strip"); line.target.transform.position = new Vector3(20, 5, 0);
            line.atstumas = -100; line.judejimoGreitis = 0.5f;
        });
        Host.Frame();

        var m = line.lineBuble;
        Assert.Equal(3, m.Length);
        float width = line.linija.rect.width;
        // 800 - 42.5 - 204 gives a line width of 553.5.
        Assert.Equal(800 - 170 / 4f - 170 * 1.2f, width, 3); // screen less the UiControl margins
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(years[i], m[i].GetComponent<timeLineButton>().tekstas[0].text);
            Assert.Equal(new[] { 0, width / 4, width / 2 }[i], m[i].transform.localPosition.x, 3);
            // Only the selected marker, the first at start, shows its img.
            Assert.Equal(i == 0, m[i].GetComponent<timeLineButton>().img.activeSelf);
        }
        // At the first year there is nothing before it, so prev is hidden while next is shown.
        Assert.False(line.prev.activeSelf);
        Assert.True(line.next.activeSelf);
        Assert.Equal(texts[0], UiControl.infoText);

        line.Next();
        Host.Frames(13);
        Assert.InRange(line.target.transform.position.x, 20 - 100 * 0.48f - 1, 20 - 100 * 0.48f + 1);
        Host.Frames(20);
        Assert.Equal(-80, line.target.transform.position.x, 3);
        Assert.Equal(5, line.target.transform.position.y, 3);
        // Stepping also passes the new index to the info bar animator and moves UiControl.infoText
        // to that year's description.
        Assert.Equal(1, bar.selected);
        Assert.Equal(texts[1], UiControl.infoText);
        // The neighbour labels show the years on either side of the selection, here 2010 and 1990.
        Assert.Equal(years[2], Txt(line.nextText));
        Assert.Equal(years[0], Txt(line.prevText));

        // A click on the third marker takes effect only on the next frame: selected is still 1
        // straight after the call and 2 after one frame.
        m[2].GetComponent<timeLineButton>().Pakeisti();
        Assert.Equal(1, line.selected);
        Host.Frame();
        Assert.Equal(2, line.selected);
        // At the last year next is hidden and only the third marker's img is active.
        Assert.False(line.next.activeSelf);
        Assert.Equal(new[] { false, false, true }, m.Select(b => b.GetComponent<timeLineButton>().img.activeSelf));
    }

    // uiCopyTime, an edit-mode tool, copies another timeline's years once per tick of atnaujinti.
    [Fact]
    public void CopyTimeTakesYearsOnceInEditMode()
    {
        // uiCopyTime acts only when not playing, so play mode is switched off before the scene is
        // built.
        Application.isPlaying = false;
        timeLine2 from = null, to = null; uiCopyTime copy = null; UiTextBarInfo info = null;
        Host.Build(() =>
        {
            from = Add<timeLine2>("source");
            from.metai = years; from.aprasymas = texts; from.timePosition = new float[] { 1, 2, 3 };
            from.target = Go("strip");
            to = Add<timeLine2>("copy");
            copy = to.gameObject.AddComponent<uiCopyTime>();
            copy.from = from; copy.infoBar = info = Add<UiTextBarInfo>("info"); copy.atnaujinti = true;
        });
        Host.Frame();
        // A single frame copies the years and the target object, and fills the info bar's titles
        // and descriptions from the source.
        Assert.Equal(years, to.metai);
        Assert.Equal(from.target, to.target);
        Assert.Equal(years, info.infoTextPavadinimas);
        Assert.Equal(texts, info.infoTextAprasymas);

        // While atnaujinti stays true, a change to the source is not copied. It takes atnaujinti
        // going false and back to true before 2020 shows up.
        from.metai = new[] { "2020" };
        Host.Frame();
        Assert.Equal(years, to.metai);
        copy.atnaujinti = false; Host.Frame();
        copy.atnaujinti = true; Host.Frame();
        Assert.Equal(new[] { "2020" }, to.metai);
    }

    // timeLINE lays out a copy of startObj per entry and the slider steps through them.
    [Fact]
    public void TimeLineCopiesTabsAndSliderStepsEntries()
    {
        timeLINE line = null; timeTab tab = null; Slider slider = null;
        // The sprites and colors are parallel to the years; each copied tab gets the one at its
        // index.
        var sprites = new[] { new Sprite(), new Sprite(), new Sprite() }; var colors = new[] { Color.red, Color.green, Color.blue };
        Host.Build(() =>
        {
            tab = Add<timeTab>("tab"); tab.transform.position = new Vector3(1, 2, 3);
            tab.metai = Add<Text>("year", tab.transform).gameObject;
            tab.textas = Add<Text>("text", tab.transform).gameObject;
            tab.paveikslelis = Add<Image>("picture", tab.transform).gameObject;
            tab.colorBox = Add<Image>("box", tab.transform).gameObject;
            line = Add<timeLINE>("timeline");
            line.startObj = tab.gameObject;
            line.metai = years; line.aprasymas = texts; line.paveikslelis = sprites; line.spalvos = colors;
            line.laikoJuosta = new float[3];
            line.metaiTextObect = Add<Text>("shownYear").gameObject;
            line.aprasymasTextObect = Add<Text>("shownText").gameObject;
            line.meniu = Add<Animator>("menu").gameObject;
            slider = Add<Slider>("slider"); slider.maxValue = 30;
            line.sliderTarget = slider.transform;
        });
        Host.Frame();

        // Unity objects compare false once destroyed: the template tab is gone after the copies
        // are made.
        Assert.False(tab);
        for (int i = 0; i < 3; i++)
        {
            var t = line.timeObject[i].GetComponent<timeTab>();
            // Each copy sits 15 units further along z than the template at (1, 2, 3).
            Assert.Equal(new Vector3(1, 2, 3 + 15 * i), t.transform.position);
            Assert.Equal(years[i], Txt(t.metai));
            Assert.Equal(texts[i], Txt(t.textas));
            Assert.Same(sprites[i], t.paveikslelis.GetComponent<Image>().sprite);
            Assert.Equal(colors[i], t.colorBox.GetComponent<Image>().color);
        }

        // With the slider running from 0 to 30, 14.5 shows entry 1 and opens the menu animator
        // through OffOn; 3 shows entry 0.
        slider.value = 14.5f;
        Host.Frame();
        Assert.Equal(years[1], Txt(line.metaiTextObect));
        Assert.Equal(texts[1], Txt(line.aprasymasTextObect));
        Assert.True(line.meniu.GetComponent<Animator>().GetBool("OffOn"));

        slider.value = 3;
        Host.Frame();
        Assert.Equal(texts[0], Txt(line.aprasymasTextObect));
    }

    // chartShow draws the grid, the rainfall bars and the temperature curve of the chosen place.
    [Fact]
    public void ChartDrawsPlaceAndSwitchesWithAnimation()
    {
        chartShow chart = null;
        Host.Build(() => chart = Chart());
        Host.Frame();
        var panel = chart.lentele;
        // The grid lines, bars, points and segments are direct children of the panel, found by
        // name prefix and index.
        var names = panel.Cast<Transform>().Select(t => t.name).ToList();
        Assert.Equal(11, names.Count(n => n.StartsWith("linijaV")));
        Assert.Equal(7, names.Count(n => n.StartsWith("linijaH")));
        // A vertical grid line spans the full 400-unit panel height.
        Assert.Equal(400, ((RectTransform)panel.Find("linijaV10")).rect.height, 3);

        // Checks one place. Bar i is mm[i] high and centred at 25 + 50i, so twelve 50-unit columns
        // fill 600. Temperature point i sits at y 200 + 4c, with zero at mid-height and 4 units
        // per degree, so 18 degrees gives 272.
        void Shows(float[] c, float[] mm, string mean, string total)
        {
            for (int i = 0; i < 12; i++)
            {
                var bar = (RectTransform)panel.Find("drekningumas" + i);
                Assert.Equal(mm[i], bar.rect.height, 3);
                Assert.Equal(25 + 50 * i, bar.localPosition.x, 3);
                Assert.Equal(200 + c[i] * 4, panel.Find("temperatura" + i).localPosition.y, 3);
                Assert.Equal(c[i] + "/" + mm[i], chart.Ctext[i].text + "/" + chart.MMtext[i].text);
            }
            for (int i = 0; i < 11; i++)
            {
                // Segment i starts at point i, and its far end, sizeDelta.x along its own x axis,
                // lands on point i + 1, so eleven segments join the twelve points.
                var seg = (RectTransform)panel.Find("temperaturaLinija" + i);
                Vector3 a = panel.Find("temperatura" + i).position, b = panel.Find("temperatura" + (i + 1)).position;
                Assert.True(Vector3.Distance(a, seg.position) < 1e-3f);
                Assert.True(Vector3.Distance(b, seg.TransformPoint(new Vector3(seg.sizeDelta.x, 0, 0))) < 1e-3f);
            }
            Assert.Equal(mean + "/" + total, chart.Ctext[12].text + "/" + chart.MMtext[12].text);
        }
        Shows(c0, mm0, "6.3", "650");
        Assert.Equal("Vilnius", chart.pavadinimas.text);

        // Changing seleced redraws on the next frame. Moving to a new place sets OffOn without
        // restart; going back sets restart; offAnimacija clears OffOn.
        chart.seleced = 1;
        Host.Frame();
        Shows(c1, mm1, "24.7", "725");
        Assert.True(chart.animacija.GetBool("OffOn") && !chart.animacija.GetBool("restart"));
        chart.seleced = 0;
        Host.Frame();
        Assert.True(chart.animacija.GetBool("restart"));
        chart.offAnimacija();
        Assert.False(chart.animacija.GetBool("OffOn"));
    }

    // Hovering tints a body part, a click shows its marker, line and text, a second click toggles.
    [Fact]
    public void SelectorTintsAndClickShowsPart()
    {
        UiSelector sel = null; var parts = new UiBodyElements[2]; var body = new GameObject[2];
        Host.Build(() =>
        {
            Camera3D();
            Add<inputC>("input");
            var list = Go("bodyList");
            for (int i = 0; i < 2; i++)
            {
                // Two colliders at x -3 and 3 stand for body parts, each green so the hover tint
                // can be seen.
                body[i] = Add<BoxCollider>("part" + i).gameObject;
                body[i].transform.position = new Vector3(i == 0 ? -3 : 3, 0, 0);
                body[i].AddComponent<MeshRenderer>().material.color = Color.green;
                parts[i] = Add<UiBodyElements>("line" + i, list.transform);
                parts[i].gameObject.AddComponent<LineRenderer>();
                // nr is 1 - i, so part 0 carries entry 1. That is why clicking it later shows
                // texts[1] and the Kairas chart.
                parts[i].selectObject = body[i]; parts[i].offOn = Go("marker" + i); parts[i].nr = 1 - i;
            }
            sel = Add<UiSelector>("selector");
            sel.bodyList = list; sel.selectedColor = Color.red;
            sel.infoBar = Info(); sel.chart = Chart();
            sel.pazymetaPreke = true; // the picked item has no group here
        });
        // Before any frame the markers are off and the lines disabled.
        Assert.All(parts, p => Assert.False(p.offOn.activeSelf || p.linija.enabled));
        Vector3 onArm = Camera.main.WorldToScreenPoint(body[0].transform.position);
        Input.mousePosition = onArm;
        Host.Frame();
        // Hovering tints only the part under the pointer red; moving the pointer near the top edge
        // off both parts puts the green back.
        Assert.Equal(Color.red, body[0].renderer.material.color);
        Assert.Equal(Color.green, body[1].renderer.material.color);
        Input.mousePosition = new Vector3(400, 590, 0);
        Host.Frame();
        Assert.Equal(Color.green, body[0].renderer.material.color);

        // A click is a press held for one frame followed by a release on the next.
        void Click(Vector3 at)
        {
            Input.mousePosition = at;
            Input.SetMouseButton(0, true); Host.Frame();
            Input.SetMouseButton(0, false); Host.Frame();
        }
        Click(onArm);
        Host.Frame();
        // The clicked part shows its marker and line while the other stays hidden, and the info
        // text turns on.
        Assert.True(parts[0].offOn.activeSelf && parts[0].linija.enabled);
        Assert.False(parts[1].offOn.activeSelf);
        Assert.True(UiControl.textOn);
        Assert.Equal(texts[1], UiControl.infoText);
        Assert.Equal("Kairas", sel.chart.pavadinimas.text);
        // A second click on the same part turns the info text off.
        Click(onArm);
        Assert.False(UiControl.textOn);

        // Objects listed directly, with fewer chart entries than objects.
        UiSelector direct = null;
        // A selector given the objects directly; loadText has one entry for two objects, yet a
        // click on the second object still sets selected to 1.
        Host.Build(() =>
        {
            direct = Add<UiSelector>("direct");
            direct.objektai = body; direct.loadText = new[] { 0 }; direct.chart = sel.chart;
        });
        Click(Camera.main.WorldToScreenPoint(body[1].transform.position));
        Assert.Equal(1, direct.selected);
    }

    // In edit mode UiLineControl names and numbers the lines, LineAnimation draws them to the label.
    [Fact]
    public void LineControlSetsUpLinesInEditMode()
    {
        Application.isPlaying = false; Application.isEditor = true;
        var lines = new LineAnimation[2]; UiLineControl control = null;
        Host.Build(() =>
        {
            Camera3D();
            // The label is at pixel (600, 450) on the overlay canvas, halfway from the centre of
            // the 800 x 600 screen to its top-right corner.
            var label = Go("label"); label.transform.position = new Vector3(600, 450, 0); // overlay canvas pixels
            for (int i = 0; i < 2; i++)
            {
                var go = Go("line" + i); go.transform.position = new Vector3(-1, 0, 0);
                go.AddComponent<LineRenderer>(); go.AddComponent<UiBodyElements>();
                lines[i] = go.AddComponent<LineAnimation>();
                lines[i].text = Add<Text>("text", go.transform);
                // Each line runs from target[0] at (-2, 1, 0) toward the label; the line object
                // itself is at x -1.
                lines[i].target = new[] { Go("from" + i), Go("end" + i) };
                lines[i].target[0].transform.position = new Vector3(-2, 1, 0);
                lines[i].tekstas = label; lines[i].aktivus = true;
            }
            control = Add<UiLineControl>("lines"); // made after the lines: its LateUpdate runs after theirs
            foreach (var l in lines) l.transform.SetParent(control.transform);
            control.pavadinimas = new[] { "Left arm", "Heart" }; control.level = new[] { 5 };
            control.selector = Add<UiSelector>("selector");
        });
        Host.Frames(2);

        // A line is named line- plus the first word of its title, while its Text keeps the whole
        // title.
        Assert.Equal(new[] { "line-Left", "line-Heart" }, lines.Select(l => l.name));
        Assert.Equal("Left arm", lines[0].text.text);
        Assert.Equal(new[] { 5, 2 }, lines.Select(l => l.GetComponent<UiBodyElements>().nr));
        Assert.Equal(lines.Select(l => l.GetComponent<UiBodyElements>()), control.selector.bodyObjects);
        // At 10 units from the camera, half the 60-degree vertical view is tan 30 x 10, about
        // 5.77. The label, halfway out, maps to about (3.85, 2.89, 0) with the 4:3 aspect. The
        // renderer's points are relative to the line at x -1, so target[0] reads (-1, 1, 0).
        float tan = Mathf.Tan(30 * Mathf.Deg2Rad);
        var end = new Vector3(0.5f * tan * 10 * 4 / 3f, 0.5f * tan * 10, 0);
        var lr = lines[0].GetComponent<LineRenderer>();
        Assert.Equal(new Vector3(-1, 1, 0), lr.GetPosition(0));
        Assert.True(Vector3.Distance(end - new Vector3(-1, 0, 0), lr.GetPosition(1)) < 1e-3f);

        control.selector.enabled = false; // it picks nothing here
        // Entering play mode starts the control again, and its Start disables it.
        Application.isPlaying = true; // entering play starts the control afresh, and its Start turns it off
        Host.Frame();
        Assert.False(control.enabled);
    }
}
