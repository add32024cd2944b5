/*
 * Exercises the path-following and showcase scripts. Each test builds objects inside Host.Build,
 * advances Host by frames or seconds, and checks transforms, tween and animator values, particles,
 * and the GUI text in Host.drawn. Path gives a walker a splineMove whose waypoints are fresh
 * objects at the given points. Keys and mouse buttons are set on Input before Host advances, so a
 * press must already be set when the frames it should affect run. Click turns a button name into a
 * screen point and presses and releases it across frames.
 */
using DG.Tweening;
using SWS;
using UnityEngine;
using Xunit;

public class PathTests : Scene
{
    /// <summary>
    /// Each point becomes its own wp object, in the given order, and splineMove gets their
    /// transforms rather than the raw points.
    /// </summary>
    static splineMove Path(GameObject go, params Vector3[] points)
    {
        var move = go.AddComponent<splineMove>();
        move.waypoints = System.Array.ConvertAll(points, p => { var w = Go("wp"); w.transform.position = p; return w.transform; });
        return move;
    }

    /// <summary>
    /// Quaternion.Angle is in degrees, so two rotations count as equal when they differ by less
    /// than a tenth of a degree.
    /// </summary>
    static bool Near(Quaternion a, Quaternion b) { return Quaternion.Angle(a, b) < 0.1f; }

    // DORotate turns `rotation` degrees on local X every `duration`, each loop from the start, endlessly.
    [Fact]
    public void RotationHelperTurnsOnLocalXForever()
    {
        RotationHelper helper = null;
        // The yaw of 30 is set before the first frame, so the checks below show that the X turn is
        // applied in local space, after that yaw.
        Host.Build(() => { helper = Add<RotationHelper>("wheel"); helper.rotation = 90; helper.duration = 2; helper.transform.localRotation = Quaternion.Euler(0, 30, 0); });
        Host.Seconds(1);
        // After 1 s of a 2 s loop the wheel is halfway through, 90 * 1/2 = 45 degrees on X.
        Assert.True(Near(Quaternion.Euler(0, 30, 0) * Quaternion.Euler(45, 0, 0), helper.transform.localRotation));
        Host.Seconds(1.5f);
        // At 2.5 s the second loop has restarted from the start, so 0.5 s into it gives 90 * 0.25
        // = 22.5 degrees, not a continued 112.5.
        Assert.True(Near(Quaternion.Euler(0, 30, 0) * Quaternion.Euler(22.5f, 0, 0), helper.transform.localRotation));
    }

    // The path waits paused, with its GUI, until the Up arrow.
    [Fact]
    public void CameraInputDemoWaitsForUpArrow()
    {
        CameraInputDemo demo = null;
        Host.Build(() =>
        {
            var go = Go("walker");
            Path(go, Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10));
            demo = go.AddComponent<CameraInputDemo>();
        });
        // Three frames with no key held must leave the walker on the first waypoint.
        Host.Frames(3);
        Assert.True(Vector3.zero == demo.transform.position);
        Assert.Contains(demo.infoText, Host.drawn);
        // Host.drawn is checked after the next frame and is empty once the walker moves, so it
        // reflects the latest frame only.
        demo.ShowInformation("x");
        Host.Frame();
        Assert.Equal(new[] { "", "x" }, Host.drawn);

        Input.SetKey(KeyCode.UpArrow, true);
        Host.Seconds(1);
        // One second with Up held puts the walker at x 5, halfway along the 10-unit first segment.
        Assert.True(new Vector3(5, 0, 0) == demo.transform.position);
        Assert.Empty(Host.drawn);
    }

    // Right and left scrub the tween within its duration; left turns the walker round.
    [Fact]
    public void PathInputDemoScrubsTheTween()
    {
        PathInputDemo demo = null;
        splineMove move = null;
        Animator animator = null;
        Host.Build(() =>
        {
            var go = Go("walker");
            move = Path(go, Vector3.zero, new Vector3(10, 0, 0));
            animator = go.AddComponent<Animator>();
            demo = go.AddComponent<PathInputDemo>();
        });
        Host.Frame();
        Input.SetKey(KeyCode.RightArrow, true);
        Host.Seconds(1);
        // fullPosition is the tween's elapsed time, so one second of Right gives 1 and x 5 on the
        // 10-unit segment.
        Assert.Equal(1, move.tween.fullPosition, 3);
        Assert.True(new Vector3(5, 0, 0) == demo.transform.position);
        Assert.Equal(move.speed, animator.GetFloat("Speed"));

        Host.Seconds(2);
        // Three seconds in, progress has stopped at the tween's full duration, the walker rests on
        // the last waypoint, and Speed drops to 0.
        Assert.Equal(move.tween.Duration(true), demo.progress);
        Assert.True(new Vector3(10, 0, 0) == demo.transform.position);
        Assert.Equal(0, animator.GetFloat("Speed"));

        Input.SetKey(KeyCode.RightArrow, false);
        Input.SetKey(KeyCode.LeftArrow, true);
        Host.Seconds(0.5f);
        // Half a second of Left from the end moves back 2.5 units to x 7.5, and the walker faces
        // yaw 270, back along -x.
        Assert.True(new Vector3(7.5f, 0, 0) == demo.transform.position);
        Assert.Equal(270, demo.transform.eulerAngles.y, 2);
        Input.SetKey(KeyCode.LeftArrow, false);
        Host.Frame();
        Assert.Equal(0, animator.GetFloat("Speed"));
    }

    // One particle every 0.2 s, turned by the object's yaw plus modRotation.
    [Fact]
    public void PathIndicatorEmitsTurnedParticles()
    {
        ParticleSystem particles = null;
        Host.Build(() =>
        {
            var indicator = Add<PathIndicator>("indicator");
            indicator.modRotation = 30;
            indicator.transform.rotation = Quaternion.Euler(0, 90, 0);
            particles = Add<ParticleSystem>("particles", indicator.transform);
        });
        Host.Seconds(1);
        // Emitting every 0.2 s gives five particles in one second; the range allows one either way
        // for frame timing.
        Assert.InRange(particles.particleCount, 4, 6);
        // Particle rotation is in radians: the yaw of 90 plus modRotation 30 gives 120 degrees.
        Assert.All(particles.emitted, p => Assert.Equal(120 * Mathf.Deg2Rad, p.rotation, 4));
    }

    // One switcher across loads, wrapping buttons, and the floor tiles on again.
    [Fact]
    public void ShowcaseGuiSwitchesScenesWithOneInstance()
    {
        for (int i = 0; i < 8; i++)
        {
            // withGui is declared inside the loop, so each scene's builder captures its own value
            // rather than the shared i.
            bool withGui = i == 0;
            Host.AddScene(i, () =>
            {
                if (withGui) Add<ShowcaseGUI>("switcher");
                Go("tile", Go("Floor_Tile").transform).SetActive(false);
            });
        }
        Host.Load(0);
        Host.Frame();
        // The label counts from 1, so level 0 of eight scenes reads 1 / 8.
        Assert.Contains("Scene:\n1 / 8", Host.drawn);

        // From level 0, < wraps to the last level, 7, and > then wraps back to 0.
        Click("<");
        Assert.Equal(7, Application.loadedLevel);
        Click(">");
        Assert.Equal(0, Application.loadedLevel);
        // Four more loads, ending on level 0, happen before the ShowcaseGUI instances are counted.
        foreach (int level in new[] { 1, 0, 1, 0 })
            Click(level == 1 ? ">" : "<");
        Assert.Equal(0, Application.loadedLevel);
        Host.Frame();
        Assert.Single(Object.FindObjectsOfType<ShowcaseGUI>());
        Assert.True(GameObject.Find("Floor_Tile").transform.GetChild(0).gameObject.activeSelf);
    }

    static void Click(string button)
    {
        // GUI space counts from the top: "<" at x 670..700, ">" at 760..790, y 10..50.
        Input.mousePosition = new Vector3(button == "<" ? 685 : 775, Screen.height - 30, 0);
        // The button is held down for exactly one frame; the two frames after the release let the
        // load started by the click finish before the caller checks loadedLevel.
        Input.SetMouseButton(0, true);
        Host.Frame();
        Input.SetMouseButton(0, false);
        Host.Frames(2);
    }
}
